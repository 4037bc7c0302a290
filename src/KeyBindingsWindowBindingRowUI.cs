/*
 * One editable key-binding row. ClickEdit enters editing and notifies the parent window. While
 * editing, Update takes the first valid key pressed and passes it to the parent's UpdateHotKey, or
 * cancels on Escape. The parent sends the binding map back through RefreshHotKey, which marks
 * duplicates and shows reset only for customised keys.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;

public class KeyBindingsWindowBindingRowUI : AssetPoolItem
{
	public HotKeyID hotKeyId { get; private set; }
	public Button resetBtn;
	public GameObject editGrp;
	public GameObject editingGrp;
	public TextMeshProUGUI titleLbl;
	public TextMeshProUGUI descriptionLbl;
	public TextMeshProUGUI hotkeyLbl;
	public GameObject mainBackgroundGrp;
	[FormerlySerializedAs("mainDuplicateGrp")] public GameObject duplicateBackgroundGrp;

	private bool isEditing;
	
	private KeyBindingsWindow parentWindow;

	public void Init(KeyBindingsWindow parentWindow, HotKeyID hotKeyId)
	{
		this.parentWindow = parentWindow;
		this.hotKeyId = hotKeyId;

		titleLbl.text = Lexicon.GetName(hotKeyId);

		editGrp.SetActive(true);
		editingGrp.SetActive(false);
	}

	public override void Deactivate()
	{
		EndEdit();

		parentWindow = null;
		base.Deactivate();
	}

	public void RefreshHotKey(Dictionary<HotKeyID, KeyCode> tempHotKeyDict, bool isDup)
	{
		// hotKeyId must be a key in the map, or the dictionary indexer throws
		// KeyNotFoundException.
		hotkeyLbl.text = tempHotKeyDict[hotKeyId].ToString();
		resetBtn.gameObject.SetActive(HotKeys.IsCustomised(hotKeyId, tempHotKeyDict[hotKeyId]));
		mainBackgroundGrp.SetActive(!isDup);
		duplicateBackgroundGrp.SetActive(isDup);
	}

	private void DoEdit()
	{
		isEditing = true;
		editGrp.SetActive(false);
		editingGrp.SetActive(true);
	}

	
	public void ForceEndEdit()
	{
		EndEdit();
	}

	/// <summary>
	/// Returns early when not editing, so Deactivate and ForceEndEdit can call it at any time.
	/// </summary>
	private void EndEdit()
	{
		if (!isEditing)
		{
			return;
		}

		isEditing = false;
		editGrp.SetActive(true);
		editingGrp.SetActive(false);
	}


	private void TryRegisterNewKey(KeyCode keyCode)
	{
		// An invalid key keeps the row in edit mode, so the user can press another one.
		if (!HotKeys.IsValidKeyCode(keyCode))
		{
			return;
		}

		parentWindow.UpdateHotKey(this, keyCode);
		
		EndEdit();
	}

	private void DoReset()
	{
		parentWindow.UpdateHotKey(this, HotKeys.defaultHotkeys[hotKeyId]);
	}

	private void Update()
	{
		// The anyKeyDown check avoids scanning every KeyCode each frame. Escape is tested first,
		// so it cancels instead of being bound.
		if (isEditing && Input.anyKeyDown)
		{
			if (Input.GetKeyDown(KeyCode.Escape))
			{
				EndEdit();
				return;
			}
				
			foreach (KeyCode kcode in EnumUtil.GetValues<KeyCode>())
			{
				if (Input.GetKeyDown(kcode))
				{
					TryRegisterNewKey(kcode);
					break;
				}
			}
		}
	}


	public void ClickEdit()
	{
		DoEdit();

		parentWindow.OnDoEdit(this);
	}


	public void ClickReset()
	{
		DoReset();
	}
}
