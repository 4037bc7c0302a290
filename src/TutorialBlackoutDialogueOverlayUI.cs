/*
 * Base blackout overlay for one tutorial segment. Init moves the overlay to the front, shows the
 * focus item's icon, else the natural resource's icon, else no image. It then shows the segment's
 * dialogue and offers the next button only when the segment has no objectives. ClickNext advances
 * the tutorial manager.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class TutorialBlackoutDialogueOverlayUI : BaseMonoBehaviour 
{
	#region State

		[Header("Content")]
		public Image bodyImg;
		public TextMeshProUGUI bodyLbl;
		public Button nextBtn;

		public virtual void Init(TutorialSegment tutorialSegment)
		{
			base.transform.SetAsLastSibling();

			// When both an item and a natural resource are set, the item's icon wins.
			if(tutorialSegment.focusItemTypeId!=ItemID._NONE){
				this.bodyImg.sprite = IconManager.instance.GetSpriteIcon(tutorialSegment.focusItemTypeId);
				this.bodyImg.gameObject.SetActive(true);
			}
			else if(tutorialSegment.focusNaturalResourceTypeId!=NaturalResourceID._NONE){
				this.bodyImg.sprite = IconManager.instance.GetSpriteIcon(tutorialSegment.focusNaturalResourceTypeId);
				this.bodyImg.gameObject.SetActive(true);
			}
			else{
				this.bodyImg.gameObject.SetActive(false);
			}

			this.gameObject.SetActive(true);

			this.bodyLbl.text = Lexicon.GetTutorialDialogue(tutorialSegment.dialogueId).ToString().ParseGameText();
				// With any objectives the next button is hidden, so this overlay gives no way to
				// advance.
				this.nextBtn.gameObject.SetActive( tutorialSegment.objectives.Count==0 );
		}

		public void ClickNext()
		{
			Game.instance.tutorialManager2.Advance();
		}

		#endregion
}
