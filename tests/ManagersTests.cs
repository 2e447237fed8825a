/*
 * Calls CarsManager, LevelsManager and OthersManager directly, without the UI, to pin down upgrade
 * and car prices and to check that the managers' data survives a restart through PlayerPrefs until
 * each manager's ResetData runs.
 */
using Xunit;

// The managers' rules that every screen rests on.
public class ManagersTests
{
	[Fact]
	public void UpgradeParamSpendsTheNextPriceAndStopsAtMaxOrWhenCoinsAreShort()
	{
		World.Start();
		CarsManager cars = CarsManager.instance;
		CarInfo car = cars.GetCarInfo("Car1");
		ParamCarInfo speed = cars.GetCarParamInfoFromType(car, ParamCarType.SpeedCar);

		// 99 coins is below the first upgrade price, which works out to 100 (1000 - 900), so
		// neither the count nor the coins change.
		OthersManager.instance.SetCoins(99);
		cars.UpgradeParam(car, ParamCarType.SpeedCar);
		Assert.Equal((0, 99), (speed.countUpgrades, World.Coins));

		OthersManager.instance.SetCoins(1000);
		cars.UpgradeParam(car, ParamCarType.SpeedCar);
		Assert.Equal((1, 900), (speed.countUpgrades, World.Coins));
		// One speed upgrade makes the current speed value 400.
		Assert.Equal(400, cars.GetCurrentCarParamValue(ParamCarType.SpeedCar));

		// Three more calls give only two more upgrades: coins go from 900 to 400, so those two
		// cost 500 together, and the last call leaves both the count at 3 and the coins at 400.
		cars.UpgradeParam(car, ParamCarType.SpeedCar);
		cars.UpgradeParam(car, ParamCarType.SpeedCar);
		cars.UpgradeParam(car, ParamCarType.SpeedCar);
		Assert.Equal((3, 400), (speed.countUpgrades, World.Coins));
	}

	[Fact]
	public void BuyCarOnlyWithEnoughCoins()
	{
		World.Start();
		// Car2 costs 1000: 999 coins are refused untouched, and 1000 buys it and leaves 0.
		OthersManager.instance.SetCoins(999);
		CarsManager.instance.BuyCar("Car2");
		Assert.False(CarsManager.instance.GetCarInfo("Car2").isOpen);
		Assert.Equal(999, World.Coins);

		OthersManager.instance.SetCoins(1000);
		CarsManager.instance.BuyCar("Car2");
		Assert.True(CarsManager.instance.GetCarInfo("Car2").isOpen);
		Assert.Equal(0, World.Coins);
	}

	[Fact]
	public void ManagersKeepTheirDataAcrossANewAwake()
	{
		World.Start();
		OthersManager.instance.SetCoins(700);
		LevelsManager.instance.OpenLevel("Level2");
		// A debug change of 2 gives an EjectPower value of 7, and after the reset the value is
		// back to 5.
		CarsManager.instance.DebugChangeParam(CarsManager.instance.GetCarInfo("Car1"), ParamCarType.EjectPower, 2);

		World.Restart();
		Assert.Equal(700, World.Coins);
		Assert.True(LevelsManager.instance.GetLevelInfo("Level2").isOpen);
		Assert.Equal(7, CarsManager.instance.GetCurrentCarParamValue(ParamCarType.EjectPower));

		// ResetData on all three managers and then a restart must bring back the starting coins,
		// levels and car parameters.
		LevelsManager.instance.ResetData();
		CarsManager.instance.ResetData();
		OthersManager.instance.ResetData();
		World.Restart();
		Assert.Equal(0, World.Coins);
		Assert.False(LevelsManager.instance.GetLevelInfo("Level2").isOpen);
		Assert.Equal(5, CarsManager.instance.GetCurrentCarParamValue(ParamCarType.EjectPower));
	}
}
