using UnityEngine;

/// <summary>
/// The driver: its parts are child bodies, tagged "Player". It rides in the car until ejected.
/// </summary>
public class Ragdoll : MonoBehaviour
{
	bool isFly;

	public void DisablePhysic()
	{
		isFly = false;

		foreach (Rigidbody2D body in GetComponentsInChildren<Rigidbody2D>())
		{
			body.bodyType = RigidbodyType2D.Kinematic;
		}
	}

	/// <summary>
	/// Leaves the car for the object of that name, or for the scene root when the name is empty.
	/// </summary>
	public void EnablePhysic(string nameNewParent)
	{
		isFly = true;

		Transform newParent = string.IsNullOrEmpty(nameNewParent) ? null : GameObject.Find(nameNewParent).transform;
		transform.SetParent(newParent, true);

		foreach (Rigidbody2D body in GetComponentsInChildren<Rigidbody2D>())
		{
			body.bodyType = RigidbodyType2D.Dynamic;
		}
	}

	public void AddForceToAll(Vector2 force)
	{
		foreach (Rigidbody2D body in GetComponentsInChildren<Rigidbody2D>())
		{
			body.AddForce(force);
		}
	}

	public Transform FindTransformOfName(string nameTransform)
	{
		foreach (Transform item in GetComponentsInChildren<Transform>(true))
		{
			if (item.name == nameTransform)
			{
				return item;
			}
		}

		return null;
	}

	public bool IsFly()
	{
		return isFly;
	}

	public bool SomeBodyIsContact()
	{
		foreach (ContactWithRagdoll part in GetComponentsInChildren<ContactWithRagdoll>())
		{
			if (part.IsContact())
			{
				return true;
			}
		}

		return false;
	}
}
