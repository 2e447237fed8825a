/*
 * Splinters a wooden piece when a collision's relative speed is above 14. It scores a point,
 * pushes fragments away from the other object's position and destroys the piece. isBreak lets only
 * the first such hit act.
 */
using UnityEngine;

public class Wood : MonoBehaviour 
{
	private bool isBreak;
	private Explodable explodable;
	private ExplosionForce explosionForce;
	
	void Start () 
	{
		explodable = GetComponent<Explodable>();
		explosionForce = GetComponent<ExplosionForce>();
		explodable.fragmentInEditor();
	}

	void OnTriggerEnter2D(Collider2D other)
	{	
	}	
	
	void OnCollisionEnter2D(Collision2D coll)
	{
		if (isBreak)
			return;
		
		Debug.Log("coll.relativeVelocity = " + coll.relativeVelocity.magnitude);		
		if (coll.relativeVelocity.magnitude > 14)
		{
			if (BaseScoreManager.instance)
			{
				BaseScoreManager.instance.IncPoints(1);
			}

			isBreak = true;		
			explodable.explode();
			explosionForce.doExplosion(coll.transform.position);
			explodable.RandomDestroyFragments(4, 6);
			Destroy (this.gameObject);
		}
	}	
}
