/*
 * Pooled row showing one game objective's dialogue text and a completion tick. Init must run
 * before Activate, because Activate subscribes to the stored objective's complete and uncomplete
 * events. Deactivate unsubscribes and drops the objective before the row goes back to the pool.
 */
using UnityEngine;
using TMPro;

public class TutorialDialoguePanelGameObjectiveRowUI : AssetPoolItem
{
			[DarkTonic.MasterAudio.SoundGroup]
			public string tickCompleteSFX;
			
			public GameObject tickGrp;
			public TextMeshProUGUI titleLbl;

			private GameObjective gameObjective;
			
			public void Init(GameObjective gameObjective)
			{
				this.gameObjective = gameObjective;
				
				this.titleLbl.text = Lexicon.GetTutorialDialogue(gameObjective.dialogueId).ToString().ParseGameText();
					
				// The tick starts from the objective's current state, because the events only
				// report later changes.
				this.tickGrp.SetActive(gameObjective.isComplete);
			}

			public override void Activate()
			{
				base.Activate();

				gameObjective.onComplete += GameObjective_onComplete;
				gameObjective.onUncomplete += GameObjective_onUncomplete;
			}
			
			public override void Deactivate()
			{
				// Unsubscribing before clearing the reference stops a pooled row from still
				// reacting to an objective it no longer shows.
				gameObjective.onComplete -= GameObjective_onComplete;
				gameObjective.onUncomplete -= GameObjective_onUncomplete;
				this.gameObjective = null;

				base.Deactivate();
			}

			private void GameObjective_onComplete ()
			{
				DarkTonic.MasterAudio.MasterAudio.PlaySoundAndForget( this.tickCompleteSFX );

				this.tickGrp.SetActive(true);
			}

			private void GameObjective_onUncomplete()
			{
				this.tickGrp.SetActive(false);
			}
}
