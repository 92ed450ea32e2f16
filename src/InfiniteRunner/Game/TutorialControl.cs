/*
 * Hides the tutorial panel at Start and shows it, with a tap sound, when MakePanelVisible is
 * called; PlaySound only plays the tap.
 */
using UnityEngine;
using UnityEngine.UI;

namespace InfiniteRunner.Game
{
	public class TutorialControl : MonoBehaviour {



		public GameObject tutorialPanel;
		void Start () {
		
			this.tutorialPanel.SetActive(false);

		}
		
		public void MakePanelVisible()
		{
			AudioManager.instance.PlaySoundEffect(SoundEffects.GUITapSoundEffect);
			this.tutorialPanel.SetActive(true);

		}

		public void PlaySound()
		{
			AudioManager.instance.PlaySoundEffect(SoundEffects.GUITapSoundEffect);
		}

		
	}
}
