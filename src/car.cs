using UnityEngine;

/// <summary>
/// Marks a vehicle as the player's car, which the cameras look for and follow.
/// </summary>
public class car : MonoBehaviour
{
}
