/*
 * Fires a projectile that turns to face along its velocity in flight and pins itself to the first
 * body it hits. Shoot makes the rigidbody Dynamic and pushes it. Update turns it each frame until
 * OnCollisionEnter2D sets isHingeJoint and adds a hinge, after which Update only watches that
 * joint.
 */
using UnityEngine;

public class Arrow : BaseActivateElement
{
	public float forcePower = 40;
	public GameObject trailGameObject;
	
	private bool isHingeJoint;
	private Rigidbody2D rigBody2D;
	private Animator animator;
	
	public AudioClip soundConnect;
	
	void Awake()
	{
		rigBody2D = GetComponent<Rigidbody2D> ();
		animator = GetComponent<Animator> ();
	}
	
	void Start()
	{
		Debug.Log("this.transform.right = " + this.transform.right);
		Debug.Log("this.transform.up = " + this.transform.up);
	}
	
	/// <summary>
	/// With forcePower 40 and an unrotated transform, the force is (40, 0).
	/// </summary>
	public override void Activate()
	{
		Shoot(this.transform.right * forcePower);
	}
	
	void Update () 
	{
		if (isHingeJoint)
		{
			HingeJoint2D hingeJoint2D = GetComponent<HingeJoint2D>();
			if (hingeJoint2D)
			{
				if (!hingeJoint2D.connectedBody)
				{
					hingeJoint2D.enabled = false;
				}
			}
		}
		else
		{
			if (rigBody2D.velocity != Vector2.zero) 
			{
				Vector2 v = GetComponent<Rigidbody2D>().velocity;
				// A velocity of (3, 3) gives atan2 of 45 degrees, so the arrow's local right
				// points along its flight.
				float angle = Mathf.Atan2(v.y, v.x)*Mathf.Rad2Deg;
				
				transform.eulerAngles = new Vector3(0,0,angle);
			}		
		}
	}
	
	void OnCollisionEnter2D(Collision2D coll)
	{
		if (isHingeJoint)
			return;
		
		isHingeJoint = true;
		
		if (trailGameObject)
		{
			trailGameObject.SetActive(false);
		}
		
		if (animator)
		{
			animator.SetTrigger("end");
		}
		
		// Limits of -2 to 2 degrees keep the pinned arrow nearly rigid. When the hit collider has
		// no rigidbody, connectedBody stays null and Update then disables the joint.
		HingeJoint2D hingeJoint2D = gameObject.AddComponent<HingeJoint2D>();
		hingeJoint2D.connectedBody = coll.rigidbody;
		hingeJoint2D.useLimits = true;
		hingeJoint2D.anchor = Vector2.right;
		JointAngleLimits2D limits = new JointAngleLimits2D();
		limits.min = -2;
		limits.max = 2;
		hingeJoint2D.limits = limits;
		hingeJoint2D.autoConfigureConnectedAnchor = true;
				
		gameObject.layer = LayerMask.NameToLayer("IgnoreAllCollisions");
	}
	
	public void Shoot(Vector2 force)
	{
		if (animator)
		{
			animator.SetTrigger("fly");
		}
		
		rigBody2D.bodyType = RigidbodyType2D.Dynamic;
		rigBody2D.AddForce(force);
	}
}
