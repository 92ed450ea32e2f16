using UnityEngine;

namespace InfiniteRunner.Game
{
	/// <summary>
	/// Holds the balances and power-up levels in memory (nothing in this part saves), and the menu's
	/// shared state in statics.
	/// </summary>
	public class DataManager : MonoBehaviour {

		public static DataManager instance;

		public static int upgradeNumber;
		public static int currentCameraPosition;
		public static int numberForTriggerInShop;
		public static bool inTransition;
		public static bool infoWasPress;

		// 0 middle, 1 left, 2 right
		public int selectedCharacter = 0;

		private int totalCoins;
		private int totalDiamonds;
		private int[] powerUpLevels = { 1, 1, 1, 1 };

		public bool purchaseSomething { get; private set; }
		public bool revivePress { get; private set; }

		void Awake()
		{
			instance = this;
		}

		/// <summary>
		/// true for coins, false for diamonds.
		/// </summary>
		public int GetTotalCoins(bool coins)
		{
			return coins ? this.totalCoins : this.totalDiamonds;
		}

		public void AdjustTotalCoins(int amount, bool coins)
		{
			if (coins)
			{
				this.totalCoins += amount;
			}
			else
			{
				this.totalDiamonds += amount;
			}
		}

		/// <summary>
		/// This run's coins or diamonds. Nothing in this part collects them, so they stay 0.
		/// </summary>
		public int GetLevelCoins(bool coins)
		{
			return 0;
		}

		public int GetSelectedCharacter()
		{
			return this.selectedCharacter;
		}

		/// <summary>
		/// From 1 at the start to 7 at most.
		/// </summary>
		public int GetPowerUpLevel(PowerUpTypes powerUp)
		{
			return this.powerUpLevels[(int)powerUp];
		}

		public void IncreasePowerUpLevel(PowerUpTypes powerUp)
		{
			this.powerUpLevels[(int)powerUp]++;
		}

		/// <summary>
		/// The coins that the next level costs.
		/// </summary>
		public int GetPowerUpCost(PowerUpTypes powerUp)
		{
			return 500 * this.GetPowerUpLevel(powerUp);
		}

		/// <summary>
		/// The diamonds that the next revive costs; GameManager.numberOfRestart doubles after each.
		/// </summary>
		public int GetReviveCost()
		{
			return GameManager.numberOfRestart;
		}

		public void SetPurchaseSomething()
		{
			this.purchaseSomething = true;
		}

		public void SetRevivePress()
		{
			this.revivePress = true;
		}
	}
}
