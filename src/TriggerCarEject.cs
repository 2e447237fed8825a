/*
 * Ejects any object tagged Car that enters this 2D trigger, at angleEject.
 */
using UnityEngine;

public class TriggerCarEject : MonoBehaviour
{
	public float angleEject = 60;

	void Start()
	{
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.gameObject.tag == "Car")
		{
			Car car = other.gameObject.GetComponent<Car>();
			car.Eject(angleEject);
		}

	}

}
