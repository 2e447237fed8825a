/*
 * Breaks a glass pane into fragments the first time the player touches it, by trigger or
 * collision, and scores one point.
 */
using UnityEngine;

public class Glass : MonoBehaviour 
{
	public BoxCollider2D glassShadow;
	
	private bool isBreak;
	private Explodable explodable;
	private ExplosionForce explosionForce;
	
	void Start () {
		explodable = GetComponent<Explodable>();
		explosionForce = GetComponent<ExplosionForce>();
		explodable.fragmentInEditor();
	}
	
	void OnTriggerEnter2D(Collider2D other)
	{	
		if (isBreak)
			return;
		
		if (other.gameObject.tag == "Player")
		{
			if (BaseScoreManager.instance)
			{
				BaseScoreManager.instance.IncPoints(1);
			}
			
			Debug.Log("Glass OnTriggerEnter2D");
			// Blocks a second contact from exploding the pane again before Destroy takes effect at
			// the end of the frame.
			isBreak = true;		
			explodable.explode();
			explosionForce.doExplosion(other.transform.position);
			explodable.RandomDestroyFragments(2, 2); //delete fragments after 2 sec
			Destroy (this.gameObject);
		}
	}	
	
	void OnCollisionEnter2D(Collision2D coll)
	{
		// Passes the other object's collider, so collisions go through the same player check.
		OnTriggerEnter2D(coll.collider);
	}
	
	void DestroyFragments()
	{
		explodable.deleteFragments();
	}	
}
