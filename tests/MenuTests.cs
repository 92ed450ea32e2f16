/*
 * Scene tests for the menu's upgrade shop: camera moves between three character spots, the info
 * step forward, the return to the title screen, page toggles, power-up buys and the coin shop.
 * Camera moves are timed, so each test calls an UpgradeControl method and then runs the engine
 * long enough for the move to end before reading the camera. The spots are fixed: character 0 at
 * (10, 2.5, -6.2), 1 at (17, 2.5, 2.3), 2 at (17, 2.5, -15). The second argument of
 * AdjustTotalCoins picks coins (true) or diamonds (false).
 */
using InfiniteRunner.Game;
using UnityEngine;
using Xunit;

public class MenuTests : SceneTest
{
	[Theory]
	[InlineData(0, 10f, -6.2f)]
	[InlineData(1, 17f, 2.3f)]
	[InlineData(2, 17f, -15f)]
	public void TransitionToShopEndsAtTheSelectedCharactersSpotOnTheArmorPage(int character, float x, float z)
	{
		Data.AdjustTotalCoins(1234, true);
		Data.AdjustTotalCoins(56, false);
		UpgradeControl upgrade = Get<UpgradeControl>();
		Data.selectedCharacter = character;
		upgrade.MakeTransitionToShop();
		// The whole move takes 3 s. The presses below fall halfway, while the camera is still
		// moving.
		Engine.Run(1.5f);
		if (character != 0)
		{
			// Presses during the move to the character's spot are ignored.
			upgrade.ManageTransitionWhenNavigateLeft();
			upgrade.ManageTransitionWhenNavigateRight();
			upgrade.AnimateForwardWhenInfoPress();
		}
		Engine.Run(1.5f);

		Near(x, 2.5f, z, CameraAt);
		// The camera ends with angles (3, 90, 0) at each of the three spots.
		Near(3, 90, 0, Named("Main Camera").transform.eulerAngles);
		// The stored camera position is the spot index, which here equals the selected character.
		Assert.Equal(character, DataManager.currentCameraPosition);
		Assert.True(Shown("ArmorPanel"));
		Assert.False(Shown("PowerUpsControl"));
		Assert.Equal("Power Ups", TextOf("SelectionButton"));
		Assert.Equal("1234", TextOf("Coins"));
		Assert.Equal("56", TextOf("Diamonds"));
		// The Upgrade Shop animation on the third target is left set to play backwards.
		Assert.Equal(-1, upgrade.target[2]["Upgrade Shop"].speed);
	}

	[Fact]
	public void NavigationMovesBetweenTheSpotsAndIsIgnoredWhileAMoveRuns()
	{
		UpgradeControl upgrade = Get<UpgradeControl>();
		GoToShop();

		upgrade.ManageTransitionWhenNavigateLeft();
		Engine.Frame();
		// A Left press from spot 0 starts a move. This Right press, one frame later, is dropped
		// because that move still runs, so the camera ends at spot 1.
		upgrade.ManageTransitionWhenNavigateRight();
		Engine.Run(1.5f);
		Near(17, 2.5f, 2.3f, CameraAt);

		// Spot 1 is the left end: Left from there leaves the camera in place.
		upgrade.ManageTransitionWhenNavigateLeft();
		Engine.Run(1.5f);
		Near(17, 2.5f, 2.3f, CameraAt);

		upgrade.ManageTransitionWhenNavigateRight();
		Engine.Run(1.5f);
		Near(10, 2.5f, -6.2f, CameraAt);

		// Right from spot 0 reaches spot 2, the right end, and numberForTriggerInShop records 2.
		upgrade.ManageTransitionWhenNavigateRight();
		Engine.Run(1.5f);
		Near(17, 2.5f, -15f, CameraAt);
		Assert.Equal(2, DataManager.numberForTriggerInShop);

		upgrade.ManageTransitionWhenNavigateLeft();
		Engine.Run(1.5f);
		Near(10, 2.5f, -6.2f, CameraAt);
		Assert.Equal(0, DataManager.currentCameraPosition);
	}

