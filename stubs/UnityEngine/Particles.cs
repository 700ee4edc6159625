// Stand-in for Unity's particle parts: emitters hold and count what they are asked to emit.

namespace UnityEngine
{
	// EmittedCount totals the particles asked for by Emit(count); emit is the continuous-emission switch.
	public class ParticleEmitter : Component
	{
		public bool emit = true;
		public Vector3 localVelocity;
		public Vector3 worldVelocity;
		public int EmittedCount;

		public void Emit(int count) { EmittedCount += count; }
	}

	public class ParticleSystem : Component
	{
		bool playing;

		public bool isPlaying { get { return playing; } }
		public void Play() { playing = true; }
		public void Stop() { playing = false; }
	}
}
