/*
 * Pairs a car prefab's line object with its Car script.
 */
using UnityEngine;

public class CarWithLine : MonoBehaviour
{
	public GameObject line;
	public Car car;

	public void HideLine()
	{
		line.SetActive(false);
	}

	public void RefreshForShop()
	{
		car.RefreshForShop();
	}
}
