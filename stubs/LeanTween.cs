// Stand-in for the LeanTween library. A tween runs over the frames and ends with its object.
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
	internal LeanTweenType ease;
	internal bool useEstimatedTime;
	internal Action onComplete;

	public LTDescr setEase(LeanTweenType easeType)
	{
		ease = easeType;
		return this;
	}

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
		Transform transform = gameObject.transform;
		Vector3 from = transform.localScale;
		return Tween(gameObject, time, ratio => transform.localScale = Vector3.LerpUnclamped(from, to, ratio));
	}

	public static LTDescr moveLocalX(GameObject gameObject, float to, float time)
	{
		Transform transform = gameObject.transform;
		float from = transform.localPosition.x;
		return Tween(gameObject, time, ratio => transform.localPosition = new Vector3(from + (to - from) * ratio, transform.localPosition.y, transform.localPosition.z));
	}

	public static LTDescr moveLocalY(GameObject gameObject, float to, float time)
	{
		Transform transform = gameObject.transform;
		float from = transform.localPosition.y;
		return Tween(gameObject, time, ratio => transform.localPosition = new Vector3(transform.localPosition.x, from + (to - from) * ratio, transform.localPosition.z));
	}

	public static LTDescr punchScale(GameObject gameObject, float scaleBy, float time)
	{
		Transform transform = gameObject.transform;
		Vector3 from = transform.localScale;
		return Tween(gameObject, time, ratio => transform.localScale = from * (1f + scaleBy * ratio)).setEase(LeanTweenType.punch);
	}

	private static LTDescr Tween(GameObject gameObject, float time, Action<float> apply)
	{
		LTDescr descr = new LTDescr();
		Engine.StartCoroutine(gameObject, Run(descr, time, apply));
		return descr;
	}

	private static IEnumerator Run(LTDescr descr, float time, Action<float> apply)
	{
		for (float passed = 0f; passed < time; )
		{
			yield return null;
			passed += descr.useEstimatedTime ? Time.unscaledDeltaTime : Time.deltaTime;
			apply(Ease(descr.ease, Math.Min(passed / time, 1.0)));
		}
		if (descr.onComplete != null)
		{
			descr.onComplete();
		}
	}

	/// <summary>
	/// How far the tween has gone at a ratio of its time: 1 at the end, 0 for a punch.
	/// </summary>
	private static float Ease(LeanTweenType ease, double t)
	{
		switch (ease)
		{
			case LeanTweenType.easeInBack:
				return (float)(t * t * (2.70158 * t - 1.70158));
			case LeanTweenType.easeOutBack:
				return 1f - Ease(LeanTweenType.easeInBack, 1 - t);
			case LeanTweenType.punch:
				return (float)(Math.Sin(t * Math.PI) * (1 - t));
			default:
				return (float)t;
		}
	}
}
