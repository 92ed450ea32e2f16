/*
 * Keeps a static reference to itself from Awake and shows or hides a rating panel that starts
 * hidden. RateGame plays a tap sound, calls DataManager.SetRevivePress and opens the store page
 * with Application.OpenURL.
 */
using UnityEngine;

namespace InfiniteRunner.Game
{
	public class RateControl : MonoBehaviour {

		private DataManager dataManager;
		private GameManager gameManager;
		
		public static RateControl instance ;
		public GameObject ratePanel;

		void Awake()
		{
			instance=this;
		}

		void Start () {

			gameManager = GameManager.instance;
			dataManager=DataManager.instance;
			this.ratePanel.SetActive(false);
		}


		public void ShowRate()
		{
			this.ratePanel.SetActive(true);

		}


		public void HideRate()
		{
			this.ratePanel.SetActive(false);
			
		}


		public void RateGame()
		{
			AudioManager.instance.PlaySoundEffect(SoundEffects.GUITapSoundEffect);
			this.dataManager.SetRevivePress();
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.telvilin.prototypeironwolverine");
		
		}
	}
}
