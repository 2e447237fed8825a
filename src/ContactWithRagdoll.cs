/*
 * Counts touches between this ragdoll part and anything not tagged Player, and on hard hits
 * flashes the sprite red and reports damage.
 */
using UnityEngine;
using System.Collections;

public class ContactWithRagdoll : MonoBehaviour 
{
	public float minAngleHingeJoint;
	public float maxAngleHingeJoint;
	
	private bool isAnimatedColor;
	private Color color1;
	private Color color2;
	private SpriteRenderer sr;
	
	private int countContacts;
	
	void Start () 
	{
		sr = GetComponent<SpriteRenderer>();
		color1 = sr.color;
		color2 = OthersManager.instance.colorRed;
	}

	void OnCollisionEnter2D(Collision2D coll)
	{	
		if (coll.gameObject.tag == "Player")
			return;
		
		// The touch is counted before the speed check, so soft touches still make IsContact true.
		countContacts++;
					
		if (coll.relativeVelocity.magnitude < 7)
			return;
		
		// Hits that land while a flash is running add no damage.
		if (isAnimatedColor)
			return;
		
		StartCoroutine(ViewDamage());
		
		BaseScoreManager.instance.IncDamage( coll.relativeVelocity.magnitude );
	}	
	
	void OnCollisionExit2D(Collision2D coll)
	{
		if (coll.gameObject.tag == "Player")
			return;
		
		countContacts--;
	}
	
	public IEnumerator ViewDamage()
	{
		isAnimatedColor = true;
		
		float ElapsedTime = 0.0f;
		float TotalTime = 0.4f;
		// Each half of the flash lasts 0.4 s. At 0.2 s the colour is halfway to red, and at 0.6 s
		// it is halfway back. Color.Lerp clamps t, so the last frame ends on color1.
		while (ElapsedTime < TotalTime*2)
		{
			ElapsedTime += Time.deltaTime;
	
			if (ElapsedTime < TotalTime)
			{
				sr.color = Color.Lerp(color1, color2, ElapsedTime / TotalTime);
			}
			else
			{
				sr.color = Color.Lerp(color2, color1, (ElapsedTime-TotalTime) / TotalTime);	
			}
	
			yield return null;
		}
		
		isAnimatedColor = false;
	}
	
	public bool IsContact()
	{
		return countContacts > 0;
	}
}
