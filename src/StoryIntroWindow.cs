/*
 * Shows a two-page story intro, with index selecting the page. RefreshIntro fills the title (with
 * a page counter) and the body from Lexicon, then swaps which of the next and begin button groups
 * is active. Opening starts the story music and draws the first page. Both buttons go through
 * DoNext, which moves to page two or closes the window. Closing fades the music out over two
 * seconds.
 */
using MiroRix.UI;
using DarkTonic.MasterAudio;
using TMPro;
using UnityEngine;



public class StoryIntroWindow : ProjectRomeWindow
{

	public TextMeshProUGUI titleLbl;
	public TextMeshProUGUI mainLbl;
	public GameObject nextGrp;
	public GameObject beginGrp;

	[Header("audio")]
	[SoundGroup]
	public string storySoFarMusic;

	/// <summary>
	/// Current page: 0 is the first and 1 the second. RefreshIntro leaves the labels unchanged for
	/// any other value.
	/// </summary>
	int index = 0;

	//---------------------------------------------------------------------------------------------------
	private void RefreshIntro()
	{
		if (index == 0)
		{
			titleLbl.text = Lexicon.GetLocalizedText("IntroTitle") + " (1/2)";
			Debug.LogFormat("Lexicon.GetLocalizedText(\"IntroDescription1\"): {0}", Lexicon.GetLocalizedText("IntroDescription1"));
			mainLbl.text = Lexicon.GetLocalizedText("IntroDescription1");
			nextGrp.SetActive(true);
			beginGrp.SetActive(false);
		}
		else if (index == 1)
		{
			titleLbl.text = Lexicon.GetLocalizedText("IntroTitle") + " (2/2)";
			mainLbl.text = Lexicon.GetLocalizedText("IntroDescription2");
			nextGrp.SetActive(false);
			beginGrp.SetActive(true);
		}
	}

	//---------------------------------------------------------------------------------------------------
	protected override System.Collections.IEnumerator ProcessOpen(WindowParams parameters)
	{
		// start intro story so far audio
		MasterAudio.PlaySoundAndForget(storySoFarMusic);
		// Draws the page for the current index before the base open sequence starts.
		RefreshIntro();
		return base.ProcessOpen(parameters);
	}

	//---------------------------------------------------------------------------------------------------
	protected override System.Collections.IEnumerator ProcessClose()
	{
		MasterAudio.FadeOutAllOfSound(storySoFarMusic, 2f);
		return base.ProcessClose();
	}

	//---------------------------------------------------------------------------------------------------
	private void DoNext()
	{
		// From page 0 this steps to page 1 and redraws, and from page 1 it closes. That lets
		// ClickNext and ClickBegin share one action even though only one of their groups is
		// visible at a time.
		if (index == 1)
		{
			CloseSelf();
		}
		else
		{
			index++;
			RefreshIntro();
		}
	}

	//---------------------------------------------------------------------------------------------------
	public void ClickBegin()
	{
		DoNext();
	}

	//---------------------------------------------------------------------------------------------------
	public void ClickNext()
	{
		DoNext();
	}

}
