// Stand-in for Unity's legacy Animation: clips and states hold their state and time advances with the loop.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Loop = 2, ClampForever = 8 }
	public enum AnimationBlendMode { Blend, Additive }

	// A placeholder clip: the host may set its length (seconds).
	public class AnimationClip : Object { public float length = 1f; }

	public class AnimationState
	{
		internal float fadeTarget, fadeRate;

		public AnimationClip clip;
		public bool enabled;
		public float time;
		public float weight;
		public int layer;
		public WrapMode wrapMode;
		public AnimationBlendMode blendMode;

		public float length { get { return clip.length; } }
		public float normalizedTime
		{
			get { return length > 0f ? time / length : 0f; }
			set { time = value * length; }
		}

		internal void Stop()
		{
			enabled = false;
			time = 0f;
			weight = 0f;
			fadeRate = 0f;
		}

		internal AnimationState Copy() { return (AnimationState)MemberwiseClone(); }
	}

	// States are made on demand for any name, each with its own placeholder clip (the default clip's
	// state shares it). Play/CrossFade stop (or fade out) the other states of the same layer; a state
	// that is not Loop or ClampForever stops and rewinds at its end; PlayQueued waits until nothing
	// else plays in its layer. With playAutomatically the default clip starts on the first frame
	// when nothing plays yet.
	public class Animation : Behaviour
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		List<string> queued = new List<string>();
		WrapMode mode;
		bool autoPlayed;

		public AnimationClip clip = new AnimationClip { name = "Default" };
		public bool playAutomatically = true;

		public WrapMode wrapMode
		{
			get { return mode; }
			set
			{
				mode = value;
				foreach(AnimationState s in states.Values) s.wrapMode = value;
			}
		}

		public AnimationState this[string name]
		{
			get
			{
				AnimationState s;
				if(!states.TryGetValue(name, out s))
				{
					AnimationClip c = clip != null && clip.name == name ? clip : new AnimationClip { name = name };
					states[name] = s = new AnimationState { clip = c, wrapMode = mode };
				}
				return s;
			}
		}

		public bool isPlaying { get { return states.Values.Any(s => s.enabled); } }

		public bool IsPlaying(string name)
		{
			AnimationState s;
			return states.TryGetValue(name, out s) && s.enabled;
		}

		public void Play() { if(clip != null) Play(clip.name); }

		public void Play(string name)
		{
			queued.Clear();
			Start(this[name]);
		}

		void Start(AnimationState s)
		{
			foreach(AnimationState other in SameLayer(s)) other.Stop();
			s.enabled = true;
			s.weight = 1f;
			s.fadeRate = 0f;
		}

		public void CrossFade(string name, float fadeLength)
		{
			if(fadeLength <= 0f) { Play(name); return; }
			AnimationState s = this[name];
			queued.Clear();
			foreach(AnimationState other in SameLayer(s)) Fade(other, 0f, fadeLength);
			if(!s.enabled) s.weight = 0f;
			s.enabled = true;
			Fade(s, 1f, fadeLength);
		}

		public void PlayQueued(string name) { queued.Add(name); }

		public void Stop()
		{
			queued.Clear();
			foreach(AnimationState s in states.Values) s.Stop();
		}

		IEnumerable<AnimationState> SameLayer(AnimationState s)
		{
			return states.Values.Where(o => o != s && o.enabled && o.layer == s.layer).ToList();
		}

		static void Fade(AnimationState s, float target, float fadeLength)
		{
			s.fadeTarget = target;
			s.fadeRate = 1f / fadeLength;
		}

		internal override void EngineTick(float deltaTime)
		{
			if(!enabledFlag) return;
			if(!autoPlayed)
			{
				autoPlayed = true;
				if(playAutomatically && !isPlaying) Play();
			}
			foreach(AnimationState s in states.Values.Where(s => s.enabled).ToList())
			{
				if(s.fadeRate > 0f)
				{
					float step = s.fadeRate * deltaTime;
					s.weight = s.weight < s.fadeTarget ? Mathf.Min(s.weight + step, s.fadeTarget) : Mathf.Max(s.weight - step, s.fadeTarget);
					if(s.weight == s.fadeTarget)
					{
						s.fadeRate = 0f;
						if(s.fadeTarget == 0f) { s.Stop(); continue; }
					}
				}
				s.time += deltaTime;
				if(s.time >= s.length && s.wrapMode != WrapMode.Loop && s.wrapMode != WrapMode.ClampForever) s.Stop();
			}
			if(queued.Count > 0)
			{
				AnimationState next = this[queued[0]];
				if(!states.Values.Any(o => o.enabled && o.layer == next.layer))
				{
					queued.RemoveAt(0);
					Start(next);
				}
			}
		}

		internal override void OnCloned()
		{
			states = states.ToDictionary(e => e.Key, e => e.Value.Copy());
			queued = new List<string>(queued);
			autoPlayed = false;
		}
	}
}
