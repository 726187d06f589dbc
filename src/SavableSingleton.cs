/*
 * Gives each subclass T a single lazily created instance, stored as JSON in PlayerPrefs under the
 * full type name of T. The first access to Instance registers LitJson conversions, then either
 * deserializes the stored string or constructs a new T. Save writes the current object back. Reset
 * deletes the stored entry and drops the instance, so the next access starts again from defaults.
 */
using UnityEngine;
using LitJson;
using System;

//基底クラスをこのクラスにジェネリックを指定して継承する。
//保存するかどうかは関係なく、継承するだけで良い感じに。
//継承したクラス名 : SavableSingleton<継承したクラス名>
//loadは必要ない。
//
//SaveするときはSave()を呼び出す。PlayerPrefの仕組みで実装されております。

public abstract class SavableSingleton<T> where T : SavableSingleton<T>, new() {
	static T instance;

	public static T Instance
	{
		get
		{
			if (instance == null)
			{
				//floatがとんでもない値で出力されてしまうのでdobuleとして出力する設定にして対策。
				JsonMapper.RegisterExporter<float>((float obj, JsonWriter writer) =>
				{
					writer.Write(Convert.ToDouble(obj));
				});

				//decimalのインポートに成功できない値を扱うのでstringとしてインポート出来るように設定。
				JsonMapper.RegisterExporter<decimal>((decimal obj, JsonWriter writer) =>
				{
					writer.Write(Convert.ToString(obj));
				});

				// These importers map the JSON reader's number types onto field types: double to
				// float, int to long, and string to decimal, which pairs with the decimal exporter
				// above.
				JsonMapper.RegisterImporter<double, float>(input => 
				{
					return Convert.ToSingle(input);
				});


				JsonMapper.RegisterImporter<int, long>(input => 
				{
					return Convert.ToInt64(input);
				});

				JsonMapper.RegisterImporter<string, decimal>(input => 
				{
					return Convert.ToDecimal(input);
				});

				var preString = PlayerPrefs.GetString(GetSaveKey());
				// When nothing has been stored yet, a new T is built with its default values.
				if (preString.Length > 0)
				{
					instance = JsonMapper.ToObject<T>(preString);
				}
				else
				{
					instance = new T();
				}
			}
			return instance;
		}
	}

	public void Save()
	{
		PlayerPrefs.SetString(GetSaveKey(), JsonMapper.ToJson(this));
		PlayerPrefs.Save();
	}

	public void Reset()
	{
		PlayerPrefs.DeleteKey(GetSaveKey());
		// References taken earlier still point to the old object. The next Instance call finds no
		// stored key and builds a new T.
		instance = null;
	}

	static string GetSaveKey()
	{
		return typeof(T).FullName;
	}

	protected SavableSingleton() {}
}
