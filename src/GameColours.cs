using UnityEngine;

/// <summary>
/// Colours the UI shares.
/// </summary>
public class GameColours : BaseMonoBehaviour
{
	/// <summary>
	/// A rate raised by a monument.
	/// </summary>
	public Color MONUMENT_BOOST = new Color(1f, 0.8f, 0.2f);
}
