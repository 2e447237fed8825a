// Stand-in for the 2D destruction asset (Explodable, ExplosionForce): a breakable object's fragments
// are hidden children until it explodes; then they are freed, shown, pushed and later destroyed.
using System.Collections.Generic;
using UnityEngine;

public class Explodable : Behaviour
{
	public int fragmentCount = 4;
	public List<GameObject> fragments = new List<GameObject>();

	public void fragmentInEditor()
	{
		for (int i = 0; i < fragmentCount; i++)
		{
			var fragment = new GameObject(name + "Fragment");
			fragment.SetActive(false);
			fragment.transform.SetParent(transform, false);
			fragment.AddComponent<Rigidbody2D>();
			fragments.Add(fragment);
		}
	}

	public void explode()
	{
		foreach (GameObject fragment in fragments)
		{
			fragment.transform.SetParent(transform.parent);
			fragment.SetActive(true);
		}
	}

	public void deleteFragments()
	{
		foreach (GameObject fragment in fragments) Destroy(fragment);
		fragments.Clear();
	}

	public void RandomDestroyFragments(float minTime, float maxTime)
	{
		foreach (GameObject fragment in fragments) Destroy(fragment, Random.Range(minTime, maxTime));
	}
}

public class ExplosionForce : Behaviour
{
	public float force = 50;

	public void doExplosion(Vector3 position)
	{
		foreach (GameObject fragment in GetComponent<Explodable>().fragments)
		{
			Vector2 direction = fragment.transform.position - position;
			fragment.GetComponent<Rigidbody2D>().AddForce(direction.normalized * force);
		}
	}
}
