/*
 * Stand-in for the iTween tweening library. Not the real library: only MoveBy, Hash and Stop. MoveBy
 * adds an iTween component to the object that moves it by an offset ("x", "y", "z" or "amount") over
 * "time" seconds (default 1) after "delay", eased by "easeType" and repeated by "loopType".
 * The component moves the object by the change of the eased offset each frame, so other movement of
 * the object is kept.
 */
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		easeInQuad, easeOutQuad, easeInOutQuad,
		easeInCubic, easeOutCubic, easeInOutCubic,
		easeInQuart, easeOutQuart, easeInOutQuart,
		easeInQuint, easeOutQuint, easeInOutQuint,
		easeInSine, easeOutSine, easeInOutSine,
		easeInExpo, easeOutExpo, easeInOutExpo,
		easeInCirc, easeOutCirc, easeInOutCirc,
		linear, spring,
		easeInBounce, easeOutBounce, easeInOutBounce,
		easeInBack, easeOutBack, easeInOutBack,
		easeInElastic, easeOutElastic, easeInOutElastic,
		punch
	}

	public enum LoopType
	{
		none,
		loop,
		pingPong
	}

	public Vector3 amount;
	public float time = 1f;
	public float delay;
	public EaseType easeType = EaseType.easeOutExpo;
	public LoopType loopType = LoopType.none;
	float elapsed;
	float applied;

	/// <summary>Pairs of key, value into a Hashtable.</summary>
	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			table[args[i]] = args[i + 1];
		return table;
	}

	public static void MoveBy(GameObject target, Hashtable args)
	{
		Hashtable a = new Hashtable();
		foreach (DictionaryEntry e in args)
			a[e.Key.ToString().ToLowerInvariant()] = e.Value;

		iTween tween = target.AddComponent<iTween>();
		if (a.ContainsKey("amount"))
			tween.amount = (Vector3)a["amount"];
		if (a.ContainsKey("x"))
			tween.amount.x = Convert.ToSingle(a["x"]);
		if (a.ContainsKey("y"))
			tween.amount.y = Convert.ToSingle(a["y"]);
		if (a.ContainsKey("z"))
			tween.amount.z = Convert.ToSingle(a["z"]);
		if (a.ContainsKey("time"))
			tween.time = Convert.ToSingle(a["time"]);
		if (a.ContainsKey("delay"))
			tween.delay = Convert.ToSingle(a["delay"]);
		if (a.ContainsKey("easetype"))
			tween.easeType = a["easetype"] is EaseType ? (EaseType)a["easetype"] : (EaseType)Enum.Parse(typeof(EaseType), a["easetype"].ToString(), true);
		if (a.ContainsKey("looptype"))
			tween.loopType = a["looptype"] is LoopType ? (LoopType)a["looptype"] : (LoopType)Enum.Parse(typeof(LoopType), a["looptype"].ToString(), true);
	}

	/// <summary>Removes every tween on the object.</summary>
	public static void Stop(GameObject target)
	{
		foreach (iTween tween in target.GetComponents<iTween>())
			Destroy(tween);
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		float t = elapsed - delay;
		if (t < 0)
			return;
		float cycle = time > 0 ? t / time : 1f;
		bool finished = loopType == LoopType.none && cycle >= 1f;
		float fraction;
		if (finished)
			fraction = 1f;
		else if (loopType == LoopType.pingPong)
			fraction = ((int)cycle % 2 == 0) ? Ease(cycle % 1f) : Ease(1f - cycle % 1f);
		else
			fraction = Ease(cycle % 1f);

		transform.position = transform.position + amount * (fraction - applied);
		applied = fraction;
		if (finished)
			Destroy(this);
	}

	/// <summary>Eased progress 0..1 for a linear progress t 0..1.</summary>
	float Ease(float t)
	{
		string name = easeType.ToString();
		if (name == "linear" || name == "punch")
			return t;
		if (name == "spring")
			return 1f - EaseIn("Elastic", 1f - t);
		if (name.StartsWith("easeInOut"))
		{
			string family = name.Substring(9);
			return t < 0.5f ? EaseIn(family, 2f * t) / 2f : 1f - EaseIn(family, 2f - 2f * t) / 2f;
		}
		if (name.StartsWith("easeIn"))
			return EaseIn(name.Substring(6), t);
		return 1f - EaseIn(name.Substring(7), 1f - t);
	}

	static float EaseIn(string family, float t)
	{
		switch (family)
		{
			case "Quad": return t * t;
			case "Cubic": return t * t * t;
			case "Quart": return t * t * t * t;
			case "Quint": return t * t * t * t * t;
			case "Sine": return 1f - Mathf.Cos(t * Mathf.PI / 2f);
			case "Expo": return t <= 0f ? 0f : Mathf.Pow(2f, 10f * (t - 1f));
			case "Circ": return 1f - Mathf.Sqrt(1f - t * t);
			case "Back": return t * t * (2.70158f * t - 1.70158f);
			case "Elastic": return t <= 0f || t >= 1f ? t : -Mathf.Pow(2f, 10f * (t - 1f)) * Mathf.Sin((t - 1.075f) * 2f * Mathf.PI / 0.3f);
			case "Bounce": return 1f - BounceOut(1f - t);
			default: return t;
		}
	}

	static float BounceOut(float t)
	{
		if (t < 1f / 2.75f)
			return 7.5625f * t * t;
		if (t < 2f / 2.75f)
			return 7.5625f * (t -= 1.5f / 2.75f) * t + 0.75f;
		if (t < 2.5f / 2.75f)
			return 7.5625f * (t -= 2.25f / 2.75f) * t + 0.9375f;
		return 7.5625f * (t -= 2.625f / 2.75f) * t + 0.984375f;
	}
}
