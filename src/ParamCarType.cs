/*
 * Identifies a car parameter: zero is Unknown, then speed and eject power.
 */
using UnityEngine;
using UnityEngine.UI;

//CarsManager
public enum ParamCarType
{
	Unknown = 0,
	SpeedCar = 1,
	EjectPower = 2
}
