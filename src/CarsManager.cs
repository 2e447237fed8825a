/*
 * Holds the car catalogue, with each car's open flag and upgrade levels saved in PlayerPrefs as
 * JSON under "Car_" plus its id. Awake copies the catalogue as set before activation into
 * defaultCars, then loads any saved state over it. Buying and upgrading spend coins through
 * OthersManager and save the changed car. ResetData writes the copy back and saves every car.
 */
using UnityEngine;

//CarInfo
[System.Serializable]
public class CarInfo
{
	//run-time
	public string id;
	public CarWithLine prefab;
	public int price;
	public bool isComingSoon;//car is not available yet

	//data
	public bool isOpen;
	public ParamCarInfo[] paramsCar;
}

//ParamCarInfo
[System.Serializable]
public class ParamCarInfo
{
	public ParamCarType type;
	/// <summary>
	/// Index into prices and values: 0 is the car as bought, prices.Length - 1 is MAX.
	/// </summary>
	public int countUpgrades;
	public int[] prices;
	public int[] values;
}

//CarSavedData
[System.Serializable]
public class CarSavedData
{
	public bool isOpen;
	public int[] countUpgrades;
}

public class CarsManager : MonoBehaviour
{
	public static CarsManager instance = null;

	public string selectedCarId;

	public CarInfo[] cars;

	/// <summary>
	/// The catalogue's state of each car, as the scene set it, for ResetData.
	/// </summary>
	CarSavedData[] defaultCars;

	void Awake()
	{
		instance = this;
		DontDestroyOnLoad(gameObject);

		if (string.IsNullOrEmpty(selectedCarId))
		{
			selectedCarId = cars[0].id;
		}

		defaultCars = new CarSavedData[cars.Length];
		for (int i = 0; i < cars.Length; i++)
		{
			// The copy is taken before saved data is applied, so it keeps the catalogue's own
			// values.
			defaultCars[i] = GetSavedData(cars[i]);

			string key = "Car_" + cars[i].id;
			if (PlayerPrefs.HasKey(key))
			{
				SetSavedData(cars[i], JsonUtility.FromJson<CarSavedData>(PlayerPrefs.GetString(key)));
			}
		}
	}

	public CarInfo GetCarInfo(string id)
	{
		return System.Array.Find(cars, car => car.id == id);
	}

	public ParamCarInfo GetCarParamInfoFromType(CarInfo info, ParamCarType type)
	{
		return System.Array.Find(info.paramsCar, param => param.type == type);
	}

	public int GetCurrentCarParamValue(ParamCarType type)
	{
		ParamCarInfo param = GetCarParamInfoFromType(GetCarInfo(selectedCarId), type);
		// Reads the value at the current upgrade index: SpeedCar at countUpgrades 2 gives 500.
		return param.values[param.countUpgrades];
	}

	public void UpgradeParam(CarInfo info, ParamCarType type)
	{
		ParamCarInfo param = GetCarParamInfoFromType(info, type);

		// MAX: no next price.
		if (param.countUpgrades + 1 >= param.prices.Length)
		{
			return;
		}

		// This is the price of the next level: from 0, the SpeedCar upgrade costs prices[1] = 100.
		int price = param.prices[param.countUpgrades + 1];
		if (OthersManager.instance.info.coins < price)
		{
			return;
		}

		OthersManager.instance.IncCoins(-price);
		param.countUpgrades++;
		Save(info);
	}

	public void DebugChangeParam(CarInfo info, ParamCarType type, int delta)
	{
		ParamCarInfo param = GetCarParamInfoFromType(info, type);
		// The clamp keeps the index between 0 and prices.Length - 1, and no coins change hands.
		param.countUpgrades = Mathf.Clamp(param.countUpgrades + delta, 0, param.prices.Length - 1);
		Save(info);
	}

	public void BuyCar(string id)
	{
		CarInfo info = GetCarInfo(id);
		// With too few coins the call returns and nothing changes.
		if (OthersManager.instance.info.coins < info.price)
		{
			return;
		}

		OthersManager.instance.IncCoins(-info.price);
		info.isOpen = true;
		Save(info);

		// The cell shows the car's id; selecting it again shows the car open on the car screen.
		foreach (CarCell cell in FindObjectsOfType<CarCell>())
		{
			if (cell.textName.text == id)
			{
				cell.imageLocked.SetActive(false);
				cell.Selected();
			}
		}
	}

	public void ResetData()
	{
		for (int i = 0; i < cars.Length; i++)
		{
			SetSavedData(cars[i], defaultCars[i]);
			Save(cars[i]);
		}
	}

	CarSavedData GetSavedData(CarInfo info)
	{
		CarSavedData data = new CarSavedData();
		data.isOpen = info.isOpen;
		data.countUpgrades = new int[info.paramsCar.Length];
		for (int i = 0; i < info.paramsCar.Length; i++)
		{
			data.countUpgrades[i] = info.paramsCar[i].countUpgrades;
		}
		return data;
	}

	void SetSavedData(CarInfo info, CarSavedData data)
	{
		info.isOpen = data.isOpen;
		for (int i = 0; i < info.paramsCar.Length; i++)
		{
			// Levels are matched to params by position, so saved data depends on paramsCar keeping
			// the same order.
			info.paramsCar[i].countUpgrades = data.countUpgrades[i];
		}
	}

	void Save(CarInfo info)
	{
		PlayerPrefs.SetString("Car_" + info.id, JsonUtility.ToJson(GetSavedData(info)));
		PlayerPrefs.Save();
	}
}
