using UnityEngine;

/// <summary>
/// Art the UI shares, the art a game loads (the main detail texture of the terrain), and whether
/// the world is drawn in its map look (the map overview's).
/// </summary>
public class GlobalAssetManager : BaseMonoBehaviour
{
	const int MAIN_DETAIL_TEXTURE_SIZE = 1024;

	public static GlobalAssetManager Instance => ResourceSingleton<GlobalAssetManager>.Instance;

	public Texture2D defaultModThumbnail;
	/// <summary>
	/// How often the main texture has been deleted to be read back.
	/// </summary>
	public int debugCount;

	Texture2D mainDetailTexture;

	//---------------------------------------------------------------------------------------------------
	public void InitGame()
	{
		mainDetailTexture = new Texture2D(MAIN_DETAIL_TEXTURE_SIZE, MAIN_DETAIL_TEXTURE_SIZE);
	}

	//---------------------------------------------------------------------------------------------------
	public void UnInitGame()
	{
		if (mainDetailTexture != null)
		{
			Destroy(mainDetailTexture);
		}
		mainDetailTexture = null;
	}

	//---------------------------------------------------------------------------------------------------
	public void DebugDeleteMainTexture()
	{
		UnInitGame();
		++debugCount;
	}

	//---------------------------------------------------------------------------------------------------
	/// <summary>
	/// The main detail texture, loaded again when it has been deleted.
	/// </summary>
	public Texture2D GetDebugTexture()
	{
		if (mainDetailTexture == null)
		{
			InitGame();
		}
		return mainDetailTexture;
	}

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
