/*
 * Shows the power-up upgrade panel. When UpgradeControl raises onRefreshPowerUps, or after a
 * purchase, it turns the panel on and writes the coin and diamond totals. It then fills one slot
 * image per bought level and shows either a price or "MAX" for each power-up. Each Buy method
 * plays a tap sound, asks GameManager to upgrade one PowerUpTypes value, then redraws the whole
 * panel from DataManager.
 */
using UnityEngine;
using UnityEngine.UI;

namespace InfiniteRunner.Game
{
	public class PowerUpsControl : MonoBehaviour {

		/// <summary>
		/// Index i of this array, slotsHolder and buyButtons is cast straight to PowerUpTypes, so
		/// all three must follow that enum's order.
		/// </summary>
		public Text[] priceText; //0-armor,1-speed,2-mult,3-mag


		public GameObject[] slotsHolder; //0-armor,1-speed,2-mult,3-mag
		public GameObject[] buyButtons;//0-armor,1-speed,2-mult,3-mag

		private DataManager dataManager;
		private GameManager gameManager;
		public Sprite slotFull;

		public Text coinsText;
		public Text diamondText;

		void Start ()
		{
			// The panel stays hidden until the first refresh event turns it back on.
			this.gameObject.SetActive(false);
			gameManager = GameManager.instance;
			dataManager=DataManager.instance;
			// The event is static, so OnDestroy removes this handler again.
			UpgradeControl.onRefreshPowerUps+=this.RefreshPowerUpsPanel;
		}



		private void RefreshCoinsAndDiamonds()
		{
			this.coinsText.text = this.dataManager.GetTotalCoins(true).ToString();
			this.diamondText.text = this.dataManager.GetTotalCoins(false).ToString();
		}

		private void RefreshPowerUpsPanel()
		{
			this.gameObject.SetActive(true);
			this.RefreshCoinsAndDiamonds();
			for (int i=0;i<this.slotsHolder.Length;i++)
			{
				for(int j=0;j<this.slotsHolder[i].transform.childCount;j++)
				{
					// Level minus one slots are filled: at level 3, children 0 and 1 get slotFull.
					if(j<(dataManager.GetPowerUpLevel((PowerUpTypes)i)-1))
					{
						this.slotsHolder[i].transform.GetChild(j).GetComponent<Image>().sprite=this.slotFull;
					}



				}
			}

			//Check if player has enabled to buy something
			for(int i=0;i<this.buyButtons.Length;i++)
			{
				// Buying stays open while level minus one is below 6, that is up to level 6; from
				// level 7 the button hides and the price reads "MAX".
				if((dataManager.GetPowerUpLevel((PowerUpTypes)(i)) -1) < 6)
				{
					this.buyButtons[i].SetActive(true);
				}
				else
				{
					this.buyButtons[i].SetActive(false);
				}
			}

			for(int i=0;i<this.priceText.Length;i++)
			{
				if((dataManager.GetPowerUpLevel((PowerUpTypes)(i)) -1) < 6)
				{
					this.priceText[i].text=dataManager.GetPowerUpCost((PowerUpTypes)i).ToString();
				}
				else
				{
					this.priceText[i].text="MAX";
				}
			}
		}


		public void BuyShield()
		{
			AudioManager.instance.PlaySoundEffect(SoundEffects.GUITapSoundEffect);
			gameManager.UpgradePowerUp(PowerUpTypes.Invincibility);
			this.RefreshPowerUpsPanel();
		}

		public void BuySpeed()
		{
			AudioManager.instance.PlaySoundEffect(SoundEffects.GUITapSoundEffect);
			gameManager.UpgradePowerUp(PowerUpTypes.SpeedIncrease);
			this.RefreshPowerUpsPanel();
		}

		public void BuyMagnet()
		{
			AudioManager.instance.PlaySoundEffect(SoundEffects.GUITapSoundEffect);
			gameManager.UpgradePowerUp(PowerUpTypes.CoinMagnet);
			this.RefreshPowerUpsPanel();
		}

		public void BuyMultiplier()
		{
			AudioManager.instance.PlaySoundEffect(SoundEffects.GUITapSoundEffect);
			gameManager.UpgradePowerUp(PowerUpTypes.DoubleCoin);
			this.RefreshPowerUpsPanel();
		}

		void OnDestroy()
		{
			UpgradeControl.onRefreshPowerUps-=this.RefreshPowerUpsPanel;
		}

	}
}
