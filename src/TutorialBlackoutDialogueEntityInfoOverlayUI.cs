using UnityEngine;

public class TutorialBlackoutDialogueEntityInfoOverlayUI : TutorialBlackoutDialogueOverlayUI 
{
	#region State

		public override void Init (TutorialSegment tutorialSegment)
		{
			base.Init (tutorialSegment);

			//shift the entity info panel to sit on top of the overlay
			GameUI.instance.entityInfoPanel2UI.transform.SetAsLastSibling();
		}

		#endregion

		#region Events

		/// <summary>
		/// While the overlay is visible the entity info panel cannot be closed; disabling the
		/// overlay makes it closeable again.
		/// </summary>
		private void OnEnable()
		{
			GameUI.instance.entityInfoPanel2UI.SetCloseable(false);
		}

		private void OnDisable()
		{
			GameUI.instance.entityInfoPanel2UI.SetCloseable(true);
		}

		#endregion
}
