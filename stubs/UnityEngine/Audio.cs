// Stand-in for Unity's audio parts: sources and clips hold their state; nothing is heard.
using System.Collections.Generic;

namespace UnityEngine
{
	// A placeholder clip: the host may set its length (seconds).
	public class AudioClip : Object { public float length = 1f; }

	public class AudioListener : Behaviour
	{
		public static float volume = 1f;
		public static bool pause;

		internal static void ResetState()
		{
			volume = 1f;
			pause = false;
		}
	}

	// A source plays its clip in real time (unscaled by Time.timeScale, held while AudioListener.pause);
	// a clip that does not loop stops at its end. PlayOneShot calls are recorded in PlayedOneShots.
	public class AudioSource : Behaviour
	{
		bool playing;

		public AudioClip clip;
		public bool loop;
		public bool mute;
		public float volume = 1f;
		// Playback position in seconds: Play starts from here unless already playing; Stop rewinds.
		public float time;
		public List<AudioClip> PlayedOneShots = new List<AudioClip>();

		public bool isPlaying { get { return playing; } }

		public void Play()
		{
			if(playing) time = 0f;
			playing = clip != null;
		}

		public void Stop()
		{
			time = 0f;
			playing = false;
		}

		public void PlayOneShot(AudioClip clip) { PlayedOneShots.Add(clip); }

		// As Unity does: a new "One shot audio" object at the position plays the clip and is destroyed at its end.
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1f)
		{
			GameObject go = new GameObject("One shot audio");
			go.transform.position = position;
			AudioSource source = go.AddComponent<AudioSource>();
			source.clip = clip;
			source.volume = volume;
			source.Play();
			Destroy(go, clip.length);
		}

		internal override void EngineTick(float deltaTime)
		{
			if(!playing || AudioListener.pause) return;
			float length = clip == null ? 0f : clip.length;
			time += Time.frameDelta;
			if(time < length) return;
			if(loop && length > 0f) time %= length;
			else Stop();
		}

		internal override void OnCloned() { PlayedOneShots = new List<AudioClip>(); }
	}
}
