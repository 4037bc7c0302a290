/*
 * Builds a controls cheat sheet one section at a time as the tutorial advances. OnTutorialAdvanced
 * listens for the tutorialSegmentAdvanced event. When the segment just finished is one of the
 * three control dialogues, it appends that section's hotkey lines to a shared StringBuilder and
 * shows everything gathered so far. ShowFull appends all three sections at once. InitGame
 * subscribes and starts a fresh builder, and UnInitGame unsubscribes.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System.Text;

public class Tutorial1PanelUI : CorePanelUI
{

	#region State

		[Header("Header")]
		public Text titleLbl;

		[Header("Content")]
		public TextMeshProUGUI bodyLbl;

		#endregion

	#region Lifecycle

		public override void InitGame()
		{
			base.InitGame();

			GameEventAggregator.Listen<TutorialSegment,TutorialSegment>(this, "tutorialSegmentAdvanced", OnTutorialAdvanced);

			// A new builder on each InitGame drops text gathered in an earlier game, so sections
			// from one game don't carry into the next.
			strBld = new StringBuilder();
		}

		public override void UnInitGame()
		{
			base.UnInitGame();

			GameEventAggregator.StopListening(this, "tutorialSegmentAdvanced");
		}

		#endregion

	#region UI

		private StringBuilder strBld = new StringBuilder();

		private void OnTutorialAdvanced(TutorialSegment prevSegment, TutorialSegment newSegment)
		{
			// With no previous segment nothing is appended and the label is left as it is.
			if(prevSegment==null){
				return;
			}

			// The section is chosen by the segment just left, not the new one, so each block of
			// controls appears once its dialogue has been passed. For any other id nothing is
			// appended, but the label is still rewritten with the current text.
			switch(prevSegment.dialogueId){
				case TutorialDialogueID.T1_KeyboardControls:
					strBld.Append ("<hotkey>[W]</hotkey><hotkey>[A]</hotkey><hotkey>[S]</hotkey><hotkey>[D]</hotkey> to move camera.");
					strBld.AppendLine();
					strBld.Append ("<hotkey>[Q]</hotkey><hotkey>[E]</hotkey> to rotate camera.");
					strBld.AppendLine();
					strBld.Append ("<hotkey>[H]</hotkey> to return to Colony Ship.");
					strBld.AppendLine();
				break;
				case TutorialDialogueID.T1_MouseControls:
					// The leading blank line separates this block from the keyboard block above
					// it.
					strBld.AppendLine();
					strBld.Append("<hotkey>Right-click</hotkey> and drag to move camera.");
					strBld.AppendLine();
					strBld.Append("<hotkey>Mouse wheel</hotkey> to zoom camera.");
					strBld.AppendLine();
					strBld.Append("<hotkey>Middle mouse button</hotkey> to tilt the camera.");
					strBld.AppendLine();
				break;
				case TutorialDialogueID.T1_SpeedControls:
					strBld.AppendLine();
					strBld.Append("<hotkey>[Z]</hotkey>/<hotkey>[X]</hotkey> to slow down/speed up.");
					strBld.AppendLine();
					strBld.Append("<hotkey>[Space]</hotkey> to pause/unpause.");
				break;
			}

			bodyLbl.text = strBld.ToString().ParseGameText();
		}

		public void ShowFull()
		{
			// All three blocks are appended to what the builder already holds rather than
			// replacing it.
			strBld.Append ("<hotkey>[W]</hotkey><hotkey>[A]</hotkey><hotkey>[S]</hotkey><hotkey>[D]</hotkey> to move camera.");
			strBld.AppendLine();
			strBld.Append ("<hotkey>[Q]</hotkey><hotkey>[E]</hotkey> to rotate camera.");
			strBld.AppendLine();
			strBld.Append ("<hotkey>[H]</hotkey> to return to Colony Ship.");
			strBld.AppendLine();

			strBld.AppendLine();
			strBld.Append("<hotkey>Right-click</hotkey> and drag to move camera.");
			strBld.AppendLine();
			strBld.Append("<hotkey>Mouse wheel</hotkey> to zoom camera.");
			strBld.AppendLine();
			strBld.Append("<hotkey>Middle mouse button</hotkey> to tilt the camera.");
			strBld.AppendLine();

			strBld.AppendLine();
			strBld.Append("<hotkey>[Z]</hotkey>/<hotkey>[X]</hotkey> to slow down/speed up.");
			strBld.AppendLine();
			strBld.Append("<hotkey>[Space]</hotkey> to pause/unpause.");

			bodyLbl.text = strBld.ToString().ParseGameText();
		}

		public void ClickAddPlayer()
		{
			Game.instance.RecordUserCommand(new AddPlayerUserCommand(), Player.me);
		}

		#endregion
}
