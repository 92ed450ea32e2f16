/*
 * Runs the menu's upgrade shop. It moves the camera with chained iTween calls between the title
 * view, a middle stop and left and right stops, plays the title and shop clips, and switches
 * between the armor and power-up views. Shared state lives in DataManager statics:
 * currentCameraPosition (0 middle, 1 left, 2 right), numberForTriggerInShop (the character index
 * passed to armor events), inTransition (blocks navigation during a move), infoWasPress and
 * upgradeNumber (0 armors, 1 power-ups). Other panels listen through four static events, raised
 * here and by the shop controls.
 */
using UnityEngine;
using UnityEngine.UI;

namespace InfiniteRunner.Game
{
	/// <summary>
	/// These are the delegate types for the static events below; the int is the character index
	/// taken from DataManager.numberForTriggerInShop.
	/// </summary>
	public delegate void RefreshArmor(int characterIndex);
	public delegate void RefreshInfoArmor(int characterIndex);
	public delegate void HideArmorPanel();
	public delegate void RefreshPowerUps();

	public class UpgradeControl : MonoBehaviour {
		
		private int atakState;		
		
		/// <summary>
		/// These are parallel arrays with one entry per animated object. Entries 0 and 1 belong to
		/// the title screen; entries from 2 on are played by ShowShopAtSelectedCharacter and
		/// HideShop. playForward and positionAtEnd decide which call sets each clip's speed and
		/// start time.
		/// </summary>
		public Animation[] target;
		public string[] clipName;
		public bool[] playForward;
		public bool[] positionAtEnd;
		
		public GameObject cameraGameObject;
		
		public static bool animationPlaying = false;
		private DataManager dataManager;
		
		
		private int storeItemIndex ;
		/// <summary>
		/// Resets static flags that would otherwise keep values from an earlier load; a stale
		/// inTransition of true would block all navigation.
		/// </summary>
		void Awake()
	{
		 UpgradeControl.animationPlaying = false;
		 DataManager.currentCameraPosition=0;
		 DataManager.inTransition=false;
		
	}
		public Text coinsText;
		public Text diamondText;
		
		public Text selectionButtonText;
		
		public GameObject[] objectForPowerUps;//0-Sprites
		public GameObject[] objectForArmors;//0-Sprites
		public static event RefreshArmor onRefreshArmor;
		public static event RefreshInfoArmor onRefreshInfoArmor;
		public static event HideArmorPanel onHideArmorPanel;
		public static event RefreshPowerUps onRefreshPowerUps;
		
		/// <summary>
		/// Each Trigger method checks for null, because a static event with no subscribers is null
		/// and invoking it would throw.
		/// </summary>
		public static void TriggerRefreshArmorEvent(int characterIndex)
	{
		if (onRefreshArmor != null)
		{
			onRefreshArmor(characterIndex);
		}
	}
		public static void TriggerRefreshInfoArmorEvent(int characterIndex)
	{
		if (onRefreshInfoArmor != null)
		{
			onRefreshInfoArmor(characterIndex);
		}
	}
		public static void TriggerHideArmorPanelEvent()
	{
		if (onHideArmorPanel != null)
		{
			onHideArmorPanel();
		}
	}
		
		public static void TriggerRefreshPowerUpsEvent()
	{
		if (onRefreshPowerUps != null)
		{
			onRefreshPowerUps();
		}
	}
		
		
		
