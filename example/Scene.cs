// Builds the game's one scene in code, each component on an object named after its class and
// wired as the inspector would. Art is a blank placeholder. The tests build the same scene.
using InfiniteRunner.Game;
using InfiniteRunner.InfiniteGenerator;
using InfiniteRunner.Player;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Program calls Build once at start and then runs the first Engine.Frame, which sends Start before
/// any Update; every object here is created while Engine.loaded is false, so nothing wakes before
/// Engine.Load at the end.
/// </summary>
public static class Scene
{
	// The inventory's product ids with what each pack holds.
	public static readonly string[,] packs =
	{
		{ "com.prototyipeironwolverine.smallpackcoins", "11000 coins" },
		{ "com.prototyipeironwolverine.bigpackcoinss", "16000 coins" },
		{ "com.prototyipeironwolverine.smallpackdiamonds", "100 diamonds" },
		{ "com.prototyipeironwolverine.bigpackdiamonds", "300 diamonds" },
	};

	/// <summary>Unloads the scene that runs, builds the scene anew and loads it.</summary>
	public static void Build()
	{
		// Sends OnDestroy to every component of a scene built before, empties the object and
		// coroutine lists and sets the clock back to 0, so a second Build leaves no duplicate
		// objects for Find or Show.
		Engine.Unload();

		// Load wakes root objects in the order they are added here, so DataManager, GameManager
		// and AudioManager set their static instance before later roots get Awake.
		Add<DataManager>("DataManager");
		Add<GameManager>("GameManager");
		AudioManager audio = Add<AudioManager>("AudioManager");
		audio.audioSource = audio.gameObject.AddComponent<AudioSource>();
		// PlaySoundEffect indexes this array by the SoundEffects value, so element 0 serves
		// GUITapSoundEffect and each enum value needs an element.
		audio.soundEffects = new[] { new AudioClip { name = "GUITap" } };
		Add<InfiniteObjectGenerator>("InfiniteObjectGenerator");

		// The revive offer: the death texture, its countdown and the revive shop.
		ManageDeathTexture deathTexture = Add<ManageDeathTexture>("ManageDeathTexture");
		Picture(deathTexture.gameObject, "DeathTexture");
		Counter counter = Add<Counter>("Counter");
		counter.CounterText = Label("CounterText", counter.transform, "05");
		counter.noButton = Add<Button>("NoButton", counter.transform);
		counter.noButton.onClick.AddListener(deathTexture.DissapearWithoutDelay);
		Picture(counter.noButton.gameObject, "No");

		ShopReviveControl shopRevive = Add<ShopReviveControl>("ShopReviveControl");
		shopRevive.manageDeathTexture = deathTexture;
		shopRevive.reviveDescriptionText = Label("ReviveDescription", deathTexture.transform);
		shopRevive.anim = Add<Animation>("CenterPanel", deathTexture.transform);
		// At the stub's 0.02 second step, a clip of length 1 takes 50 frames at speed 1, or 50
		// frames from 1 back to 0 at speed -1.
		shopRevive.anim.AddClip(new AnimationClip { length = 1f }, "Center Panel Transition");
		shopRevive.objectForHide = shopRevive.objectForShow = new[] { Picture(Make("ReviveButtons", deathTexture.transform), "ReviveButtons") };
		shopRevive.shopRevivePanel = Make("ShopRevivePanel", shopRevive.transform);
		shopRevive.backButton = Picture(Make("ShopReviveBack", shopRevive.transform), "Back");
		shopRevive.coinsText = Label("ReviveShopCoins", shopRevive.shopRevivePanel.transform, "0");
		shopRevive.diamondText = Label("ReviveShopDiamonds", shopRevive.shopRevivePanel.transform, "0");

		// The menu.
		ShopControl shop = Add<ShopControl>("ShopControl");
		shop.shopButton = Picture(Make("ShopButton"), "Shop");
		shop.objectForHide = shop.objectForShow = new[] { Picture(Make("MenuButtons"), "Menu"), shop.shopButton };
		shop.shopPanel = Make("ShopPanel", shop.transform);
		shop.backButton = Picture(Make("ShopBack", shop.transform), "Back");
		shop.coinsText = Label("ShopCoins", shop.shopPanel.transform, "0");
		shop.diamondText = Label("ShopDiamonds", shop.shopPanel.transform, "0");

		InAppPurchasing purchasing = Add<InAppPurchasing>("InAppPurchasing");
		purchasing.packs = Make("Packs", shop.shopPanel.transform).transform;
		purchasing.packsRevive = Make("PacksRevive", shopRevive.shopRevivePanel.transform).transform;
		foreach (Transform list in new[] { purchasing.packs, purchasing.packsRevive })
		{
			// GetLength(0) counts the rows of packs, 4, so each list gets 4 Pack objects named by
			// product id, 8 in all; only the coins label is filled, from the second column.
			for (int i = 0; i < packs.GetLength(0); i++)
			{
				Pack pack = Add<Pack>(packs[i, 0], list);
				pack.label = Label("PackLabel", pack.transform);
				pack.coins = Label("PackCoins", pack.transform, packs[i, 1]);
				pack.price = Label("PackPrice", pack.transform);
			}
		}

		PowerUpsControl powerUps = Add<PowerUpsControl>("PowerUpsControl");
		string[] powerUpNames = { "Armor", "Speed", "Multiplier", "Magnet" };
		string[] buyNames = { "BuyShield", "BuySpeed", "BuyMultiplier", "BuyMagnet" };
		powerUps.priceText = new Text[4];
		powerUps.slotsHolder = new GameObject[4];
		powerUps.buyButtons = new GameObject[4];
		for (int i = 0; i < 4; i++)
		{
			powerUps.priceText[i] = Label(powerUpNames[i] + "Price", powerUps.transform);
			powerUps.slotsHolder[i] = Make(powerUpNames[i] + "Slots", powerUps.transform);
			// Six slot images for each power-up: levels start at 1 and GameManager raises them
			// only while they are below 7, so six raises at most.
			for (int j = 1; j <= 6; j++)
			{
				Add<Image>(powerUpNames[i] + "Slot" + j, powerUps.slotsHolder[i].transform);
			}
			powerUps.buyButtons[i] = Picture(Make(buyNames[i], powerUps.transform), "Buy");
			powerUps.buyButtons[i].AddComponent<Button>();
		}
		powerUps.slotFull = new Sprite { name = "SlotFull" };
		powerUps.coinsText = Label("PowerUpsCoins", powerUps.transform, "0");
		powerUps.diamondText = Label("PowerUpsDiamonds", powerUps.transform, "0");

		UpgradeControl upgrade = Add<UpgradeControl>("UpgradeControl");
		// Show looks the camera up with GameObject.Find, which matches the exact name among active
		// objects only, so this object must stay named Main Camera and stay active.
		upgrade.cameraGameObject = Make("Main Camera");
		upgrade.cameraGameObject.transform.position = new Vector3(-1.35f, -0.39f, 3.08f);
		upgrade.cameraGameObject.transform.eulerAngles = new Vector3(350.6808f, 153.1339f, 10.61594f);
		// 0 and 1 are the title animations, 2 the shop's; each enters by playing back.
		upgrade.target = new[] { Animated("TitleLogo", "Title Logo"), Animated("TitleMenu", "Title Menu"), Animated("UpgradeShop", "Upgrade Shop") };
		// clipName, playForward and positionAtEnd run parallel to target, with three entries each,
		// and the clip names match those given to Animated.
		upgrade.clipName = new[] { "Title Logo", "Title Menu", "Upgrade Shop" };
		upgrade.playForward = new[] { false, false, false };
		upgrade.positionAtEnd = new[] { false, false, false };
		upgrade.coinsText = Label("Coins", upgrade.transform, "0");
		upgrade.diamondText = Label("Diamonds", upgrade.transform, "0");
		upgrade.selectionButtonText = Label("SelectionButton", upgrade.transform, "Power Ups");
		// Before Load, SetActive only flips the flag; Load then skips this object, so it gets no
		// Awake and Show omits it until it is activated.
		upgrade.objectForArmors = new[] { Picture(Make("ArmorPanel"), "Armors") };
		upgrade.objectForArmors[0].SetActive(false);
		upgrade.objectForPowerUps = new[] { powerUps.gameObject };

		SelectionUpgrade selection = Add<SelectionUpgrade>("SelectionUpgrade");
		selection.selectionButtonText = Label("SelectionUpgradeLabel", selection.transform, "Power Ups");
		// The armors picture starts shown and the power-ups picture hidden here, the reverse of
		// the UpgradeControl panels above.
		selection.objectForArmors = new[] { Picture(Make("SelectionArmors", selection.transform), "Armors") };
		selection.objectForPowerUps = new[] { Picture(Make("SelectionPowerUps", selection.transform), "PowerUps") };
		selection.objectForPowerUps[0].SetActive(false);

		Add<RateControl>("RateControl").ratePanel = Picture(Make("RatePanel"), "Rate");
		Add<TutorialControl>("TutorialControl").tutorialPanel = Picture(Make("TutorialPanel"), "Tutorial");
		Add<Button>("TutorialButton").gameObject.AddComponent<TutorialButton>();

		// The player above the platform, its shadow and its lives: one holder per character.
		PlayerController player = Add<PlayerController>("Character");
		player.maxCollisions = 3;
		player.onGround = true;
		GameObject platform = Make("Platform");
		// NameToLayer gives 8 from the stub's table; the stub's Raycast hits only BoxColliders of
		// active objects whose layer bit is in the mask, here 1 << 8 = 256.
		platform.layer = LayerMask.NameToLayer("Platform");
		platform.transform.position = new Vector3(0, -0.5f, 0);
		BoxCollider ground = platform.AddComponent<BoxCollider>();
		// The box is centred at y -0.5 and is 1 high, so its top face is at y 0; it spans x from
		// -2 to 2 and z from -10 to 10.
		ground.size = new Vector3(4, 1, 20);
		Add<UmbraFollow>("UmbraFollow").transform.position = new Vector3(0, 0.5f, 0);

		LifeControl lives = Add<LifeControl>("LifeControl");
		lives.lifeSlotsHolder = new Transform[3];
		// There is one holder for each of the three characters; all start inactive, so Load does
		// not wake them and Show lists none of their pictures.
		for (int i = 0; i < 3; i++)
		{
			lives.lifeSlotsHolder[i] = Make("LifeSlots" + i, lives.transform).transform;
			lives.lifeSlotsHolder[i].gameObject.SetActive(false);
			for (int j = 0; j < player.maxCollisions; j++)
			{
				// The inner Make builds the slot under the holder and the outer one its LifeFull
				// child; the ints join as text, so i 1 and j 2 give LifeSlot12 holding LifeFull12.
				Picture(Make("LifeFull" + i + j, Make("LifeSlot" + i + j, lives.lifeSlotsHolder[i]).transform), "Life");
			}
		}

		// Level objects: the laser barrier and the floor.
		BarierMovable barrier = Add<BarierMovable>("BarierMovable");
		barrier.laserTransform = Make("Laser", barrier.transform).transform;
		barrier.laserTransform.localPosition = new Vector3(0, 0.7f, 0);
		barrier.laserCollider = barrier.laserTransform.gameObject.AddComponent<BoxCollider>();
		// The centre offset adds to the laser's local height: with the barrier at the origin, the
		// stub's Raycast puts the box centre at y 0.7 + 0.7 = 1.4.
		barrier.laserCollider.center = new Vector3(0, 0.7f, 0);
		ChangeFloorOnStartup floor = Add<ChangeFloorOnStartup>("ChangeFloorOnStartup");
		floor.floorRenderer = new[] { Add<MeshRenderer>("Floor0", floor.transform), Add<MeshRenderer>("Floor1", floor.transform) };
		floor.materialFloor = new Material[5];
		for (int i = 0; i < 5; i++)
		{
			floor.materialFloor[i] = new Material { name = "FloorMaterial" + i };
		}

		// Sets loaded and wakes each active root in creation order, each object's components
		// before its children, sending Awake and then OnEnable; inactive subtrees wait for
		// SetActive(true).
		Engine.Load();
	}

	/// <summary>
	/// Setting parent also adds the object to the parent's children list, which Load walks; a null
	/// parent leaves the object a root.
	/// </summary>
	static GameObject Make(string name, Transform parent = null)
	{
		GameObject gameObject = new GameObject(name);
		gameObject.transform.parent = parent;
		return gameObject;
	}

	/// <summary>
	/// Program's Press finds the component by the object's name, the part before the dot.
	/// </summary>
	static T Add<T>(string name, Transform parent = null) where T : Component, new()
	{
		return Make(name, parent).AddComponent<T>();
	}

	static Text Label(string name, Transform parent, string text = "")
	{
		Text label = Add<Text>(name, parent);
		label.text = text;
		return label;
	}

	static GameObject Picture(GameObject gameObject, string art)
	{
		gameObject.AddComponent<Image>().sprite = new Sprite { name = art };
		return gameObject;
	}

	static Animation Animated(string name, string clip)
	{
		Animation animation = Add<Animation>(name);
		animation.AddClip(new AnimationClip { length = 1f }, clip);
		return animation;
	}
}
