/*
 * Plays the attached AudioSource, optionally resuming from a time saved in Globals. Update tracks
 * the playback time each frame and OnDestroy saves it, so a later controller with ContinueSound
 * can resume from it.
 */
using UnityEngine;

public class MusicController : MonoBehaviour 
{
		public bool PlayOnStart = true;
		public bool ContinueSound;
		public bool EndBoss;
		
		private AudioSource soundTrack;
		private GameObject PlayerObject;
		private bool Active;
		private float currentTime;
		
		public void Awake()
		{
			soundTrack = GetComponent(typeof(AudioSource)) as AudioSource;
			
			if (ContinueSound)
			soundTrack.time = Globals.SoundTrackTime;
		}
		
		public void Start()
		{
			if (PlayOnStart)
			soundTrack.Play();
		}
		
		public void OnDestroy()
		{
			Globals.SoundTrackTime = currentTime;
		}
			
		public void Update()
		{
			currentTime = soundTrack.time;
		}
}