		/// <summary>
		/// Shows the armor objects and hides the power-up objects when upgradeNumber is 0, and does
		/// the reverse for any other value.
		/// </summary>
		private void ActivateGameObject()
	{
		
		if (DataManager.upgradeNumber == 0) 
		{
			
			for(int i=0;i<objectForArmors.Length;i++)
			{
				
				this.objectForArmors[i].SetActive(true);	
			}
			
			for(int i=0;i<objectForPowerUps.Length;i++)
			{
				
				this.objectForPowerUps[i].SetActive(false);	
			}
			
			
			
		} 
		else 
		{
			for(int i=0;i<objectForArmors.Length;i++)
			{
				
				this.objectForArmors[i].SetActive(false);	
			}
			
			for(int i=0;i<objectForPowerUps.Length;i++)
			{
				
				this.objectForPowerUps[i].SetActive(true);	
			}
			
			
			
			
		}
	}
		/// <summary>
		/// Only the power-up objects are hidden; the armor objects keep their state.
		/// </summary>
		void HideAll()
		{
			for(int i=0;i<objectForPowerUps.Length;i++)
			{
				
				this.objectForPowerUps[i].SetActive(false);	
			}
			
		}
		public void OnSelectionButtonPress()
		{
		
		// Flips between 0 and 1. The button text names the view the next press opens, so in the
		// armor view (0) it reads "Power Ups".
		DataManager.upgradeNumber = 1 - DataManager.upgradeNumber;
		
		if (DataManager.upgradeNumber == 0) 
		{
			this.selectionButtonText.text="Power Ups";
			
				TriggerRefreshArmorEvent(DataManager.numberForTriggerInShop);
				if(DataManager.infoWasPress==true)
				{
					TriggerRefreshInfoArmorEvent(DataManager.numberForTriggerInShop);
				}
			
		} 
		else 
		{
				UpgradeControl.TriggerRefreshPowerUpsEvent();
				UpgradeControl.TriggerHideArmorPanelEvent();
			
			this.selectionButtonText.text="Armors";
			
		}
		
		this.ActivateGameObject();
		
	}
		/// <summary>
		/// This is the only place the class assigns dataManager, so ShowShop relies on
		/// MakeTransitionToShop having run this first.
		/// </summary>
		public void RefreshCoinsAndDiamonds()
		{
			dataManager=DataManager.instance;
			this.coinsText.text = dataManager.GetTotalCoins(true).ToString();
			this.diamondText.text = dataManager.GetTotalCoins(false).ToString();
		}
		private void MakeTransitionToLeftFromMiddle()
		{
			DataManager.infoWasPress = false;
			// Both tweens start together. Only the 1-second move names an oncomplete, which fires
			// after the 0.5-second rotation has ended, so InTransitionComplete runs once per move.
			iTween.RotateTo(this.cameraGameObject, iTween.Hash("y", 90,"time", 0.5f, "easetype", iTween.EaseType.easeOutSine,   
			                                                   "oncomplete", string.Empty, "oncompletetarget", this.gameObject));
			// The left stop is x 17, z 2.3; the right stop is x 17, z -15 and the middle x 10, z
			// -6.2.
			iTween.MoveTo(this.cameraGameObject, iTween.Hash( "x", 17f,"z",2.3f, "time", 1f, "easetype", iTween.EaseType.easeOutSine,
			                                                 "oncomplete", "InTransitionComplete", "oncompletetarget",this.gameObject));
		}
		
		
		private void MakeTransitionToRightFromMiddle()
		{
			DataManager.infoWasPress = false;
			iTween.RotateTo(this.cameraGameObject, iTween.Hash("y", 90,"time", 0.5f, "easetype", iTween.EaseType.easeOutSine,
			                                                   "oncomplete", string.Empty, "oncompletetarget", this.gameObject));
			iTween.MoveTo(this.cameraGameObject, iTween.Hash("x", 17f,"z", -15f, "time", 1f, "easetype", iTween.EaseType.easeOutSine,
			                                                 "oncomplete", "InTransitionComplete", "oncompletetarget",this.gameObject));
		}
		
		private void MakeTransitionToMiddle()
		{
			DataManager.infoWasPress = false;
			iTween.RotateTo(this.cameraGameObject, iTween.Hash("y", 90,"time", 0.5f, "easetype", iTween.EaseType.easeOutSine,
			                                                   "oncomplete", string.Empty, "oncompletetarget", this.gameObject));
			iTween.MoveTo(this.cameraGameObject, iTween.Hash("x", 10f,"z", -6.2f, "time",1f, "easetype", iTween.EaseType.easeOutSine,
			                                                 "oncomplete", "InTransitionComplete", "oncompletetarget",this.gameObject));
		}
		
		
		
