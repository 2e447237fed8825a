/*
 * Subclass that also publishes itself through its own static instance, set in Start.
 */
using UnityEngine;

public class TwisterScoreManager : BaseScoreManager
{
	public static new TwisterScoreManager instance = null;

	void Start()
	{
		base.Start();
		instance = this;
	}
}
