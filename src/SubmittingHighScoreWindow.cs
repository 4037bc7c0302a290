/*
 * Uploads the queued high score while telling the player it is being sent. Opening sets the label
 * to the submitting text. Once the open completes, a coroutine builds the submit file through
 * HighScoreManager and sends it with ResponseFunc as the callback. On success the label changes,
 * the queued file is cleared and a game-complete window is opened. An exception while sending or a
 * refused response shows an alert overlay, and closing that alert closes this window.
 */
using System.Collections;
using MiroRix.Network;
using MiroRix.UI;
using I2.Loc;
using UnityEngine;
using TMPro;
using System;

//*****************************************************************************************************
public class SubmittingHighScoreWindowParams : WindowParams
{
}

//*****************************************************************************************************
public class SubmittingHighScoreWindow : ProjectRomeWindow
{
	/// <summary>
	/// Shows "submitting" while the upload runs, then "submitted" once the server accepts it.
	/// </summary>
	public TextMeshProUGUI messageLbl;

	private SubmittingHighScoreWindowParams param;

	//---------------------------------------------------------------------------------------------------
	protected override void Enable()
	{
		base.Enable();
	}

	//---------------------------------------------------------------------------------------------------
	private IEnumerator SubmitScoreCo()
	{
		// Yields for 0.05 s, so building the file starts on a later frame than OnOpenComplete.
		yield return new WaitForSeconds(0.05f);
		try
		{
			string zipPath = ResourceSingleton<HighScoreManager>.Instance.CreateSubmitFile();
			Debug.LogFormat("zipPath: {0}", zipPath);
			// The result is handled in ResponseFunc, passed as the callback. This catch only sees
			// exceptions thrown here while creating the file or building and sending the request.
			ResourceSingleton<HighScoreManager>.Instance.SubmitQueuedHighScore(zipPath, ResponseFunc).Send();
		}
		catch (Exception e)
		{
			// The alert's close callback closes this window, so the player is not left on the
			// submitting message.
			WindowManager.instance.OpenWindowOverlay<AlertWindow>(new AlertWindowParams()
			{
				message = "Couldn't submit high score - " + e.Message,
				closeFunc = delegate ()
				{
					CloseSelf();
				}
			});
			Debug.LogException(e);
		}
	}

	//---------------------------------------------------------------------------------------------------
	private void ResponseFunc(ServerResponse serverResponse)
	{
		Debug.LogFormat("serverResponse.isSuccess: {0}", serverResponse.isSuccess);
		Debug.LogFormat("serverResponse.message: {0}", serverResponse.message);
		// A refused submission keeps the queued file and is shown as the catch above shows it.
		if (!serverResponse.isSuccess)
		{
			WindowManager.instance.OpenWindowOverlay<AlertWindow>(new AlertWindowParams() { message = "Couldn't submit high score - " + serverResponse.message, closeFunc = CloseSelf });
			return;
		}
		messageLbl.text = LocalizationManager.GetTranslation("ScoreSubmitted");
		// The queued submit file is cleared once the server accepts it, so the same score is not
		// sent again.
		ResourceSingleton<HighScoreManager>.Instance.ClearSubmitFile();

		// Online, the host tells the clients the score is in and then opens its own completion
		// window. The co-op scenario type uses the same window as single player, and every other
		// type uses the multiplayer one.
		if (Game.instance.networkMode != Game.NetworkMode.Offline)
		{
			GameNetworkManager.instance.SendHostScoreSubmitted();
			// telling clients to show respective complete windows
			if (Game.instance.scenarioData.scenarioId.GetScenarioGameType() == ScenarioGame.Type.Core_Multiplayer_Coop1)
			{
				WindowManager.instance.OpenWindow<GameCompleteWindow>();
			}
			else
			{
				WindowManager.instance.OpenWindow<GameCompleteMultiplayerWindow>();
			}
		}
		else
		{
			// single player
			WindowManager.instance.OpenWindow<GameCompleteWindow>();
		}
	}

	//---------------------------------------------------------------------------------------------------
	protected override IEnumerator ProcessOpen(WindowParams parameters)
	{
		param = parameters as SubmittingHighScoreWindowParams;
		messageLbl.text = LocalizationManager.GetTranslation("SubmittingScore");

		return base.ProcessOpen(parameters);
	}

	//---------------------------------------------------------------------------------------------------
	protected override void OnOpenComplete()
	{
		base.OnOpenComplete();

		// Submission starts only after the open sequence finishes, so ProcessOpen has already set
		// the submitting text.
		StartCoroutine(SubmitScoreCo());
	}

	//---------------------------------------------------------------------------------------------------
	protected override IEnumerator ProcessClose()
	{
		// Sets a one-second close animation length before the base close sequence runs and is
		// waited on.
		animationLength = 1f;
		yield return StartCoroutine(base.ProcessClose());
	}
}
