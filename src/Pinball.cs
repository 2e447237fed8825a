/*
 * Gives a bumper a squash-and-stretch bounce when the player hits it. ScaleAll runs three
 * ScaleOverTime steps back to back, and isAnimated blocks a new bounce until they finish.
 */
using UnityEngine;
using System.Collections;

public class Pinball : MonoBehaviour 
{
	private float normalScale;
	
	private bool isAnimated;
	public float minScale = 0.9f;	
	public float maxScale = 1.1f;
	
	void Start () 
	{
		normalScale = transform.localScale.x;
		// This turns the public factors into absolute scales: a localScale.x of 2 gives 1.8 and
		// 2.2.
		minScale = normalScale * minScale;
		maxScale = normalScale * maxScale;
	}
	
	void OnCollisionEnter2D(Collision2D coll)
	{
		if (isAnimated)
			return;
		
		if (coll.gameObject.tag == "Player")
		{
			Debug.Log("Pinball animated");
			StartCoroutine (ScaleAll(0.05f, minScale, 0.05f, maxScale, 0.1f, normalScale));
		}
	}
	
	IEnumerator ScaleAll(float time1, float scale1, float time2, float scale2, float time3, float scale3)
	{
		isAnimated = true;
		
		yield return StartCoroutine(ScaleOverTime (time1, scale1));
		yield return StartCoroutine(ScaleOverTime (time2, scale2));
		yield return StartCoroutine(ScaleOverTime (time3, scale3));
		
		isAnimated = false;
	}
	
	IEnumerator ScaleOverTime(float time, float scale)
	{     	  
	    Vector3 originalScale = transform.localScale;	  
      	// The target is uniform, so x, y and z all head toward the same value.
      	Vector3 destinationScale = Vector3.one * scale;
	
		float currentTime = 0.0f;
	
	    do
	    {
	        transform.localScale = Vector3.Lerp(originalScale, destinationScale, currentTime / time);
	        currentTime += Time.deltaTime;
	        yield return null;
	    } while (currentTime <= time);
	}	 
}
