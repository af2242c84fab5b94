/*
 * Stand-in for NGUI's tweens (UITweener, TweenScale, TweenAlpha). Not the real library: own code
 * written from the callers in src/. A tween moves a value from 'from' to 'to' over 'duration' seconds
 * of frame time (not slowed by Time.timeScale, so UI tweens run while the game is paused) in Update;
 * a Once tween then disables itself and runs onFinished.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Style { Once, Loop, PingPong }
	public enum Method { Linear, EaseIn, EaseOut, EaseInOut, BounceIn, BounceOut }

	/// <summary>The tween whose onFinished delegates are running.</summary>
	public static UITweener current;

	public Style style = Style.Once;
	public Method method = Method.Linear;
	public float duration = 1f;
	public float delay = 0f;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	[SerializeField] float mFactor = 0f;
	[SerializeField] float mDirection = 1f;
	[SerializeField] float mDelayLeft = 0f;

	/// <summary>Progress of the tween, 0 to 1.</summary>
	public float tweenFactor
	{
		get { return mFactor; }
		set { mFactor = Mathf.Clamp01(value); }
	}

	protected virtual void Update()
	{
		float dt = Engine.FrameLength;
		if (mDelayLeft > 0f)
		{
			mDelayLeft -= dt;
			if (mDelayLeft > 0f) return;
			dt = -mDelayLeft;
			mDelayLeft = 0f;
		}

		mFactor += (duration > 0f ? dt / duration : 1f) * mDirection;

		bool finished = false;
		if (style == Style.Loop)
		{
			if (mFactor > 1f) mFactor -= Mathf.Floor(mFactor);
		}
		else if (style == Style.PingPong)
		{
			if (mFactor > 1f) { mFactor = Mathf.Clamp01(2f - mFactor); mDirection = -1f; }
			else if (mFactor < 0f) { mFactor = Mathf.Clamp01(-mFactor); mDirection = 1f; }
		}
		else if (mFactor >= 1f || mFactor <= 0f)
		{
			mFactor = Mathf.Clamp01(mFactor);
			finished = true;
		}

		Sample(mFactor);

		if (finished)
		{
			enabled = false;
			UITweener previous = current;
			current = this;
			EventDelegate.Execute(onFinished);
			current = previous;
		}
	}

	/// <summary>Applies the value at factor f (0..1) through the easing method.</summary>
	public void Sample(float f)
	{
		OnUpdate(Ease(Mathf.Clamp01(f)));
	}

	float Ease(float f)
	{
		switch (method)
		{
			case Method.EaseIn: return 1f - Mathf.Sin(0.5f * Mathf.PI * (1f - f));
			case Method.EaseOut: return Mathf.Sin(0.5f * Mathf.PI * f);
			case Method.EaseInOut: return f - Mathf.Sin(2f * Mathf.PI * f) / (2f * Mathf.PI);
			case Method.BounceIn: return 1f - Bounce(1f - f);
			case Method.BounceOut: return Bounce(f);
			default: return f;
		}
	}

	// Rises to 1 and bounces back three times, each bounce lower (f and result in 0..1).
	static float Bounce(float f)
	{
		const float k = 7.5625f;
		if (f < 1f / 2.75f) return k * f * f;
		if (f < 2f / 2.75f) { f -= 1.5f / 2.75f; return k * f * f + 0.75f; }
		if (f < 2.5f / 2.75f) { f -= 2.25f / 2.75f; return k * f * f + 0.9375f; }
		f -= 2.625f / 2.75f;
		return k * f * f + 0.984375f;
	}

	/// <summary>Sets the tweened value for an eased factor (may leave 0..1 slightly).</summary>
	protected abstract void OnUpdate(float factor);

	/// <summary>
	/// Adds (or reuses) a T on go and restarts it over the given duration as a Once tween (the
	/// easing method is kept). A duration of 0 applies the end value at once and leaves it disabled.
	/// </summary>
	public static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T comp = go.GetComponent<T>();
		if (comp == null) comp = go.AddComponent<T>();
		comp.duration = duration;
		comp.style = Style.Once;
		comp.mFactor = 0f;
		comp.mDirection = 1f;
		comp.mDelayLeft = comp.delay;
		if (duration <= 0f)
		{
			comp.Sample(1f);
			comp.enabled = false;
		}
		else
		{
			comp.enabled = true;
		}
		return comp;
	}
}

/// <summary>Tweens the local scale of its object.</summary>
public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void OnUpdate(float factor)
	{
		transform.localScale = from + (to - from) * factor;
	}

	public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
	{
		TweenScale comp = go.GetComponent<TweenScale>();
		Vector3 start = go.transform.localScale;
		if (comp == null) comp = go.AddComponent<TweenScale>();
		comp.from = start;
		comp.to = scale;
		return Begin<TweenScale>(go, duration);
	}
}

/// <summary>Tweens the alpha of the widget or panel on its object.</summary>
public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	protected override void OnUpdate(float factor)
	{
		UIRect rect = GetComponent<UIRect>();
		if (rect != null) rect.alpha = from + (to - from) * factor;
	}

	public static TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		TweenAlpha comp = go.GetComponent<TweenAlpha>();
		UIRect rect = go.GetComponent<UIRect>();
		if (comp == null) comp = go.AddComponent<TweenAlpha>();
		comp.from = rect != null ? rect.alpha : 1f;
		comp.to = alpha;
		return Begin<TweenAlpha>(go, duration);
	}
}
