/*
 * Drives the car screen by feeding World step strings such as "scene", "key", "click", "drag" and
 * "wait", then checks texts, active objects, components, coins and the manager's selected car.
 * Each test begins with World.Start. The garage test also calls World.Restart to see that a bought
 * car is still open afterwards and that ClickReset closes it again.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The car screen: choosing, upgrading and buying cars, and Play.
public class CarsTests
{
	/// <summary>
	/// Colors of a CarParam row's segment images; the upgrade test expects one more green segment
	/// for each upgrade.
	/// </summary>
	static Color[] Segments(string row) => World.Get<CarParam>(row).imagesSegment.Select(i => i.color).ToArray();

	[Fact]
	public void TheGarageBuysALockedCarAndShowsItOpen()
	{
		World.Start("scene SelectCar");
		Assert.Equal("GARAGE", World.Text("textTitle"));
		Assert.Equal("Car1", CarsManager.instance.selectedCarId);
		Assert.False(World.Active("ClickPlay"));
		Assert.True(World.Active("imageBkgParams"));
		Assert.True(World.Active("Car2(Clone)"));
		Assert.False(World.Active("Line") || World.Active("Car3(Clone)"));
		Assert.Equal(RigidbodyType2D.Static, World.Get<Rigidbody2D>("Car").bodyType);

		World.Run("key D", "wait 0.3");
		Assert.Equal("Car2", CarsManager.instance.selectedCarId);
		Assert.True(World.Active("imageLocked"));
		Assert.Equal("1000", World.Text("priceBuyCar"));
		Assert.False(World.Get<Button>("ClickBuyCar").enabled);
		Assert.Equal(new Color(1, 0, 0), World.Get<Button>("ClickBuyCar").image.color);

		// 1200 coins cover the 1000 price of Car2, so buying it leaves 1200 - 1000 = 200.
		OthersManager.instance.SetCoins(1200);
		World.Run("key A", "key D", "click ClickBuyCar");
		Assert.Equal(200, World.Coins);
		Assert.True(World.Active("imageBkgParams"));
		Assert.False(World.Active("imageBkgBuy") || World.Active("imageLocked"));

		World.Restart();
		Assert.True(CarsManager.instance.GetCarInfo("Car2").isOpen);
		World.Run("scene SelectCar", "click ClickReset");
		Assert.False(CarsManager.instance.GetCarInfo("Car2").isOpen);
		World.Run("click ClickBack");
		Assert.True(World.Active("MainMenu"));
	}

	[Fact]
	public void KeysAndDragsMoveOneCarWithinTheEnds()
	{
		World.Start("scene SelectCar", "key A");
		Assert.Equal("Car1", CarsManager.instance.selectedCarId);
		// Of the two drags, only the -50 one changes the car, from Car1 to Car2.
		World.Run("drag scroll -10", "wait 0.3");
		Assert.Equal("Car1", CarsManager.instance.selectedCarId);
		World.Run("drag scroll -50", "wait 0.3");
		Assert.Equal("Car2", CarsManager.instance.selectedCarId);
		World.Run("key D", "wait 0.3", "key D", "wait 0.3");
		Assert.Equal("Car3", CarsManager.instance.selectedCarId);
		Assert.True(World.Active("imageBkgComingSoon"));
		Assert.False(World.Active("imageBkgParams") || World.Active("imageBkgBuy"));
		Assert.Equal(-400, World.Get<RectTransform>("content").anchoredPosition.x);
		Assert.Equal(1.3f, Object.FindObjectsOfType<CarCell>()[2].containerForCar.transform.localScale.x, 3);
	}

	[Fact]
	public void UpgradeRowsShowPricesSpendCoinsAndStopAtMax()
	{
		World.Start("scene SelectCar", "wait 0.2");
		Color green = new Color(0, 1, 0), gray = Color.gray;
		Assert.Equal(new[] { gray, gray, gray }, Segments("SpeedCar"));
		Assert.Equal(("300", "100"), (World.Text("textValue#1"), World.Text("textValue#2")));
		Assert.False(World.Get<Button>("ClickUp#1").interactable);
		Assert.Equal(new Color(1, 0, 0), World.Get<Text>("textValue#2").color);

		OthersManager.instance.SetCoins(250);
		World.Run("click ClickDebugMinus");
		Assert.Equal(Color.white, World.Get<Text>("textValue#2").color);
		// The upgrade costs 100, so coins fall from 250 to 150 and one segment turns green. The
		// next price, 200, is red because 150 is below it.
		World.Run("click ClickUp#1");
		Assert.Equal(150, World.Coins);
		Assert.Equal(new[] { green, gray, gray }, Segments("SpeedCar"));
		Assert.Equal(("400", "200"), (World.Text("textValue#1"), World.Text("textValue#2")));
		Assert.False(World.Get<Button>("ClickUp#1").interactable);
		Assert.Equal(new Color(1, 0, 0), World.Get<Text>("textValue#2").color);

		// Three debug steps reach the top level, with three green segments and MAX, without
		// spending: coins stay at 150.
		World.Run("click ClickDebugPlus", "click ClickDebugPlus", "click ClickDebugPlus");
		Assert.Equal(new[] { green, green, green }, Segments("SpeedCar"));
		Assert.Equal(("600", "MAX"), (World.Text("textValue#1"), World.Text("textValue#2")));
		Assert.False(World.Active("imageLeftIcon#1") && World.Get<Button>("ClickUp#1").interactable);
		Assert.Equal(150, World.Coins);
	}

	[Fact]
	public void WithALevelChosenPlayOpensTheLevelUnderTheGameMenu()
	{
		// Picking a level opens the car screen without the GARAGE title, and Back there returns to
		// SelectLevel.
		World.Start("scene SelectLevel", "click LevelCell(Clone)#1");
		Assert.NotEqual("GARAGE", World.Text("textTitle"));
		World.Run("click ClickBack");
		Assert.True(World.Active("SelectLevel"));

		World.Run("click LevelCell(Clone)#1", "click ClickPlay");
		Assert.True(World.Active("Columns") && World.Active("MenuInGame"));
		Assert.False(World.Active("SelectCar"));
	}
}
