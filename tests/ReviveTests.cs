/*
 * Scene tests for reviving after a death: pack listing and crediting, the yes button that spends
 * diamonds or opens the revive shop, the five-second countdown, the life slots and the death
 * texture. Purchases go through Unibiller.CompletePurchaseInTest with the pack ids from
 * Scene.packs, and the main shop's and the revive shop's texts are both read afterwards. The
 * countdown, the texture delay and the panel animation are driven by Engine.Run.
 */
using InfiniteRunner.Game;
using UnityEngine;
using Xunit;

public class ReviveTests : SceneTest
{
	/// <summary>
	/// These are the expected price and label for each pack, in Scene.packs row order.
	/// </summary>
	static readonly string[] prices = { "1.99 USD", "2.99 USD", "1.99 USD", "4.99 USD" };
	static readonly string[] names = { "Small pack of coins", "Big pack of coins", "Small pack of diamonds", "Big pack of diamonds" };

	[Fact]
	public void OnceBillingIsReadyEachPackShowsItsPriceAndName()
	{
		InAppPurchasing purchasing = Get<InAppPurchasing>();
		// The main pack list and the revive list must show the same four entries.
		foreach (Transform list in new[] { purchasing.packs, purchasing.packsRevive })
		{
			for (int i = 0; i < 4; i++)
			{
				Pack pack = list.FindChild(Scene.packs[i, 0]).GetComponent<Pack>();
				Assert.Equal(prices[i], pack.price.text);
				Assert.Equal(names[i], pack.label.text);
			}
		}
	}

	[Theory]
	[InlineData(0, 11000, 0)]
	[InlineData(1, 16000, 0)]
	[InlineData(2, 0, 100)]
	[InlineData(3, 0, 300)]
	public void ACompletedPurchaseCreditsItsPackAndBothShopsShowIt(int pack, int coins, int diamonds)
	{
		// Coin packs credit 11000 and 16000 coins, and diamond packs credit 100 and 300 diamonds.
		// Any diamond credit also sets yesButtonForRevive.
		Unibiller.CompletePurchaseInTest(Scene.packs[pack, 0]);

		Assert.Equal(coins, Data.GetTotalCoins(true));
		Assert.Equal(diamonds, Data.GetTotalCoins(false));
		Assert.Equal(diamonds > 0, GameManager.yesButtonForRevive);
		Assert.True(Data.purchaseSomething);
		Assert.Equal(coins.ToString(), TextOf("ShopCoins"));
		Assert.Equal(diamonds.ToString(), TextOf("ShopDiamonds"));
		// The revive shop's coin text stays 0 even after a coin pack.
		Assert.Equal("0", TextOf("ReviveShopCoins"));
		Assert.Equal(diamonds.ToString(), TextOf("ReviveShopDiamonds"));
	}

	[Fact]
	public void YesRevivesWhenAllowedAndDoublesTheNextCost()
	{
		ShopReviveControl revive = Get<ShopReviveControl>();
		LifeControl.instance.InitializeSlots();
		// One collision empties one slot before the revive, so the refill can be seen.
		LifeControl.TriggerCollisionChangedEvent(1);
		Unibiller.CompletePurchaseInTest(Scene.packs[2, 0]);
		revive.RefreshReviveDescription();
		Assert.Equal("Do you want to use 1 diamonds to revive?\nYou have 100 diamonds.", TextOf("ReviveDescription"));
		Counter.instance.StartCount();
		// After 1.1 s the counter reads 03 when yes is pressed.
		Engine.Run(1.1f);

		revive.YesFunction();
		// The revive spends 1 of the 100 diamonds, and the next cost doubles to 2.
		Assert.Equal(99, Data.GetTotalCoins(false));
		Assert.Equal(2, Data.GetReviveCost());
		// The emptied slot is filled again at once.
		Assert.True(Shown("LifeFull02"));
		Engine.Run(0.1f);
		Assert.True(Shown("ManageDeathTexture"));
		Engine.Run(0.2f);
		Assert.False(Shown("ManageDeathTexture"));
		Engine.Run(5);
		// The count stays at 03: the revive stops the countdown without running it out.
		Assert.Equal("03", TextOf("CounterText"));

		// The lives were handed back once: a new collision empties one slot only.
		LifeControl.TriggerCollisionChangedEvent(1);
		Assert.False(Shown("LifeFull02"));
		Assert.True(Shown("LifeFull01"));
	}