	[Fact]
	public void InfoStepsForwardOnceUntilTheNextMove()
	{
		UpgradeControl upgrade = Get<UpgradeControl>();
		GoToShop();

		upgrade.AnimateForwardWhenInfoPress();
		Engine.Run(1);
		// The first press steps from (10, 2.5, -6.2) to (13, 2.5, -3.2) and turns the camera to a
		// yaw of 110. The second press, before any move, is ignored.
		upgrade.AnimateForwardWhenInfoPress();
		Engine.Run(1);
		Near(13, 2.5f, -3.2f, CameraAt);
		Assert.Equal(110, Named("Main Camera").transform.eulerAngles.y, 2);

		upgrade.ManageTransitionWhenNavigateLeft();
		Engine.Run(1.5f);
		// A navigation move allows info again: from spot 1 (17, 2.5, 2.3) it takes the same +3 in
		// x and z, to (20, 2.5, 5.3).
		upgrade.AnimateForwardWhenInfoPress();
		Engine.Run(1);
		Near(20, 2.5f, 5.3f, CameraAt);
	}

	[Fact]
	public void TitleScreenIsReachedThroughTheMiddleFromASideSpot()
	{
		UpgradeControl upgrade = Get<UpgradeControl>();
		// The test runs first from side spot 1 and then from middle spot 0; GoToShop is called
		// again for each.
		foreach (int character in new[] { 1, 0 })
		{
			GoToShop(character);
			upgrade.MakeTransitionToTitleScreen();
			Engine.Run(0.75f);
			if (character == 1)
			{
				// From a side spot the camera passes the middle: at 0.75 s its z is already spot
				// 0's -6.2.
				Assert.Equal(-6.2f, CameraAt.z, 2);
			}
			Engine.Run(2);

			// After 2.75 s both starts end at the same title pose.
			Near(-1.35f, -0.39f, 3.08f, CameraAt);
			Near(350.6808f, 153.1339f, 10.61594f, Named("Main Camera").transform.eulerAngles);
			Assert.False(Shown("PowerUpsControl"));
			// The Title Logo animation is set backwards and rewound to time 0.
			AnimationState title = upgrade.target[0]["Title Logo"];
			Assert.Equal(-1, title.speed);
			Assert.Equal(0, title.time);
		}
	}

	[Fact]
	public void SelectionButtonsFlipTheirPagesAndLabels()
	{
		GoToShop();
		UpgradeControl upgrade = Get<UpgradeControl>();

		// The button swaps the armor page and the power-up page, and its label names the page a
		// press would open next.
		upgrade.OnSelectionButtonPress();
		Assert.True(Shown("PowerUpsControl"));
		Assert.False(Shown("ArmorPanel"));
		Assert.Equal("Armors", TextOf("SelectionButton"));
		// The Armor row on the power-up page shows 500, its price before any buy.
		Assert.Equal("500", TextOf("ArmorPrice"));

		upgrade.OnSelectionButtonPress();
		Assert.False(Shown("PowerUpsControl"));
		Assert.True(Shown("ArmorPanel"));
		Assert.Equal("Power Ups", TextOf("SelectionButton"));

		SelectionUpgrade selection = Get<SelectionUpgrade>();
		// SelectionUpgrade toggles its own pair of pages and label in the same way.
		selection.OnSelectionButtonPress();
		Assert.True(Shown("SelectionPowerUps"));
		Assert.False(Shown("SelectionArmors"));
		Assert.Equal("Armors", TextOf("SelectionUpgradeLabel"));
		selection.OnSelectionButtonPress();
		Assert.False(Shown("SelectionPowerUps"));
		Assert.True(Shown("SelectionArmors"));
		Assert.Equal("Power Ups", TextOf("SelectionUpgradeLabel"));
	}

