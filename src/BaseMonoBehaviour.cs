using UnityEngine;

/// <summary>
/// Base of the game's behaviours.
/// </summary>
public class BaseMonoBehaviour : MonoBehaviour
{
}
