/*
 * Shatters a glass block when a collision's relative speed exceeds 9. It scores a point, pushes
 * fragments away from the other object's position and destroys the block.
 */
using UnityEngine;

public class GlassBlock : MonoBehaviour 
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
		// Only the first qualifying hit breaks the block.
		if (isBreak)
			return;
					
		if (coll.relativeVelocity.magnitude > 9)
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
