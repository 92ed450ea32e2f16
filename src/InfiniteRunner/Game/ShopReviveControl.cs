/*
 * Drives the shop reached from the revive prompt. YesFunction revives at once when
 * GameManager.yesButtonForRevive is set, and otherwise opens this shop. ShowShop and HideShop
 * switch the panel and object sets as ShopControl does, and HideShop raises the same
 * UpgradeControl events chosen by DataManager.upgradeNumber. The Buy methods only start a
 * Unibiller purchase and play a sound; the labels change when InAppPurchasing raises
 * onRefreshCoinsAndDiamonds.
 */
using UnityEngine;
using UnityEngine.UI;

namespace InfiniteRunner.Game
{
	public class ShopReviveControl : MonoBehaviour {
		
		private DataManager dataManager;
		private GameManager gameManager;
		public Text coinsText;
		public Text diamondText;
		
		public GameObject[] objectForHide;//Sprites
		public GameObject[] objectForShow;//Sprites
		
		public GameObject shopRevivePanel;
		public GameObject backButton;
		public ManageDeathTexture manageDeathTexture;
		public Animation anim;
		public Text reviveDescriptionText;
		void Start ()
		{
			gameManager = GameManager.instance;
			dataManager=DataManager.instance;
			shopRevivePanel.SetActive(false);
			backButton.SetActive(false);
			InAppPurchasing.onRefreshCoinsAndDiamonds+=this.RefreshCoinsAndDiamonds;
		}
		
		public void ShowShop()
		{
			AudioManager.instance.PlaySoundEffect(SoundEffects.GUITapSoundEffect);
			for(int i=0;i<this.objectForHide.Length;i++)
			{
				this.objectForHide[i].SetActive(false);	
			}
			
			this.shopRevivePanel.SetActive(true);
			this.backButton.SetActive(true);
			// Plays the clip backward from its last frame, with speed -1 and time set to the clip
			// length.
			this.anim["Center Panel Transition"].speed =-1;
			this.anim["Center Panel Transition"].time =this.anim["Center Panel Transition"].length;
			this.anim.Play("Center Panel Transition");
		}


		public void YesFunction()
		{
			if(GameManager.yesButtonForRevive==true)
			{
				GameManager.instance.TryRevive();
				// The restart counter doubles on each revive taken here, going 1, 2, 4.
				GameManager.numberOfRestart*=2;
				this.manageDeathTexture.DissapearWithDelay();
			}
			else
			{
				ShowShop();
			}


		}

		public void HideShop()
		{
			AudioManager.instance.PlaySoundEffect(SoundEffects.GUITapSoundEffect);
			this.shopRevivePanel.SetActive(false);
			backButton.SetActive(false);
			// This is the same split as ShopControl.HideShop: 0 redraws armor, and any other value
			// redraws power-ups.
			if(DataManager.upgradeNumber==0)
			{
				UpgradeControl.TriggerRefreshArmorEvent(DataManager.numberForTriggerInShop);
				if(DataManager.infoWasPress==true)
				{
					UpgradeControl.TriggerRefreshInfoArmorEvent(DataManager.numberForTriggerInShop);
				}
			}
			else
			{
				
				UpgradeControl.TriggerRefreshPowerUpsEvent();
				UpgradeControl.TriggerHideArmorPanelEvent();
				
			}

			for(int i=0;i<this.objectForShow.Length;i++)
			{
				this.objectForShow[i].SetActive(true);	
			}


		}


		//Set Revive description with the proper value
		public void RefreshReviveDescription()
		{
			// The diamond count adds GetTotalCoins(false) and GetLevelCoins(false), so 10 plus 3
			// reads "You have 13 diamonds."
			this.reviveDescriptionText.text="Do you want to use "+ dataManager.GetReviveCost()+" diamonds to revive?"+
			"\nYou have "+(dataManager.GetTotalCoins(false) + dataManager.GetLevelCoins(false)).ToString()+" diamonds.";
		}

		private void RefreshCoinsAndDiamonds()
		{
			// The coin label takes GetLevelCoins here, while the diamond label takes
			// GetTotalCoins.
			this.coinsText.text = this.dataManager.GetLevelCoins(true).ToString();
			this.diamondText.text = this.dataManager.GetTotalCoins(false).ToString();
		}
		
		public void BuyMiniPackCoins ()
		{
			Unibiller.initiatePurchase("com.prototyipeironwolverine.smallpackcoins", string.Empty);
			AudioManager.instance.PlaySoundEffect(SoundEffects.GUITapSoundEffect);
		}
		
		public void BuyBigPackCoins ()
		{
			Unibiller.initiatePurchase("com.prototyipeironwolverine.bigpackcoinss", string.Empty);
			AudioManager.instance.PlaySoundEffect(SoundEffects.GUITapSoundEffect);
		}
		
		
		public void BuyMiniPackDiamonds ()
		{
			Unibiller.initiatePurchase("com.prototyipeironwolverine.smallpackdiamonds", string.Empty);
			AudioManager.instance.PlaySoundEffect(SoundEffects.GUITapSoundEffect);
		}
		
		public void BuyBigPackDiamonds ()
		{
			Unibiller.initiatePurchase("com.prototyipeironwolverine.bigpackdiamonds", string.Empty);
			AudioManager.instance.PlaySoundEffect(SoundEffects.GUITapSoundEffect);
		}


		void OnDestroy()
		{
			InAppPurchasing.onRefreshCoinsAndDiamonds-=this.RefreshCoinsAndDiamonds;
		}
		
		
		
	}
}
