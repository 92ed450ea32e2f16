using UnityEngine;

namespace InfiniteRunner.Game
{
	/// <summary>
	/// Spends the balances on power-up levels and on revives.
	/// </summary>
	public class GameManager : MonoBehaviour {

		public static GameManager instance;

		public static bool yesButtonForRevive = false;
		public static int numberOfRestart = 1;

		/// <summary>
		/// Resets the static state on scene load, because statics outlive scene reloads.
		/// </summary>
		void Awake()
		{
			instance = this;
			GameManager.yesButtonForRevive = false;
			GameManager.numberOfRestart = 1;
		}

		public void UpgradePowerUp(PowerUpTypes powerUp)
		{
			DataManager dataManager = DataManager.instance;
			int cost = dataManager.GetPowerUpCost(powerUp);
			if (dataManager.GetTotalCoins(true) >= cost && dataManager.GetPowerUpLevel(powerUp) < 7)
			{
				dataManager.AdjustTotalCoins(-cost, true);
				dataManager.IncreasePowerUpLevel(powerUp);
			}
		}

		/// <summary>
		/// Spends the revive cost, stops the countdown without pressing No and gives the lives back.
		/// </summary>
		public void TryRevive()
		{
			DataManager dataManager = DataManager.instance;
			int cost = dataManager.GetReviveCost();
			if (dataManager.GetTotalCoins(false) + dataManager.GetLevelCoins(false) >= cost)
			{
				dataManager.AdjustTotalCoins(-cost, false);
				Counter.instance.StopTimerWithoutExecution();
				LifeControl.instance.RemoveEvent();
				LifeControl.instance.InitializeSlots();
			}
		}
	}
}