	[Fact]
	public void YesOpensTheReviveShopWhenReviveIsNotAllowed()
	{
		ShopReviveControl revive = Get<ShopReviveControl>();
		// With yesButtonForRevive still false, yes opens the revive shop instead of reviving.
		revive.YesFunction();

		Assert.True(Shown("ShopRevivePanel"));
		Assert.True(Shown("ShopReviveBack"));
		Assert.False(Shown("ReviveButtons"));
		AnimationState panel = revive.anim["Center Panel Transition"];
		Assert.Equal(-1, panel.speed);
		Engine.Run(0.5f);
		// The panel plays backwards at speed -1; after 0.5 s its time reads 0.5.
		Assert.Equal(0.5f, panel.time, 2);
		Assert.True(Shown("ManageDeathTexture"));

		revive.HideShop();
		Assert.False(Shown("ShopRevivePanel"));
		Assert.True(Shown("ReviveButtons"));
	}

	[Fact]
	public void TryReviveChangesNothingWhenTheDiamondsFallShort()
	{
		// The purchase sets the revive flag, and taking back the 100 diamonds leaves 0, so only
		// the diamond count stands in the way.
		Unibiller.CompletePurchaseInTest(Scene.packs[2, 0]);
		Data.AdjustTotalCoins(-100, false);
		Counter.instance.StartCount();

		GameManager.instance.TryRevive();
		// TryRevive changes nothing. After 5.5 s the countdown has run out as it would alone: 00,
		// 0 diamonds, and the texture hidden again.
		Engine.Run(5.5f);
		Assert.Equal(0, Data.GetTotalCoins(false));
		Assert.Equal("00", TextOf("CounterText"));
		Assert.False(Shown("ManageDeathTexture"));
	}

	[Fact]
	public void TheCountdownRunsFiveSecondsThenPressesNo()
	{
		Counter.instance.StartCount();
		Engine.Run(0.5f);
		// At 0.5 s the counter reads 04.
		Assert.Equal("04", TextOf("CounterText"));
		Engine.Run(4.4f);
		// At 4.9 s the counter reads 00 with the texture still up. Running out hides the texture
		// 0.2 s later.
		Assert.Equal("00", TextOf("CounterText"));
		Assert.True(Shown("ManageDeathTexture"));
		Engine.Run(0.2f);
		Assert.False(Shown("ManageDeathTexture"));
	}

	[Fact]
	public void PauseHoldsTheCountdownAndStopWithoutExecutionPressesNothing()
	{
		Counter counter = Counter.instance;
		counter.StartCount();
		Engine.Run(1.1f);
		counter.PauseTimer();
		Engine.Run(6);
		// While paused, 6 s pass with the count held at 03, and the texture is never hidden.
		Assert.Equal("03", TextOf("CounterText"));
		Assert.True(Shown("ManageDeathTexture"));

		counter.ResumeTimer();
		Engine.Run(1);
		Assert.Equal("02", TextOf("CounterText"));

		// The count freezes at 02 and, unlike running out, does not hide the texture.
		counter.StopTimerWithoutExecution();
		Engine.Run(6);
		Assert.Equal("02", TextOf("CounterText"));
		Assert.True(Shown("ManageDeathTexture"));
	}

	[Fact]
	public void LivesShowTheSelectedCharactersHolderAndEmptyOnCollisions()
	{
		Data.selectedCharacter = 1;
		LifeControl.instance.InitializeSlots();
		// Only the selected character's holder shows, with all three of its full slots.
		Assert.True(Shown("LifeSlots1"));
		Assert.False(Shown("LifeSlots0"));
		Assert.False(Shown("LifeSlots2"));
		Assert.True(Shown("LifeFull10") && Shown("LifeFull11") && Shown("LifeFull12"));

		LifeControl.TriggerCollisionChangedEvent(1);
		// Slots empty from the highest index down: count 1 empties slot 2, and count 2 empties
		// slot 1 as well.
		Assert.False(Shown("LifeFull12"));
		Assert.True(Shown("LifeFull11"));
		LifeControl.TriggerCollisionChangedEvent(2);
		Assert.False(Shown("LifeFull11"));
		Assert.True(Shown("LifeFull10"));

		LifeControl.instance.InitializeSlots();
		LifeControl.instance.RemoveEvent();
		LifeControl.TriggerCollisionChangedEvent(100);
		Assert.False(Shown("LifeFull10") || Shown("LifeFull11") || Shown("LifeFull12"));
	}

	[Fact]
	public void DeathTextureHidesAtOnceOrAfterADelay()
	{
		ManageDeathTexture texture = Get<ManageDeathTexture>();
		texture.DissapearWithDelay();
		Engine.Run(0.1f);
		// The texture is still up at 0.1 s and hidden by 0.25 s.
		Assert.True(Shown("ManageDeathTexture"));
		Engine.Run(0.15f);
		Assert.False(Shown("ManageDeathTexture"));

		// The texture is turned on again so that the immediate hide can be seen.
		texture.gameObject.SetActive(true);
		texture.DissapearWithoutDelay();
		Assert.False(Shown("ManageDeathTexture"));
	}
}
