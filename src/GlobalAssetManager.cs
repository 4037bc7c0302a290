using UnityEngine;

/// <summary>
/// Art the UI shares, and whether the world is drawn in its map look (the map overview's).
/// </summary>
public class GlobalAssetManager : BaseMonoBehaviour
{
	public static GlobalAssetManager Instance => ResourceSingleton<GlobalAssetManager>.Instance;

	public Texture2D defaultModThumbnail;

	public bool isMapMode { get; private set; }
	public bool isContourMode { get; private set; }

	public void ChangeContourMode(bool isContourMode)
	{
		this.isContourMode = isContourMode;
	}

	//---------------------------------------------------------------------------------------------------
	public void ChangeMapMode(bool isMapMode)
	{
		this.isMapMode = isMapMode;
	}
	public System.Collections.Generic.Dictionary<PlayerColourId, Color> playerColourPrimaryColDict = new System.Collections.Generic.Dictionary<PlayerColourId, Color>();
}
