using UnityEngine;

/// <summary>
/// Art the UI shares.
/// </summary>
public class GlobalAssetManager : BaseMonoBehaviour
{
	public Texture2D defaultModThumbnail;
	public System.Collections.Generic.Dictionary<PlayerColourId, Color> playerColourPrimaryColDict = new System.Collections.Generic.Dictionary<PlayerColourId, Color>();
}
