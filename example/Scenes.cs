// The host's scenes: what the Unity editor would hold. Builds the managers' object with the catalogue,
// the prefabs (assets under an inactive object kept across loads), and each scene when it loads:
// wired while inactive, then activated. Objects are named after the field they fill or the handler
// their button calls.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
	/// <summary>
	/// Both Host's scene command and Build look names up here. The two levels share one builder and
	/// differ only in their score manager type.
	/// </summary>
	public static Dictionary<string, Action<GameObject>> builders = new Dictionary<string, Action<GameObject>>
	{
		["MainMenu"] = MainMenu,
		["Multiplayer"] = Multiplayer,
		["SelectLevel"] = SelectLevel,
		["SelectCar"] = SelectCar,
		["Shop"] = Shop,
		["MenuInGame"] = MenuInGame,
		["Columns"] = Level<ColumnsScoreManager>,
		["Twister"] = Level<TwisterScoreManager>,
	};

	/// <summary>
	/// prefabs is the inactive root made by CreateManagers. The three fields below are templates
	/// that the scene builders hand to scripts, so CreateManagers has to run before any scene is
	/// built.
	/// </summary>
	static GameObject prefabs;
	static PanelNewPlayer panelNewPlayer;
	static LevelCell levelCell;
	static CarCell carCell;

	/// <summary>
	/// Called on each sceneLoaded. A name with no builder is logged and gets no objects. The root
	/// stays inactive while it is wired, so scripts wake only after every field is set.
	/// </summary>
	public static void Build(Scene scene, LoadSceneMode mode)
	{
		if (!builders.ContainsKey(scene.name))
		{
			Debug.LogError("Scene '" + scene.name + "' couldn't be loaded");
			return;
		}
		GameObject root = new GameObject(scene.name);
		root.SetActive(false);
		builders[scene.name](root);
		root.SetActive(true);
	}

	public static void CreateManagers()
	{
		// Inactive and kept across loads, so the templates under it never run and survive scene
		// changes.
		prefabs = new GameObject("Prefabs");
		prefabs.SetActive(false);
		UnityEngine.Object.DontDestroyOnLoad(prefabs);
		CreatePrefabs();

		// The managers stay inactive while their fields are filled, because CarsManager.Awake
		// reads cars and LevelsManager.Awake reads levels; SetActive(true) at the end has to come
		// after both arrays are set.
		GameObject managers = new GameObject("Managers");
		managers.SetActive(false);
		OthersManager others = managers.AddComponent<OthersManager>();
		others.colorGreen = new Color(0, 1, 0);
		others.colorRed = new Color(1, 0, 0);
		// Level1 is free and open, Level2 costs 500 and starts shut, and Level3 is coming soon and
		// has no scene.
		managers.AddComponent<LevelsManager>().levels = new[]
		{
			new LevelInfo { id = "Level1", name = "Level 1", sceneName = "Columns", price = 0, isOpen = true, icon = new Sprite() },
			new LevelInfo { id = "Level2", name = "Level 2", sceneName = "Twister", price = 500, icon = new Sprite() },
			new LevelInfo { id = "Level3", name = "Level 3", isComingSoon = true, icon = new Sprite() },
		};
		// Car1 starts open, Car2 costs 1000, and Car3 is coming soon.
		managers.AddComponent<CarsManager>().cars = new[]
		{
			Car("Car1", true, false, 0),
			Car("Car2", false, false, 1000),
			Car("Car3", false, true, 0),
		};
		managers.AddComponent<PlayersManager>();
		managers.AddComponent<TimerManager>().intervalGift = 3600;
		managers.AddComponent<AdmobManager>();
		managers.SetActive(true);
	}

	/// <summary>
	/// Every car gets the same two params, with countUpgrades at 0 and prices[0] at 0 for the car
	/// as bought. The first SpeedCar upgrade costs prices[1] = 100 and raises the value from 300 to
	/// 400. Each car also gets its own prefab under Prefabs.
	/// </summary>
	static CarInfo Car(string id, bool isOpen, bool isComingSoon, int price) => new CarInfo
	{
		id = id, isOpen = isOpen, isComingSoon = isComingSoon, price = price, prefab = CarPrefab(id),
		paramsCar = new[]
		{
			new ParamCarInfo { type = ParamCarType.SpeedCar, prices = new[] { 0, 100, 200, 300 }, values = new[] { 300, 400, 500, 600 } },
			new ParamCarInfo { type = ParamCarType.EjectPower, prices = new[] { 0, 150, 300, 450 }, values = new[] { 5, 6, 7, 8 } },
		},
	};

	// Helpers: a child object placed at (x, y) with a size, and the usual UI pieces on it.
	static GameObject Child(string name, GameObject parent, float x = 0, float y = 0, float width = 100, float height = 50)
	{
		// SetParent with false keeps the given x and y relative to the parent. The cast below
		// relies on each new object's transform being a RectTransform.
		GameObject go = new GameObject(name);
		go.transform.SetParent(parent.transform, false);
		go.transform.localPosition = new Vector3(x, y, 0);
		((RectTransform)go.transform).sizeDelta = new Vector2(width, height);
		return go;
	}

	/// <summary>
	/// The child sits at the parent's origin with the default 100 by 50 size.
	/// </summary>
	static T Add<T>(GameObject parent, string name) where T : Component => Child(name, parent).AddComponent<T>();

	static Text Label(GameObject parent, string name, string text = "")
	{
		Text label = Add<Text>(parent, name);
		label.text = text;
		return label;
	}

	/// <summary>
	/// The Image becomes the button's graphic. A null onClick adds no listener, so a caller can
	/// attach a handler from a component added afterwards.
	/// </summary>
	static Button ButtonOn(GameObject go, UnityAction onClick)
	{
		Button button = go.AddComponent<Button>();
		button.image = go.AddComponent<Image>();
		if (onClick != null) button.onClick.AddListener(onClick);
		return button;
	}

	/// <summary>
	/// The object is named after the handler it calls, which is the name Host's click command looks
	/// for.
	/// </summary>
	static Button Click(GameObject parent, string name, UnityAction onClick) => ButtonOn(Child(name, parent), onClick);

	static RectTransform Rect(GameObject go) => (RectTransform)go.transform;

	static void CreatePrefabs()
	{
		// placeholderText sits under the input field, and deleteButton gets no listener here.
		GameObject panel = Child("PanelNewPlayer", prefabs, 0, 0, 500, 100);
		panelNewPlayer = panel.AddComponent<PanelNewPlayer>();
		panelNewPlayer.numberText = Label(panel, "numberText");
		panelNewPlayer.nameInputField = Add<InputField>(panel, "nameInputField");
		panelNewPlayer.placeholderText = Label(panelNewPlayer.nameInputField.gameObject, "placeholderText");
		panelNewPlayer.deleteButton = Click(panel, "deleteButton", null);

		// The cell itself is the button that calls OnClickCell. A price label sits under both the
		// locked and the opened background.
		GameObject cell = Child("LevelCell", prefabs, 0, 0, 300, 400);
		levelCell = cell.AddComponent<LevelCell>();
		ButtonOn(cell, levelCell.OnClickCell);
		levelCell.imageIcon = Add<Image>(cell, "imageIcon");
		levelCell.imageBkgLocked = Add<Image>(cell, "imageBkgLocked");
		levelCell.textPrice1 = Label(levelCell.imageBkgLocked.gameObject, "textPrice1");
		levelCell.imageBkgOpened = Add<Image>(cell, "imageBkgOpened");
		levelCell.textPrice2 = Label(levelCell.imageBkgOpened.gameObject, "textPrice2");
		levelCell.textName = Label(cell, "textName");
		levelCell.textComingSoon = Label(cell, "textComingSoon", "COMING SOON");

		cell = Child("CarCell", prefabs, 0, 0, 200, 200);
		carCell = cell.AddComponent<CarCell>();
		carCell.textName = Label(cell, "textName");
		carCell.containerForCar = Child("containerForCar", cell);
		carCell.imageLocked = Add<Image>(cell, "imageLocked").gameObject;
		carCell.imageQuestion = Add<Image>(cell, "imageQuestion").gameObject;
	}

	// A car: CarWithLine, its line, and the body with wheels, smoke and the ragdoll driver.
	static CarWithLine CarPrefab(string id)
	{
		// Each car root is named after its car id. The body is tagged "Car" and each ragdoll part
		// "Player".
		GameObject root = Child(id, prefabs);
		CarWithLine carWithLine = root.AddComponent<CarWithLine>();
		carWithLine.line = Child("Line", root);
		GameObject body = Child("Car", root);
		body.tag = "Car";
		Car car = carWithLine.car = body.AddComponent<Car>();
		car.bodyCar = body.AddComponent<Rigidbody2D>();
		body.AddComponent<BoxCollider2D>();
		car.bodyWheel1 = Add<Rigidbody2D>(body, "Wheel1");
		car.wheelJoint1 = car.bodyWheel1.gameObject.AddComponent<WheelJoint2D>();
		car.bodyWheel2 = Add<Rigidbody2D>(body, "Wheel2");
		car.wheelJoint2 = car.bodyWheel2.gameObject.AddComponent<WheelJoint2D>();
		car.particleSmoke = Add<ParticleSystem>(body, "Smoke");
		car.ragdoll = Add<Ragdoll>(body, "Ragdoll");
		// Each of the three ragdoll parts gets a body, a collider, a sprite and
		// ContactWithRagdoll.
		foreach (string name in new[] { "head", "telo3_2", "legs" })
		{
			GameObject part = Child(name, car.ragdoll.gameObject);
			part.tag = "Player";
			part.AddComponent<Rigidbody2D>();
			part.AddComponent<BoxCollider2D>();
			part.AddComponent<SpriteRenderer>();
			part.AddComponent<ContactWithRagdoll>();
		}
		return carWithLine;
	}

	static void MainMenu(GameObject root)
	{
		// The button starts with no listener, and GetGift is added once the TimerButton exists on
		// the same object.
		Button button = Click(root, "GetGift", null);
		TimerButton timer = button.gameObject.AddComponent<TimerButton>();
		button.onClick.AddListener(timer.GetGift);
		timer.timerText = Label(button.gameObject, "timerText");
	}

	static void Multiplayer(GameObject root)
	{
		AddPlayerForMultiplayer add = root.AddComponent<AddPlayerForMultiplayer>();
		// The panel template's RectTransform becomes the prefab. contentScroll fills both the
		// scroll's content and the script's field.
		add.newPlayerPanelPrefab = Rect(panelNewPlayer.gameObject);
		add.scrollRect = Add<ScrollRect>(root, "scrollRect");
		add.contentScroll = add.scrollRect.content = Rect(Child("contentScroll", add.scrollRect.gameObject, 0, 0, 600, 430));
		add.buttonAddPlayer = Rect(Click(add.contentScroll.gameObject, "ClickAddNewPlayer", add.ClickAddNewPlayer).gameObject);
		add.buttonReset = Rect(Click(add.contentScroll.gameObject, "ClickReset", add.ClickReset).gameObject);
		// Moves the reset button 200 to the right of the add button.
		add.buttonReset.anchoredPosition = new Vector2(200, 0);
		Click(root, "ClickStart", add.ClickStart);
		Click(root, "ClickBack", add.ClickBack);
	}

	static void SelectLevel(GameObject root)
	{
		SelectLevel select = root.AddComponent<SelectLevel>();
		select.scroll = Add<ScrollRect>(root, "scroll");
		select.scroll.content = Rect(Child("content", select.scroll.gameObject, 0, 0, 1000, 400));
		// Both borders are children of the content, so they move with it when it scrolls.
		select.borderScroll1 = Rect(Child("borderScroll1", select.scroll.content.gameObject, 0, 0, 200, 400));
		select.borderScroll2 = Rect(Child("borderScroll2", select.scroll.content.gameObject, 0, 0, 200, 400));
		select.prefabLevelCell = levelCell;
		PanelBuyNewLevel buy = select.panelBuyNewLevel = Add<PanelBuyNewLevel>(root, "panelBuyNewLevel");
		buy.textDescription = Label(buy.gameObject, "textDescription");
		Click(buy.gameObject, "ClickOk", buy.ClickOk);
		Click(buy.gameObject, "ClickCancel", buy.ClickCancel);
		PanelNotCoins notCoins = select.panelNotCoins = Add<PanelNotCoins>(root, "panelNotCoins");
		Click(notCoins.gameObject, "ClickGoToShop", notCoins.ClickGoToShop);
		Click(notCoins.gameObject, "ClickClose", notCoins.ClickClose);
		Click(root, "MainMenu", select.MainMenu);
		// The name holds a space; Host's click takes everything after the command word, so it
		// still matches.
		Click(root, "ClickDebugGold 1000", () => select.ClickDebugGold(1000));
		Click(root, "ClickDebugReset", select.ClickDebugReset);
	}

	static void SelectCar(GameObject root)
	{
		SelectCar select = root.AddComponent<SelectCar>();
		select.textTitle = Label(root, "textTitle", "SELECT CAR");
		ScrollRect scroll = Add<ScrollRect>(root, "scroll");
		// The viewport and content are both 800 by 400, with the content under the viewport.
		scroll.viewport = Rect(Child("viewport", scroll.gameObject, 0, 0, 800, 400));
		scroll.content = Rect(Child("content", scroll.viewport.gameObject, 0, 0, 800, 400));
		ScrollCars scrollCars = scroll.gameObject.AddComponent<ScrollCars>();
		scrollCars.scroll = scroll;
		scrollCars.prefabCarCell = carCell;
		// BeginDrag, Drag, EndDrag and Drop are routed to ScrollCars. Host's drag command fires
		// the first three through Pointer.
		EventTrigger trigger = scroll.gameObject.AddComponent<EventTrigger>();
		foreach (var (type, handler) in new (EventTriggerType, UnityAction<BaseEventData>)[]
			{ (EventTriggerType.BeginDrag, scrollCars.BeginDrag), (EventTriggerType.Drag, scrollCars.OnDrag), (EventTriggerType.EndDrag, scrollCars.EndDrag), (EventTriggerType.Drop, scrollCars.OnDrop) })
		{
			var entry = new EventTrigger.Entry { eventID = type };
			entry.callback.AddListener(handler);
			trigger.triggers.Add(entry);
		}
		select.imageBkgParams = Child("imageBkgParams", root);
		// One row for each of the two param types that every car's paramsCar holds.
		CarParamRow(select.imageBkgParams, ParamCarType.SpeedCar);
		CarParamRow(select.imageBkgParams, ParamCarType.EjectPower);
		select.imageBkgComingSoon = Child("imageBkgComingSoon", root);
		Label(select.imageBkgComingSoon, "textComingSoon", "COMING SOON");
		select.imageBkgBuy = Child("imageBkgBuy", root);
		select.buttonBuyCar = Click(select.imageBkgBuy, "ClickBuyCar", select.ClickBuyCar);
		select.priceBuyCar = Label(select.buttonBuyCar.gameObject, "priceBuyCar");
		// The price label is kept centred on its anchor by CenteredUIElement.
		select.priceBuyCar.gameObject.AddComponent<CenteredUIElement>();
		select.buttonPlay = Click(root, "ClickPlay", select.ClickPlay).gameObject;
		Click(root, "ClickBack", select.ClickBack);
		Click(root, "ClickReset", select.ClickReset);
	}

	static void CarParamRow(GameObject parent, ParamCarType type)
	{
		// The row is named after its param type. Its three segments share the name
		// "imagesSegment", so Find reaches them as imagesSegment#1 to #3.
		CarParam param = Add<CarParam>(parent, type.ToString());
		GameObject row = param.gameObject;
		param.type = type;
		param.passiveColorSegment = Color.gray;
		param.textTitle = Label(row, "textTitle", type.ToString());
		param.textValue = Label(row, "textValue");
		param.imagesSegment = new[] { Add<Image>(row, "imagesSegment"), Add<Image>(row, "imagesSegment"), Add<Image>(row, "imagesSegment") };
		param.textPrice = Add<TextLeftRightIcons>(row, "textPrice");
		param.textPrice.textValue = Label(param.textPrice.gameObject, "textValue");
		param.textPrice.imageLeftIcon = Rect(Child("imageLeftIcon", param.textPrice.gameObject));
		param.textPrice.imageRightIcon = Rect(Child("imageRightIcon", param.textPrice.gameObject));
		param.buttonUp = Click(row, "ClickUp", param.ClickUp);
		Click(row, "ClickDebugPlus", param.ClickDebugPlus);
		Click(row, "ClickDebugMinus", param.ClickDebugMinus);
	}

	static void Shop(GameObject root)
	{
		Shop shop = root.AddComponent<Shop>();
		shop.popupFailedPurchase = Child("popupFailedPurchase", root);
		shop.textFailedPurchase = Label(shop.popupFailedPurchase, "textFailedPurchase");
		Click(shop.popupFailedPurchase, "HidePopupErrorPurchase", shop.HidePopupErrorPurchase);
		// The x2 gold button is a purchase button. Its price label and its "owned" image are
		// children of that button.
		shop.btnX2Gold = Purchase(root, "CompleteX2Gold", shop.CompleteX2Gold, shop);
		shop.textX2GoldPrice = Label(shop.btnX2Gold.gameObject, "textX2GoldPrice", "1.99$").gameObject;
		shop.imageX2GoldIconOk = Add<Image>(shop.btnX2Gold.gameObject, "imageX2GoldIconOk").gameObject;
		shop.buttonRewardedActive = Click(root, "ClickRewardedVideo", shop.ClickRewardedVideo).gameObject;
		// The passive rewarded "button" is an image only, with no Button or click handler.
		shop.buttonRewardedPassive = Add<Image>(root, "buttonRewardedPassive").gameObject;
		Purchase(root, "CompletePack1", shop.CompletePack1, shop);
		Purchase(root, "CompletePack2", shop.CompletePack2, shop);
		Purchase(root, "CompletePack3", shop.CompletePack3, shop);
		Purchase(root, "CompletePack4", shop.CompletePack4, shop);
		Click(root, "ClickBack", shop.ClickBack);
	}

	// A purchase button: its Button starts the purchase; the store's answer goes to the shop.
	static Button Purchase(GameObject root, string name, UnityAction onComplete, Shop shop)
	{
		Button button = Click(root, name, null);
		IAPButton purchase = button.gameObject.AddComponent<IAPButton>();
		purchase.productId = name;
		button.onClick.AddListener(purchase.PurchaseProduct);
		purchase.onPurchaseComplete.AddListener(product => onComplete());
		purchase.onPurchaseFailed.AddListener(shop.FailedPurchase);
		return button;
	}

	static void MenuInGame(GameObject root)
	{
		MenuInGame menu = root.AddComponent<MenuInGame>();
		// The root's Canvas is passed to RateLevel below.
		Canvas canvas = root.AddComponent<Canvas>();
		GameObject panel = menu.panelGameOver = Child("panelGameOver", root);
		// The game-over panel starts hidden, and MenuInGame.ShowGameOver activates it.
		panel.SetActive(false);
		GameOver gameOver = panel.AddComponent<GameOver>();
		gameOver.textNameUniqueParameter = Label(panel, "textNameUniqueParameter");
		gameOver.textPoints = Label(panel, "textPoints");
		gameOver.textFlyTime = Label(panel, "textFlyTime");
		gameOver.textDamage = Label(panel, "textDamage");
		gameOver.textScore = Label(panel, "textScore");
		gameOver.textCoins = Label(panel, "textCoins");
		GameObject row = Child("RateLevel", panel, 0, -200, 500, 100);
		row.AddComponent<EventTrigger>();
		RateLevel rate = row.AddComponent<RateLevel>();
		rate.canvas = canvas;
		rate.passiveStar = new Sprite { name = "passiveStar" };
		rate.activeStar = new Sprite { name = "activeStar" };
		// Five star buttons, "Click 1" to "Click 5". Each lambda keeps its own i, so star 3 calls
		// rate.Click(3).
		Button[] stars = Enumerable.Range(1, 5).Select(i => Click(row, "Click " + i, () => rate.Click(i))).ToArray();
		rate.buttonStar1 = stars[0];
		rate.buttonStar2 = stars[1];
		rate.buttonStar3 = stars[2];
		rate.buttonStar4 = stars[3];
		rate.buttonStar5 = stars[4];
		Click(panel, "SubmitRateLevel", rate.SubmitRateLevel);
	}

	// A level: the car's spawn point, the eject trigger, one of each element to hit, and a wall.
	static void Level<T>(GameObject root) where T : BaseScoreManager
	{
		root.AddComponent<T>();
		Child("CarRespawn", root).AddComponent<CarRespawn>();
		GameObject trigger = Child("TriggerCarEject", root, 20, 0);
		trigger.AddComponent<TriggerCarEject>();
		trigger.AddComponent<BoxCollider2D>();
		Breakable<Glass>(root, 30);
		Breakable<GlassBlock>(root, 40);
		Breakable<Wood>(root, 50);
		Add<Pinball>(root, "Pinball").gameObject.AddComponent<BoxCollider2D>();
		GameObject arrow = Child("Arrow", root, 70, 5);
		// Kinematic, so the body moves only when set and not under forces.
		arrow.AddComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
		arrow.AddComponent<BoxCollider2D>();
		arrow.AddComponent<Animator>();
		arrow.AddComponent<Arrow>().trailGameObject = Child("trail", arrow);
		Add<BoxCollider2D>(root, "Wall");
	}

	static void Breakable<T>(GameObject root, float x) where T : Component
	{
		// Named after the component type, e.g. "Glass", which is the name Host's commands use.
		GameObject go = Child(typeof(T).Name, root, x, 0);
		go.AddComponent<T>();
		go.AddComponent<Explodable>();
		go.AddComponent<ExplosionForce>();
		go.AddComponent<BoxCollider2D>();
	}
}