		/// <summary>
		/// Moves one stop left: middle (0) to left (1), or right (2) to middle. At the left stop
		/// nothing moves, but the tap sound still plays.
		/// </summary>
		public void ManageTransitionWhenNavigateLeft()
		{
			AudioManager.instance.PlaySoundEffect(SoundEffects.GUITapSoundEffect);
			if (!DataManager.inTransition)
			{
				
				if ( DataManager.currentCameraPosition == 0)
				{
					// Hides the armor panel before the camera leaves; InTransitionComplete redraws
					// it for the new numberForTriggerInShop.
					TriggerHideArmorPanelEvent();
					DataManager.inTransition = true;
					this.MakeTransitionToLeftFromMiddle();
					DataManager.numberForTriggerInShop = 1;
					
					DataManager.currentCameraPosition = 1;
				}
				
				if( DataManager.currentCameraPosition == 2)
				{
					TriggerHideArmorPanelEvent();
					DataManager.inTransition = true;
					this.MakeTransitionToMiddle();
					DataManager.numberForTriggerInShop = 0;
					DataManager.currentCameraPosition = 0;
					
				}
			}
		}
		
		/// <summary>
		/// Mirrors the left handler: middle goes to right (2), or left (1) goes back to middle, and
		/// nothing moves at the right stop.
		/// </summary>
		public void ManageTransitionWhenNavigateRight()
		{
			AudioManager.instance.PlaySoundEffect(SoundEffects.GUITapSoundEffect);
			if (!DataManager.inTransition)
			{
				if ( DataManager.currentCameraPosition == 0)
				{
					TriggerHideArmorPanelEvent();
					DataManager.inTransition = true;
					this.MakeTransitionToRightFromMiddle();
					DataManager.numberForTriggerInShop = 2;
					DataManager.currentCameraPosition = 2;
				}
				
				if( DataManager.currentCameraPosition == 1)
				{
					TriggerHideArmorPanelEvent();
					DataManager.inTransition = true;
					this.MakeTransitionToMiddle();
					DataManager.numberForTriggerInShop = 0;
					DataManager.currentCameraPosition = 0;
					
				}
			}
		}
		
		/// <summary>
		/// iTween calls this when a side move ends; it unlocks navigation and redraws armor for the
		/// stop just reached.
		/// </summary>
		void InTransitionComplete()
		{
			DataManager.inTransition = false;
			TriggerRefreshArmorEvent(DataManager.numberForTriggerInShop);
		}
		
		/// <summary>
		/// Entry from the title screen: refresh the labels, play the title-hiding clips, then move
		/// in two legs. The first leg goes to z -6.2; ContinueTransitionToShop then goes to x 10, y
		/// 2.5 and ends in ShowShop.
		/// </summary>
		public void MakeTransitionToShop()
		{
			RefreshCoinsAndDiamonds();
			HideTitleScreen();
			iTween.RotateTo(this.cameraGameObject, iTween.Hash("x", 0,"y", 90, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.easeOutSine,
			                                                   "oncomplete", string.Empty, "oncompletetarget", this.gameObject));
			iTween.MoveTo(this.cameraGameObject, iTween.Hash("z", -6.20f, "time", 0.5f, "easetype", iTween.EaseType.easeOutSine,
			                                                 "oncomplete", "ContinueTransitionToShop", "oncompletetarget",this.gameObject));
		}
		void ContinueTransitionToShop()
		{
			iTween.RotateTo(this.cameraGameObject, iTween.Hash("x", 3,"time", 0.5f, "easetype", iTween.EaseType.easeOutSine,
			                                                   "oncomplete", string.Empty, "oncompletetarget", this.gameObject));
			iTween.MoveTo(this.cameraGameObject, iTween.Hash("x", 10f, "y", 2.5f,"time", 0.5f, "easetype", iTween.EaseType.easeOutSine,
			                                                 "oncomplete", "ShowShop", "oncompletetarget",this.gameObject));
		}
		
		
		
