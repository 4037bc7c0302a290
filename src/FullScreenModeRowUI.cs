/*
 * A row for one full-screen mode. Init stores the mode and shows its name, Click reports the mode
 * to listeners, and Deactivate removes them before pooling.
 */
using System;
using I2.Loc;
using TMPro;
using UnityEngine;

public class FullScreenModeRowUI : AssetPoolItem
{
	public TMP_Text mainLbl;
	public event Action<FullScreenMode> onClick;

	public FullScreenMode fullScreenMode { get; private set; }

	public void Init(FullScreenMode fullScreenMode)
	{
		this.fullScreenMode = fullScreenMode;
		Refresh();
	}

	public void Refresh()
	{
		mainLbl.text = fullScreenMode.GetName();
	}

	public override void Deactivate()
	{
		onClick = null;
		base.Deactivate();
	}

	public void Click()
	{
		onClick?.Invoke(fullScreenMode);
	}
}
