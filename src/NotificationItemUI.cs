/*
 * Shows one notification as a pooled item. Init stores the notification, subscribes to its change
 * event and fills the icon, title and parsed body. Activate plays the sound mapped to the
 * notification's type, if there is one. A left press goes to the notification's target, while a
 * right press or the close button removes it from its player's list. Deactivate unsubscribes and
 * drops the reference.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class NotificationItemUI : AssetPoolItem, IPointerDownHandler
{
	public Button dismissBtn;
	public TextMeshProUGUI titleLbl;
	public TextMeshProUGUI bodyLbl;
	public Image backgroundImg;
	public Image iconImg;

	protected Notification2 notification;

	public void Init(Notification2 notification)
	{
		this.notification = notification;

		notification.onChanged += Notification_onChanged;

		Refresh();
	}

	public override void Activate()
	{
		// This reads notification.type, so Init must run before Activate.
		if(AudioManager.instance.notificationSFXDict.ContainsKey(notification.type))
		{
			DarkTonic.MasterAudio.MasterAudio.PlaySoundAndForget(AudioManager.instance.notificationSFXDict[notification.type]);
		}
		base.Activate();
	}

	public override void Deactivate()
	{
		// Unsubscribing before clearing the field stops a reused pooled item from refreshing for a
		// notification it no longer shows.
		notification.onChanged -= Notification_onChanged;
		notification = null;

		base.Deactivate();
	}

	void Notification_onChanged()
	{
		Refresh();
	}

	void DoDismiss()
	{
		Game.instance.playerManager.GetPlayerByGameId(notification.playerId).RemoveNotification(notification);
	}

	protected virtual void Refresh()
	{
		iconImg.sprite = notification.GetIcon();
		titleLbl.text = notification.GetTitle();
		bodyLbl.text = notification.GetMessage().ParseGameText();
	}

	public void OnPointerDown(PointerEventData eventData)
	{
		if(eventData.button == PointerEventData.InputButton.Left)
		{
			notification.GoToTarget();
		}
		else if(eventData.button == PointerEventData.InputButton.Right)
		{
			DoDismiss();
		}
	}

	public void ClickClose()
	{
		DoDismiss();
	}
}
