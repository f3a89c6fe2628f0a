/*
 * Pulses an object's scale: StarUp grows it to the pressed multiple of its starting scale over
 * half the interval, then shrinks it back over the other half. With the defaults that is 1.03
 * times over 0.05 s each way. A call made during a pulse is ignored.
 */
using UnityEngine;
using System.Collections;

public class ButtonTweenScale : BaseObject {
	private bool isinit;
	private bool tweenstart;
	private Vector3 initscale;

	[SerializeField] Vector2 pressed = Vector2.one * 1.03f;
	[SerializeField] float interval = 0.1f;

	// Use this for initialization
	protected override void Awake()
	{
		Init();
	}

	/// <summary>
	/// Guard so base Awake runs and the starting scale is captured once, whichever of Awake and
	/// StarUp runs first.
	/// </summary>
	private void Init()
	{
		if (isinit) return;
		base.Awake();
		initscale = LocalScale;
		isinit = true;
	}

	public void StarUp()
	{
		if (tweenstart) return;
		Init();
		tweenstart = true;
		StartCoroutine (ITween ());
	}

	private IEnumerator ITween()
	{
		var starttime = Time.timeSinceLevelLoad;
		var diff = Time.timeSinceLevelLoad - starttime;
		var half = interval/2;
		while (diff <= half) {
			diff = Time.timeSinceLevelLoad - starttime;
			// Vector2.Lerp clamps its factor to 0..1, so the last frame, where diff passes half,
			// lands exactly on the target scale.
			Vector2 scale = Vector2.Lerp (initscale, Vector3.Scale (initscale, pressed), diff/half);
			LocalScale = scale;
			yield return null;
		}
		starttime = Time.timeSinceLevelLoad;
		diff = Time.timeSinceLevelLoad - starttime;
		while (diff <= half) {
			diff = Time.timeSinceLevelLoad - starttime;
			Vector2 scale = Vector2.Lerp (Vector3.Scale (initscale, pressed), initscale, diff/half);
			LocalScale = scale;
			yield return null;
		}
		tweenstart = false;
	}

	/// <summary>
	/// Disabling the object stops the pulse's coroutine, so the pulse ends here, back at the
	/// starting scale.
	/// </summary>
	void OnDisable()
	{
		if (!tweenstart) return;
		tweenstart = false;
		LocalScale = initscale;
	}
}