	[Fact]
	public void EachBuyThatTheCoinsCoverRaisesItsOwnPowerUp()
	{
		UpgradeControl.TriggerRefreshPowerUpsEvent();
		PowerUpsControl panel = Get<PowerUpsControl>();

		// With no coins the buy does nothing: the price stays 500 and slot 1 stays empty.
		panel.BuySpeed();
		Assert.Equal("500", TextOf("SpeedPrice"));
		Assert.Null(Named("SpeedSlot1").GetComponent<UnityEngine.UI.Image>().sprite);

		// 2100 coins cover four buys at 500 each, leaving 100. Each buy raises only its own row:
		// price 1000, slot 1 full, slot 2 empty.
		Data.AdjustTotalCoins(2100, true);
		string[] rows = { "Armor", "Speed", "Multiplier", "Magnet" };
		System.Action[] buys = { panel.BuyShield, panel.BuySpeed, panel.BuyMultiplier, panel.BuyMagnet };
		for (int i = 0; i < 4; i++)
		{
			buys[i]();
			Assert.Equal("1000", TextOf(rows[i] + "Price"));
			Assert.Equal("SlotFull", Named(rows[i] + "Slot1").GetComponent<UnityEngine.UI.Image>().sprite.name);
			Assert.Null(Named(rows[i] + "Slot2").GetComponent<UnityEngine.UI.Image>().sprite);
		}
		Assert.Equal("100", TextOf("PowerUpsCoins"));
		// Levels count from 1, so one magnet buy reads 2.
		Assert.Equal(2, Data.GetPowerUpLevel(PowerUpTypes.CoinMagnet));
	}

	[Fact]
	public void AtLevelSevenThePriceReadsMaxAndTheBuyButtonHides()
	{
		UpgradeControl.TriggerRefreshPowerUpsEvent();
		PowerUpsControl panel = Get<PowerUpsControl>();
		Data.AdjustTotalCoins(100000, true);
		// Six buys take Speed from level 1 to level 7. The button shows before each buy; after the
		// sixth the price reads MAX, the button hides and slot 6 fills.
		for (int i = 0; i < 6; i++)
		{
			Assert.True(Shown("BuySpeed"));
			panel.BuySpeed();
		}
		Assert.Equal("MAX", TextOf("SpeedPrice"));
		Assert.False(Shown("BuySpeed"));
		Assert.NotNull(Named("SpeedSlot6").GetComponent<UnityEngine.UI.Image>().sprite);

		int coins = Data.GetTotalCoins(true);
		// A further buy at MAX takes no coins.
		panel.BuySpeed();
		Assert.Equal(coins, Data.GetTotalCoins(true));
		Assert.Equal(7, Data.GetPowerUpLevel(PowerUpTypes.SpeedIncrease));
	}

	[Fact]
	public void ShopHidesTheMenuAndRedrawsTheOpenPageOnClosing()
	{
		GoToShop();
		// The power-up page is opened first so that the redraw on closing can be read from
		// PowerUpsCoins.
		Get<UpgradeControl>().OnSelectionButtonPress();
		ShopControl shop = Get<ShopControl>();

		shop.ShowShop();
		Assert.False(Shown("MenuButtons"));
		Assert.False(Shown("ShopButton"));
		Assert.True(Shown("ShopPanel"));
		Assert.True(Shown("ShopBack"));

		// Coins added while the shop is open show on the page only after HideShop redraws it.
		Data.AdjustTotalCoins(700, true);
		shop.HideShop();
		Assert.True(Shown("MenuButtons"));
		Assert.False(Shown("ShopPanel"));
		Assert.Equal("700", TextOf("PowerUpsCoins"));
	}

	[Fact]
	public void ShopBuyButtonsTakeNoPayment()
	{
		ShopControl shop = Get<ShopControl>();
		ShopReviveControl revive = Get<ShopReviveControl>();
		string log = Logged(() =>
		{
			// All eight pack buttons of both shops only log that no payment was taken. After a
			// second, no total has changed and the revive flag is still false.
			shop.BuyMiniPackCoins(); shop.BuyBigPackCoins(); shop.BuyMiniPackDiamonds(); shop.BuyBigPackDiamonds();
			revive.BuyMiniPackCoins(); revive.BuyBigPackCoins(); revive.BuyMiniPackDiamonds(); revive.BuyBigPackDiamonds();
			Engine.Run(1);
		});
		Assert.Contains("no payment taken", log);
		Assert.Equal(0, Data.GetTotalCoins(true));
		Assert.Equal(0, Data.GetTotalCoins(false));
		Assert.False(GameManager.yesButtonForRevive);
		Assert.Equal("0", TextOf("ShopCoins"));
	}
}
