/*
 * A clickable notification entry: Init picks the icon sprite from the notification type, and a
 * left-button press calls GoToTarget.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class FixedNotificationItemUI : BaseMonoBehaviour, IPointerDownHandler
{
	public enum Type
	{
		LowTrees,
		LowStone,
		StuckTrain,
		IdleWorkshop,
		IdleBoat,
		CollapsingWatchtower
	}

	public TextMeshProUGUI titleLbl;
	public TextMeshProUGUI bodyLbl;
	public Image backgroundImg;
	public Image iconImg;

	public void Init(Type type)
	{
		// Only LowTrees and LowStone set a sprite, so any other type leaves the icon showing
		// whatever sprite it already had.
		switch(type)
		{
			case(Type.LowTrees): iconImg.sprite = IconManager.instance.GetSpriteIcon(ItemID.SAPLING); break;
			case(Type.LowStone): iconImg.sprite = IconManager.instance.GetSpriteIcon(NaturalResourceID.STONE); break;
		}
	}

	private void GoToTarget()
	{

	}

	public void OnPointerDown(PointerEventData eventData)
	{
		if(eventData.button == PointerEventData.InputButton.Left)
		{
			GoToTarget();
		}
	}
}
