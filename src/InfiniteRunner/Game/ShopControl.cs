/*
 * Opens and closes the in-game currency shop. ShowShop hides the objectForHide set and shows the
 * shop panel and back button. HideShop reverses this and raises UpgradeControl's static events so
 * the upgrade screen behind it redraws for the current mode. Each Buy method starts a Unibiller
 * purchase for a fixed product id, plays a tap sound and redraws the coin labels. The labels are
 * also redrawn whenever InAppPurchasing raises onRefreshCoinsAndDiamonds.
 */
using UnityEngine;
using UnityEngine.UI;

namespace InfiniteRunner.Game
{
	public class ShopControl : MonoBehaviour {
		
		private DataManager dataManager;
		private GameManager gameManager;
		public Text coinsText;
		public Text diamondText;
		
		public GameObject[] objectForHide;//Sprites
		public GameObject[] objectForShow;//Sprites
		
		public GameObject shopPanel;
		public GameObject backButton;
		public GameObject shopButton;
		void Start ()
		{
			gameManager = GameManager.instance;
			dataManager=DataManager.instance;
			this.shopPanel.SetActive(false);
			backButton.SetActive(false);
			// The event is static, so OnDestroy removes this handler again.
			InAppPurchasing.onRefreshCoinsAndDiamonds+=this.RefreshCoinsAndDiamonds;
		}
		
		public void ShowShop()
		{
			AudioManager.instance.PlaySoundEffect(SoundEffects.GUITapSoundEffect);
			for(int i=0;i<this.objectForHide.Length;i++)
			{
				this.objectForHide[i].SetActive(false);	
			}
			
			this.shopPanel.SetActive(true);
			this.backButton.SetActive(true);
		}



		public void HideShop()
		{
			AudioManager.instance.PlaySoundEffect(SoundEffects.GUITapSoundEffect);
			this.shopPanel.SetActive(false);
			backButton.SetActive(false);
			// An upgradeNumber of 0 means the armor view: armor is redrawn for the character at
			// numberForTriggerInShop, and its info panel too if infoWasPress is set. Any other
			// value redraws power-ups and hides the armor panel.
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

		 void RefreshCoinsAndDiamonds()
		{
			// GetTotalCoins(true) feeds the coin label and GetTotalCoins(false) the diamond label.
			this.coinsText.text = this.dataManager.GetTotalCoins(true).ToString();
			this.diamondText.text = this.dataManager.GetTotalCoins(false).ToString();
		}

		public void BuyMiniPackCoins ()
		{
			Unibiller.initiatePurchase("com.prototyipeironwolverine.smallpackcoins", string.Empty);
			AudioManager.instance.PlaySoundEffect(SoundEffects.GUITapSoundEffect);
			this.RefreshCoinsAndDiamonds();
		}
		
		public void BuyBigPackCoins ()
		{
			Unibiller.initiatePurchase("com.prototyipeironwolverine.bigpackcoinss", string.Empty);
			AudioManager.instance.PlaySoundEffect(SoundEffects.GUITapSoundEffect);
			this.RefreshCoinsAndDiamonds();
		}
		
		
		public void BuyMiniPackDiamonds ()
		{
			Unibiller.initiatePurchase("com.prototyipeironwolverine.smallpackdiamonds", string.Empty);
			AudioManager.instance.PlaySoundEffect(SoundEffects.GUITapSoundEffect);
			this.RefreshCoinsAndDiamonds();
		}
		
		public void BuyBigPackDiamonds ()
		{
			Unibiller.initiatePurchase("com.prototyipeironwolverine.bigpackdiamonds", string.Empty);
			AudioManager.instance.PlaySoundEffect(SoundEffects.GUITapSoundEffect);
			this.RefreshCoinsAndDiamonds();
		}


		void OnDestroy()
		{
			InAppPurchasing.onRefreshCoinsAndDiamonds-=this.RefreshCoinsAndDiamonds;
		}
		
		
		
	}
}
