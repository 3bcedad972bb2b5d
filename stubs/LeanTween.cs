// Stand-in for the LeanTween library: only the tweens that this project starts, moving the values
// over the stand-in engine's frames. A tween ends with the object that it moves.
using System;
using System.Collections;
using UnityEngine;

public enum LeanTweenType
{
	linear,
	easeInBack,
	easeOutBack,
	punch
}

public class LTDescr
{
	internal LeanTweenType ease = LeanTweenType.linear;
	internal bool useEstimatedTime;
	internal Action onComplete;

	public LTDescr setEase(LeanTweenType easeType)
	{
		ease = easeType;
		return this;
	}

	/// <summary>
	/// With estimated time the tween runs on unscaled time, so timeScale does not stop it.
	/// </summary>
	public LTDescr setUseEstimatedTime(bool useEstimatedTime)
	{
		this.useEstimatedTime = useEstimatedTime;
		return this;
	}

	public LTDescr setOnComplete(Action onComplete)
	{
		this.onComplete = onComplete;
		return this;
	}
}

public static class LeanTween
{
	public static LTDescr scale(GameObject gameObject, Vector3 to, float time)
	{
		Vector3 from = gameObject.transform.localScale;
		return Tween(gameObject, time, ratio => gameObject.transform.localScale = Vector3.LerpUnclamped(from, to, ratio));
	}

	public static LTDescr moveLocalX(GameObject gameObject, float to, float time)
	{
		Transform transform = gameObject.transform;
		Vector3 from = transform.localPosition;
		return Tween(gameObject, time, ratio => transform.localPosition = new Vector3(from.x + (to - from.x) * ratio, transform.localPosition.y, transform.localPosition.z));
	}

	public static LTDescr moveLocalY(GameObject gameObject, float to, float time)
	{
		Transform transform = gameObject.transform;
		Vector3 from = transform.localPosition;
		return Tween(gameObject, time, ratio => transform.localPosition = new Vector3(transform.localPosition.x, from.y + (to - from.y) * ratio, transform.localPosition.z));
	}

	/// <summary>
	/// Grows the scale by up to scaleBy of itself and swings back to the scale it began with.
	/// </summary>
	public static LTDescr punchScale(GameObject gameObject, float scaleBy, float time)
	{
		Vector3 from = gameObject.transform.localScale;
		return Tween(gameObject, time, ratio => gameObject.transform.localScale = from * (1f + scaleBy * ratio)).setEase(LeanTweenType.punch);
	}

	private static LTDescr Tween(GameObject gameObject, float time, Action<float> apply)
	{
		LTDescr descr = new LTDescr();
		Engine.StartCoroutine(gameObject, Run(descr, time, apply));
		return descr;
	}

	private static IEnumerator Run(LTDescr descr, float time, Action<float> apply)
	{
		float passed = 0f;
		while (passed < time)
		{
			yield return null;
			passed += descr.useEstimatedTime ? Time.unscaledDeltaTime : Time.deltaTime;
			apply(Ease(descr.ease, Math.Min(passed / time, 1f)));
		}
		if (descr.onComplete != null)
		{
			descr.onComplete();
		}
	}

	/// <summary>
	/// Where the tween stands at a ratio of its time: 1 at the end, but 0 for a punch.
	/// </summary>
	private static float Ease(LeanTweenType ease, double t)
	{
		const double back = 1.70158;
		switch (ease)
		{
			case LeanTweenType.easeInBack:
				return (float)(t * t * ((back + 1) * t - back));
			case LeanTweenType.easeOutBack:
				t -= 1;
				return (float)(t * t * ((back + 1) * t + back) + 1);
			case LeanTweenType.punch:
				return (float)(Math.Sin(t * Math.PI) * (1 - t));
			default:
				return (float)t;
		}
	}
}
