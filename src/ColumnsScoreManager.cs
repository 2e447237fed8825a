/*
 * Score manager subclass that only runs the base class's Start.
 */
using UnityEngine;

public class ColumnsScoreManager : BaseScoreManager
{
	void Start()
	{
		base.Start();
	}
}
