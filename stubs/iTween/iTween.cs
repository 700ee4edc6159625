// Stand-in for the iTween tweening plug-in (MoveTo, ScaleTo, AudioTo, FadeTo, Stop).
using System;
using System.Collections;
using UnityEngine;

// Each tween is an iTween component on its target that moves the value there over "time" seconds
// (game time) after "delay", with linear easing; a new tween of the same kind replaces the running one.
public class iTween : Component
{
	public enum EaseType { linear }

	string kind;
	float delay, duration, elapsed;
	Func<Action<float>> begin;
	Action<float> apply;
	bool done;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable(StringComparer.OrdinalIgnoreCase);
		for(int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		Vector3 to = (Vector3)args["position"];
		bool local = args["islocal"] is bool b && b;
		Transform t = target.transform;
		Start(target, "move", args, () =>
		{
			Vector3 from = local ? t.localPosition : t.position;
			return k => { if(local) t.localPosition = Vector3.Lerp(from, to, k); else t.position = Vector3.Lerp(from, to, k); };
		});
	}

	public static void ScaleTo(GameObject target, Hashtable args)
	{
		Vector3 to = (Vector3)args["scale"];
		Transform t = target.transform;
		Start(target, "scale", args, () =>
		{
			Vector3 from = t.localScale;
			return k => t.localScale = Vector3.Lerp(from, to, k);
		});
	}

	// Moves the volume of the object's audio source (the stand-in source has no pitch).
	public static void AudioTo(GameObject target, float volume, float pitch, float time)
	{
		AudioSource source = target.audio;
		if(source == null) return;
		Start(target, "audio", Hash("time", time), () =>
		{
			float from = source.volume;
			return k => source.volume = Mathf.Lerp(from, volume, k);
		});
	}

	// Moves the alpha of the object's renderer material.
	public static void FadeTo(GameObject target, float alpha, float time)
	{
		Renderer r = target.renderer;
		if(r == null) return;
		Start(target, "color", Hash("time", time), () =>
		{
			float from = r.material.color.a;
			return k => { Color c = r.material.color; c.a = Mathf.Lerp(from, alpha, k); r.material.color = c; };
		});
	}

	public static void Stop(GameObject target)
	{
		foreach(iTween tween in target.GetComponents<iTween>()) tween.Finish();
	}

	static void Start(GameObject target, string kind, Hashtable args, Func<Action<float>> begin)
	{
		foreach(iTween running in target.GetComponents<iTween>())
			if(running.kind == kind) running.Finish();
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.begin = begin;
		tween.duration = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f;
		tween.delay = args.ContainsKey("delay") ? Convert.ToSingle(args["delay"]) : 0f;
	}

	void Finish()
	{
		done = true;
		Destroy(this);
	}

	internal override void EngineTick(float deltaTime)
	{
		if(done) return;
		if(apply == null)
		{
			delay -= deltaTime;
			if(delay > 0f) return;
			deltaTime = -delay;
			apply = begin();
		}
		elapsed += deltaTime;
		float k = duration > 0f ? Mathf.Clamp01(elapsed / duration) : 1f;
		apply(k);
		if(k >= 1f) Finish();
	}
}
