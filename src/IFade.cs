/// <summary>
/// A screen cover whose cut-out can be set from 0 (clear) to 1 (fully covered); FadeImage and
/// FadeUI implement it and Fade drives it.
/// </summary>
public interface IFade {
	float Range { get; }

	void UpdateMaskCutout(float range);
}
