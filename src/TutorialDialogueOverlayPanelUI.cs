/*
 * Pages through a list of tutorial texts one at a time. Init stores the list and shows the first
 * text, and ClickNext moves forward. On the last text the next button gives way to a hide button,
 * which closes the panel and advances the tutorial manager if one exists.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class TutorialDialogueOverlayPanelUI : CorePanelUI 
{
	#region State

		[Header("Content")]
		public Image bodyImg;
		public TextMeshProUGUI bodyLbl;
		public Button nextBtn;
		public Button hideBtn;

		[Header("Audio")]
		[DarkTonic.MasterAudio.SoundGroup]
		public string newSegmentSFX;

		private List<string> tutorialTexts = new List<string>();
		private int curIndex;

		public void Init(List<string> tutorialTexts)
		{
			// The list is kept by reference, and it needs at least one text, since Refresh reads
			// index 0 straight away.
			this.tutorialTexts = tutorialTexts;

			this.curIndex = 0;
			this.Refresh();

			gameObject.SetActive(true);
		}

		private void Refresh()
		{
			this.bodyLbl.text = this.tutorialTexts[this.curIndex].ToString().ParseGameText();
			// With three texts, index 2 is final, so it shows the hide button instead of next.
			bool isFinal = this.curIndex == this.tutorialTexts.Count-1;
			this.nextBtn.gameObject.SetActive(!isFinal);
			this.hideBtn.gameObject.SetActive(isFinal);
		}

		private void DoNext()
		{
			this.curIndex++;
			// This keeps the index from reading past the end if next is clicked once too often.
			if( this.curIndex >= this.tutorialTexts.Count ) {
				return;
			}

			this.Refresh();
		}

		private void DoComplete()
		{
			Close();
			// The tutorial goes on once its texts are hidden.
			if (Game.instance.tutorialManager2 != null) {
				Game.instance.tutorialManager2.Advance();
			}
		}

		public void ClickNext()
		{
			DoNext();
		}

		public void ClickHide()
		{
			DoComplete();
		}

		#endregion
}
