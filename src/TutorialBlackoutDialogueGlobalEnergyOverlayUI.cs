/*
 * Overlay for the global-energy tutorial steps. After the base setup it hides all its icon groups
 * and the body label, then brings the top-centre group to the front. It then turns back on only
 * the pieces that the current dialogue id needs.
 */
using UnityEngine;
using TMPro;

public class TutorialBlackoutDialogueGlobalEnergyOverlayUI : TutorialBlackoutDialogueOverlayUI
{
	#region State

		public GameObject iconGrp;
		public TextMeshProUGUI iconLbl;

		public GameObject icon2aGrp;
		public GameObject icon2bGrp;

		public override void Init(TutorialSegment tutorialSegment)
		{
			base.Init(tutorialSegment);

			this.gameObject.SetActive(true);

			// Hiding everything first means icons from a previous step don't linger. For an id not
			// in the switch, even the body text set by base.Init stays hidden.
			this.iconGrp.SetActive(false);
			this.icon2aGrp.SetActive(false);
			this.icon2bGrp.SetActive(false);
			this.bodyLbl.gameObject.SetActive(false);

			// This runs after base.Init's SetAsLastSibling, so if both share a parent the
			// top-centre group draws above the overlay.
			GameUI.instance.topCentreGrp.transform.SetAsLastSibling();

			switch(tutorialSegment.dialogueId){
				case TutorialDialogueID.T1_ExplainGlobalEnergy2:
					this.bodyLbl.gameObject.SetActive(true);
					this.bodyLbl.text = Lexicon.GetTutorialDialogue(tutorialSegment.dialogueId).ToString().ParseGameText();
					break;
				// The three icon steps write to iconLbl instead of bodyLbl, and 2a and 2b each add
				// their own extra icon group.
				case TutorialDialogueID.T1_ExplainGlobalEnergy2aa:
					this.iconGrp.SetActive(true);
					this.iconLbl.text = Lexicon.GetTutorialDialogue(tutorialSegment.dialogueId).ToString().ParseGameText();
					break;
				case TutorialDialogueID.T1_ExplainGlobalEnergy2a:
					this.iconGrp.SetActive(true);
					this.icon2aGrp.SetActive(true);
					this.iconLbl.text = Lexicon.GetTutorialDialogue(tutorialSegment.dialogueId).ToString().ParseGameText();
					break;
				case TutorialDialogueID.T1_ExplainGlobalEnergy2b:
					this.iconGrp.SetActive(true);
					this.icon2bGrp.SetActive(true);
					this.iconLbl.text = Lexicon.GetTutorialDialogue(tutorialSegment.dialogueId).ToString().ParseGameText();
					break;
			}
		}

		#endregion
}
