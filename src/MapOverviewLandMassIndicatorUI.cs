/*
 * Positions a land-mass marker over the map overview. Init stores the floor coordinate and the
 * holder rect; CustomUpdate asks the camera manager for the coordinate's normalized 0..1 position
 * in the map view and turns it into left and bottom insets inside the holder.
 */
using UnityEngine;
using UnityEngine.UI;

public class MapOverviewLandMassIndicatorUI : AssetPoolItem
{
	public RectTransform mainRect;
	public Image iconImg;
	public Image circleImg;

	private RectTransform holderTfm;
	private FloorIntVector2 coord;

	public void Init(FloorIntVector2 coord, RectTransform holderTfm)
	{
		this.holderTfm = holderTfm;
		this.coord = coord;
	}

	public void CustomUpdate()
	{
		var pos = CameraManager.instance.GetPosForWorldObj(coord);

		// The marker is hidden when outside 0..1 on either axis but is still repositioned. For
		// example, pos (0.25, 0.5) in a 400×200 holder gives a left inset of 100 and a bottom
		// inset of 100, with zero size.
		if (pos.x < 0f || pos.x > 1f || pos.y < 0f || pos.y > 1f)
		{
			gameObject.SetActive(false);
		}
		else
		{
			gameObject.SetActive(true);
		}

		mainRect.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Left, (pos.x * holderTfm.rect.width), 0f);
		mainRect.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Bottom, (pos.y * holderTfm.rect.height), 0f);
	}
}
