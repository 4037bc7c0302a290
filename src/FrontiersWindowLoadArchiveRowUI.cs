/*
 * Offers a button that starts loading archived frontiers. On click it swaps the button group for a
 * loading indicator, and Init restores the button.
 */
using MiroRix.UI;
using TMPro;
using UnityEngine;
using UnityEngine.UI;


public class FrontiersWindowLoadArchiveRowUI : AssetPoolItem
{
	public GameObject loadGrp;
	public GameObject loadingGrp;

	public void Init()
	{
		loadGrp.SetActive(true);
		loadingGrp.SetActive(false);
	}

	private void DoLoad()
	{
		CoreManager.instance.LoadArchivedFrontiers();
		loadGrp.SetActive(false);
		loadingGrp.SetActive(true);
	}


	public void ClickLoad()
	{
		DoLoad();
	}
}