		private void HideTitleScreen()
		{
			
			for ( int i = 0; i < 2; i++ )
			{
				target[i].gameObject.SetActive( true );
				target[i].enabled = true;
				target[i].Stop();
				
				if( playForward[i] )
				{
					target[i][clipName[i]].speed = 1f;
					// When playForward is set, the clip runs forward from its end if positionAtEnd
					// is set, else from 0; otherwise it keeps its current speed and time.
					target[i][clipName[i]].time = positionAtEnd[i] ? target[i][clipName[i]].length : 0;
				}
				
				target[i].Play( clipName[i] );
				
			}
			
		}
		void ShowShop()
		{
			// Set to 1 so that OnSelectionButtonPress, called from ShowShopAtSelectedCharacter,
			// flips it to 0 and the shop opens on the armor view.
			DataManager.upgradeNumber=1;
			int selectedCharacter=dataManager.GetSelectedCharacter();
			DataManager.currentCameraPosition =selectedCharacter ;
			// Until ShowShopAtSelectedCharacter ends the entry, presses are ignored.
			DataManager.inTransition = true;
			DataManager.numberForTriggerInShop = selectedCharacter;
			
			// Characters 1 and 2 stand at the left and right stops, so the camera slides there
			// first and ShowShopAtSelectedCharacter runs as the tween's oncomplete. Any other
			// value opens at once in the middle.
			if (selectedCharacter==1)
			{
				this.MakeTransitionToLeftFirstInShop();
				DataManager.numberForTriggerInShop=1;
			}
			else if (selectedCharacter==2) 
			{
				this.MakeTransitionToRightFirstInShop();
				DataManager.numberForTriggerInShop=2;
			}
			else
			{
				this.ShowShopAtSelectedCharacter();
			}

		}
		/// <summary>
		/// Ends the shop entry: it redraws armor, switches to the armor view and plays the shop
		/// clips from entry 2 onward.
		/// </summary>
		void ShowShopAtSelectedCharacter()
		{
			DataManager.inTransition = false;
			TriggerRefreshArmorEvent(DataManager.numberForTriggerInShop);
			this.OnSelectionButtonPress();
			for ( int i = 2; i < target.Length; i++ )
			{
				target[i].gameObject.SetActive( true );
				target[i].enabled = true;
				target[i].Stop();
				
				if( !playForward[i] )
				{
					target[i][clipName[i]].speed = -1;
					target[i][clipName[i]].time = positionAtEnd[i] ? 0 : target[i][clipName[i]].length;
				}
				target[i].Play( clipName[i] );
			}
		}
		
		private void MakeTransitionToLeftFirstInShop()
		{
			iTween.MoveTo(this.cameraGameObject, iTween.Hash( "x", 17f,"z",2.3f, "time", 1f, "easetype", iTween.EaseType.easeOutSine,
			                                                 "oncomplete", "ShowShopAtSelectedCharacter", "oncompletetarget",this.gameObject));
		}
		
		
		private void MakeTransitionToRightFirstInShop()
		{
			iTween.MoveTo(this.cameraGameObject, iTween.Hash("x", 17f,"z", -15f, "time", 1f, "easetype", iTween.EaseType.easeOutSine,
			                                                 "oncomplete", "ShowShopAtSelectedCharacter", "oncompletetarget",this.gameObject));
		}
		
		
		
		/// <summary>
		/// Return path from a side stop: back to the middle, then
		/// MakeTransitionToTitleScreenSecondary, then ContinueTransitionToTitleScreen, and finally
		/// ShowTitleScreen.
		/// </summary>
		private void MakeTransitionToMiddleBack()
		{
			DataManager.currentCameraPosition = 0;
			DataManager.infoWasPress = false;
			iTween.RotateTo(this.cameraGameObject, iTween.Hash("y", 90,"time", 0.5f, "easetype", iTween.EaseType.easeOutSine,
			                                                   "oncomplete", string.Empty, "oncompletetarget", this.gameObject));
			iTween.MoveTo(this.cameraGameObject, iTween.Hash("x", 10f,"z", -6.2f, "time", 0.5f, "easetype", iTween.EaseType.easeOutSine,
			                                                 "oncomplete", "MakeTransitionToTitleScreenSecondary", "oncompletetarget",this.gameObject));
		}
		void MakeTransitionToTitleScreenSecondary()
		{
			iTween.RotateTo(this.cameraGameObject, iTween.Hash("x", 17,"time", 0.5f, "easetype", iTween.EaseType.easeOutSine,
			                                                   "oncomplete", string.Empty, "oncompletetarget", this.gameObject));
			iTween.MoveTo(this.cameraGameObject, iTween.Hash("x", -2.3f,"time", 0.5f, "easetype", iTween.EaseType.easeOutSine,
			                                                 "oncomplete", "ContinueTransitionToTitleScreen", "oncompletetarget",this.gameObject));
		}
		
