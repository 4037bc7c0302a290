using UnityEngine;

/// <summary>
/// Art the UI shares.
/// </summary>
public class GlobalAssetManager : BaseMonoBehaviour
{
	public Texture2D defaultModThumbnail;
}
