/*
 * Blackout tutorial overlay with two ways to show a dialogue. Init2 shows it with the inherited
 * next button. CustomInit shows it with an OK button that only closes the overlay, hides the
 * image, and for three upgrade or unlock dialogues records on the local player that the overlay
 * has been seen.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class TutorialBlackoutDialogueConstructionOverlayUI : TutorialBlackoutDialogueOverlayUI
{
	
	#region State

	public Button okBtn;

	public void Init2(TutorialDialogueID tutorialDialogueId)
	{
		// Exactly one of the two buttons is shown: next here, OK in CustomInit.
		okBtn.gameObject.SetActive(false);
		nextBtn.gameObject.SetActive(true);

		bodyLbl.text = Lexicon.GetTutorialDialogue(tutorialDialogueId).ToString().ParseGameText();

		gameObject.SetActive(true);
	}

	//for special overlay activations (watchtower, etc.)
	public void CustomInit(TutorialDialogueID tutorialDialogueId)
	{
		if(bodyImg!=null){
			bodyImg.gameObject.SetActive(false);
		}

		bodyLbl.text = Lexicon.GetTutorialDialogue(tutorialDialogueId).ToString().ParseGameText();

		okBtn.gameObject.SetActive(true);
		nextBtn.gameObject.SetActive(false);

		gameObject.SetActive(true);

		// The seen flag is recorded each time one of these three overlays is shown; other dialogue
		// ids record nothing.
		switch(tutorialDialogueId){
		case TutorialDialogueID._Overlay_WatchtowerUpgrade:
			Player.me.RegisterWatchtowerUpgradeSeen();
			break;
		case TutorialDialogueID._Overlay_SurfaceMineUpgrade:
			Player.me.RegisterSurfaceMineUpgradeSeen();
			break;
		case TutorialDialogueID._Overlay_ShaftMineUnlock:
			Player.me.RegisterShaftMineUnlockSeen();
			break;
		}
	}

	public void Close()
	{
		gameObject.SetActive(false);
	}

	public void ClickOk()
	{
		Close();
	}

	#endregion
}