		/// <summary>
		/// Plays the shop clips out and hides the power-up objects. From a side stop the camera
		/// goes through the middle first; otherwise it goes straight to
		/// ContinueTransitionToTitleScreen.
		/// </summary>
		public void MakeTransitionToTitleScreen()
		{
			HideShop();
			this.HideAll();
			if(DataManager.currentCameraPosition!= 0)
			{
				
				this.MakeTransitionToMiddleBack();
			}
			else
			{
				
				iTween.RotateTo(this.cameraGameObject, iTween.Hash("x", 0,"y", 90, "z", 0, "time", 0.5f, "easetype", iTween.EaseType.easeOutSine,
				                                                   "oncomplete", string.Empty, "oncompletetarget", this.gameObject));
				iTween.MoveTo(this.cameraGameObject, iTween.Hash("x", -1.35f, "y",-0.39,"time", 0.5f, "easetype", iTween.EaseType.easeOutSine,
				                                                 "oncomplete", "ContinueTransitionToTitleScreen", "oncompletetarget",this.gameObject));
			}
		}
		
		void ContinueTransitionToTitleScreen()
		{
			iTween.RotateTo(this.cameraGameObject, iTween.Hash("x", 350.6808f, "y",153.1339f, "z",10.61594f,
			                                                   "time", 0.5f, "easetype", iTween.EaseType.easeOutSine,
			                                                   "oncomplete", string.Empty, "oncompletetarget", this.gameObject));
			iTween.MoveTo(this.cameraGameObject, iTween.Hash( "x", -1.35,"y",-0.39, "z", 3.08, "time", 0.5f, "easetype", iTween.EaseType.easeOutSine,
			                                                 "oncomplete", "ShowTitleScreen", "oncompletetarget",this.gameObject));
		}
		
		/// <summary>
		/// Reverses HideTitleScreen for entries 0 and 1: clips with playForward false run at speed
		/// -1, from time 0 if positionAtEnd is set, else from their end.
		/// </summary>
		void ShowTitleScreen()
		{
			
			for ( int i = 0; i < 2; i++ )
			{
				target[i].gameObject.SetActive( true );
				target[i].enabled = true;
				target[i].Stop();
				if( !playForward[i] )
				{
					target[i][clipName[i]].speed = -1;
					target[i][clipName[i]].time = positionAtEnd[i] ? 0 : target[i][clipName[i]].length;
				}
				target[i].Play( clipName[i] );
			}
		}
		
		/// <summary>
		/// Reverses ShowShopAtSelectedCharacter for entries 2 onward, using the same forward rule
		/// as HideTitleScreen.
		/// </summary>
		private void HideShop()
		{
			DataManager.infoWasPress = false;
			for ( int i = 2; i < target.Length; i++ )
			{
				target[i].gameObject.SetActive( true );
				target[i].enabled = true;
				target[i].Stop();
				
				if( playForward[i] )
				{
					target[i][clipName[i]].speed = 1;
					target[i][clipName[i]].time = positionAtEnd[i] ? target[i][clipName[i]].length : 0;
				}
				
				target[i].Play( clipName[i] );
				
			}
			
		}
		/// <summary>
		/// Ignored while a move runs. Runs once until infoWasPress is cleared. Each transition
		/// clears it, so the +3 offset does not build up.
		/// </summary>
		public void AnimateForwardWhenInfoPress() 
		{
			if(DataManager.infoWasPress==false && !DataManager.inTransition)
			{
				DataManager.infoWasPress = true;
				
				iTween.RotateTo(this.cameraGameObject, iTween.Hash("y", 110,"time", 0.5f, "easetype", iTween.EaseType.easeOutSine,
				                                                   "oncomplete", string.Empty, "oncompletetarget", this.gameObject));
				// Offsets are taken from the current position: from the left stop (17, 2.3) the
				// camera goes to (20, 5.3) while turning to y 110, and then ShowInfoPanel raises
				// the info event.
				iTween.MoveTo(this.cameraGameObject, iTween.Hash("x", cameraGameObject.transform.position.x+3f,"z",
				                                                 cameraGameObject.transform.position.z+3f, "time", 0.5f, "easetype", iTween.EaseType.easeOutSine,
				                                                 "oncomplete", "ShowInfoPanel", "oncompletetarget",this.gameObject));
			}
		}
		
		void ShowInfoPanel()
		{
			TriggerRefreshInfoArmorEvent(DataManager.numberForTriggerInShop);
		}
		
	}
}
