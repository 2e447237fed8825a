using UnityEngine;

/// <summary>
/// A level element that a scene sets off, such as an arrow that shoots.
/// </summary>
public abstract class BaseActivateElement : MonoBehaviour
{
	public abstract void Activate();
}
