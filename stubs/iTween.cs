// Small working stand-in for the iTween animation library, written from its callers in src/:
// Hash, ShakePosition and ColorFrom. Each tween is an iTween component on the moved object that
// waits "delay" seconds, runs for "time" seconds, puts the object back and removes itself.
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class iTween : MonoBehaviour
{
	enum TweenType { Shake, ColorFrom }

	TweenType type;
	float delay;
	float time;
	float timer;
	bool running;

	// shake
	Vector3 amount;
	Vector3 startPosition;

	// colour
	Color fromColor;
	Color oldColor;
	SpriteRenderer spriteRenderer;
	Graphic graphic;

	/// <summary>Key, value, key, value, ... into a Hashtable.</summary>
	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) {
			table[args[i]] = args[i + 1];
		}
		return table;
	}

	/// <summary>Moves the object randomly by up to "x"/"y"/"z" around where it stands, then puts it back.</summary>
	public static void ShakePosition(GameObject target, Hashtable args)
	{
		iTween tween = Launch(target, args, TweenType.Shake);
		tween.amount = new Vector3(GetFloat(args, "x", 0f), GetFloat(args, "y", 0f), GetFloat(args, "z", 0f));
	}

	/// <summary>Shows "color" on the object's renderer or UI graphic and fades back to its own colour.</summary>
	public static void ColorFrom(GameObject target, Hashtable args)
	{
		iTween tween = Launch(target, args, TweenType.ColorFrom);
		tween.fromColor = (Color)args["color"];
		tween.spriteRenderer = target.GetComponent<SpriteRenderer>();
		tween.graphic = target.GetComponent<Graphic>();
	}

	static iTween Launch(GameObject target, Hashtable args, TweenType type)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.type = type;
		tween.delay = GetFloat(args, "delay", 0f);
		tween.time = GetFloat(args, "time", 1f);
		return tween;
	}

	static float GetFloat(Hashtable args, string key, float defaultValue)
	{
		if (!args.Contains(key)) {
			return defaultValue;
		}
		return Convert.ToSingle(args[key]);
	}

	void Update()
	{
		if (!running) {
			delay -= Time.deltaTime;
			if (delay > 0f) {
				return;
			}
			Begin();
		}
		timer += Time.deltaTime;
		if (timer >= time) {
			End();
			Destroy(this);
			return;
		}
		float t = timer / time;
		if (type == TweenType.Shake) {
			transform.position = startPosition + new Vector3(
				UnityEngine.Random.Range(-amount.x, amount.x),
				UnityEngine.Random.Range(-amount.y, amount.y),
				UnityEngine.Random.Range(-amount.z, amount.z));
		} else {
			SetColor(Color.Lerp(fromColor, oldColor, t));
		}
	}

	void Begin()
	{
		running = true;
		if (type == TweenType.Shake) {
			startPosition = transform.position;
		} else {
			oldColor = spriteRenderer != null ? spriteRenderer.color : graphic.color;
			SetColor(fromColor);
		}
	}

	void End()
	{
		if (type == TweenType.Shake) {
			transform.position = startPosition;
		} else {
			SetColor(oldColor);
		}
	}

	void SetColor(Color c)
	{
		if (spriteRenderer != null) {
			spriteRenderer.color = c;
		} else {
			graphic.color = c;
		}
	}
}
