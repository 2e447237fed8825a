using UnityEngine;

/// <summary>
/// Marks where a level puts the chosen car.
/// </summary>
public class CarRespawn : MonoBehaviour
{
}
