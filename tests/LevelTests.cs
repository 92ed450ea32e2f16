/*
 * Scene tests for pieces used inside a level: the rate panel, the tutorial panel and its button,
 * the moving laser barrier, the floor material picked from the distance run, and the player's
 * shadow. Each test starts from a freshly built scene after its first frame, calls components
 * directly or advances time with Engine.Run, and then checks visibility, colors or positions.
 */
using InfiniteRunner.Game;
using InfiniteRunner.InfiniteGenerator;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests : SceneTest
{
	[Fact]
	public void RatePanelShowsHidesAndRatingOpensTheStorePage()
	{
		RateControl rate = RateControl.instance;
		Assert.False(Shown("RatePanel"));
		rate.ShowRate();
		Assert.True(Shown("RatePanel"));
		rate.HideRate();
		Assert.False(Shown("RatePanel"));

		// Logged swaps the console writer while RateGame runs, so the store page is checked only
		// by the OpenURL line it prints. The call also sets revivePress.
		string log = Logged(rate.RateGame);
		Assert.True(Data.revivePress);
		Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=", log);
	}

	[Fact]
	public void TutorialPanelStartsHiddenAndItsButtonTogglesRedAndWhite()
	{
		Assert.False(Shown("TutorialPanel"));
		Get<TutorialControl>().MakePanelVisible();
		Assert.True(Shown("TutorialPanel"));

		TutorialButton tutorialButton = Get<TutorialButton>();
		Button button = Named("TutorialButton").GetComponent<Button>();
		// Each call flips the button between two color sets: the first call from the start gives
		// red, the second gives white again.
		tutorialButton.ChangeColorButton();
		Assert.Equal(Color.red, button.colors.normalColor);
		Assert.Equal(Color.red, button.colors.pressedColor);
		tutorialButton.ChangeColorButton();
		Assert.Equal(Color.white, button.colors.normalColor);
		Assert.Equal(Color.white, button.colors.highlightedColor);
	}

	[Fact]
	public void LaserRisesAndSinksInTurns()
	{
		BarierMovable barrier = Get<BarierMovable>();
		// After 1.5 s the laser is high at 3.2, and every further 2 s it swaps between 3.2 and
		// 0.7. The collider center moves with the visible transform.
		Engine.Run(1.5f);
		foreach (float height in new[] { 3.2f, 0.7f, 3.2f })
		{
			Assert.Equal(height, barrier.laserTransform.localPosition.y, 3);
			Assert.Equal(height, barrier.laserCollider.center.y, 3);
			Engine.Run(2);
		}
	}

	[Theory]
	[InlineData(100, 0)]
	[InlineData(300, 1)]
	[InlineData(500, 2)]
	[InlineData(1000, 3)]
	[InlineData(2000, 4)]
	[InlineData(3000, 0)]
	public void FloorMaterialFollowsTheDistanceRun(float distance, int material)
	{
		// The static is read while the scene is built, so it is set before Build and reset in
		// finally, so later tests start from 0 even if Build throws.
		InfiniteObjectGenerator.distanceRunPlayer = distance;
		try
		{
			Scene.Build();
		}
		finally
		{
			InfiniteObjectGenerator.distanceRunPlayer = 0;
		}
		ChangeFloorOnStartup floor = Get<ChangeFloorOnStartup>();
		// Every renderer must hold the very same material instance. For example, 1000 picks index
		// 3, while 3000 wraps back to index 0.
		Assert.All(floor.floorRenderer, r => Assert.Same(floor.materialFloor[material], r.material));
	}

	[Fact]
	public void ShadowLiesOnThePlatformUnderThePlayerOrAtItsHeightOffThePlatform()
	{
		Transform player = Named("Character").transform;
		Transform shadow = Named("UmbraFollow").transform;
		player.position = new Vector3(1, 0.5f, 5);
		Engine.Run(0.1f);
		// The shadow takes the player's x and z. Its height is not simply the player's y: (1, 0.5,
		// 5) gives 0.01, while (10, 2, 0) gives 2.01.
		Near(1, 0.01f, 5, shadow.position);

		player.position = new Vector3(10, 2, 0);
		Engine.Run(0.1f);
		Near(10, 2.01f, 0, shadow.position);

		// Off the ground the shadow stays at its last spot, (10, 2.01, 0), although the player
		// moved to (20, 3, 0).
		Get<InfiniteRunner.Player.PlayerController>().onGround = false;
		player.position = new Vector3(20, 3, 0);
		Engine.Run(0.1f);
		Near(10, 2.01f, 0, shadow.position);
	}
}
