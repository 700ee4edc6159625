// Stand-in for EZ GUI's EZAnimation and FadeMaterial (fades a material's colour over time).
using UnityEngine;

public class EZAnimation : Component
{
	public enum ANIM_MODE { FromTo, By }
	public enum EASING_TYPE { Linear }

	public delegate float Interpolator(float time, float start, float delta, float duration);
	public delegate void CompletionDelegate(EZAnimation anim);

	public static Interpolator GetInterpolator(EASING_TYPE type)
	{
		return (time, start, delta, duration) => start + delta * time / duration;
	}
}

// A fade is a component on its own object that moves the material's colour over the given time,
// in real time (unscaled), so menus fade while the game is paused; the object goes when it ends.
public class FadeMaterial : EZAnimation
{
	Material mat;
	ANIM_MODE mode;
	Color begin, dest, from, to;
	Interpolator interpolator;
	float duration, delay, elapsed;
	bool started;
	CompletionDelegate startDelegate, doneDelegate;

	// FromTo fades from begin to dest; By fades from the material's colour by dest.
	public static FadeMaterial Do(Material mat, ANIM_MODE mode, Color begin, Color dest, Interpolator interp, float dur, float delay,
		CompletionDelegate startDel = null, CompletionDelegate del = null)
	{
		FadeMaterial fade = new GameObject("FadeMaterial").AddComponent<FadeMaterial>();
		fade.mat = mat;
		fade.mode = mode;
		fade.begin = begin;
		fade.dest = dest;
		fade.interpolator = interp;
		fade.duration = dur;
		fade.delay = delay;
		fade.startDelegate = startDel;
		fade.doneDelegate = del;
		return fade;
	}

	internal override void EngineTick(float deltaTime)
	{
		float dt = Time.frameDelta;
		if(!started)
		{
			delay -= dt;
			if(delay > 0f) return;
			dt = -delay;
			started = true;
			from = mode == ANIM_MODE.FromTo ? begin : mat.color;
			to = mode == ANIM_MODE.FromTo ? dest : new Color(from.r + dest.r, from.g + dest.g, from.b + dest.b, from.a + dest.a);
			startDelegate?.Invoke(this);
		}
		elapsed += dt;
		if(elapsed >= duration)
		{
			mat.color = to;
			Destroy(gameObject);
			doneDelegate?.Invoke(this);
			return;
		}
		mat.color = new Color(Step(from.r, to.r), Step(from.g, to.g), Step(from.b, to.b), Step(from.a, to.a));
	}

	float Step(float start, float end) { return interpolator(elapsed, start, end - start, duration); }
}
