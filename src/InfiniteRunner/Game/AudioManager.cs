/*
 * Plays one-shot sound effects through a single AudioSource, picking the clip by the SoundEffects
 * value; Awake publishes the instance for callers.
 */
using UnityEngine;

namespace InfiniteRunner.Game
{
	public enum SoundEffects { GUITapSoundEffect }

	public class AudioManager : MonoBehaviour {

		public static AudioManager instance;

		public AudioSource audioSource;
		public AudioClip[] soundEffects; // indexed by SoundEffects

		void Awake()
		{
			instance = this;
		}

		public void PlaySoundEffect(SoundEffects soundEffect)
		{
			this.audioSource.PlayOneShot(this.soundEffects[(int)soundEffect]);
		}
	}
}
