/*
 * A pooled row that holds a single help image.
 */
using MiroRix;
using UnityEngine.UI;

public class HelpWindowContentsImageRowUI : AssetPoolItem
{
    public RawImage contentImg;
}
