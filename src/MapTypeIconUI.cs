/*
 * Shows the one icon that matches a scenario game type and hides the others; the chosen type is
 * kept in scenarioGameType.
 */
using UnityEngine;
using UnityEngine.UI;

public class MapTypeIconUI : BaseMonoBehaviour {
	public ScenarioGame.Type scenarioGameType {
		get;
		private set;
	}

	public Image coreImg;
	public Image coreDLCImg;
	public Image workshopImg;
	public Image localImg;
	public Image frontierImg;
	public Image challengeImg;
	public Image sandboxImg;
	public Image randomImg;

	public void Init (ScenarioGame.Type scenarioGameType) {
		this.scenarioGameType = scenarioGameType;
		// No two conditions can both hold, so at most one icon is active. The core icon covers
		// three core variants and the DLC icon two, and a type matched by none leaves all icons
		// hidden.
		coreImg.gameObject.SetActive (scenarioGameType == ScenarioGame.Type.Core || scenarioGameType == ScenarioGame.Type.Core_Multiplayer || scenarioGameType == ScenarioGame.Type.Core_Multiplayer_Coop1);
		coreDLCImg.gameObject.SetActive (scenarioGameType == ScenarioGame.Type.Core_DLC1 || scenarioGameType == ScenarioGame.Type.Core_Multiplayer_DLC1);
		workshopImg.gameObject.SetActive (scenarioGameType == ScenarioGame.Type.Workshop);
		localImg.gameObject.SetActive (scenarioGameType == ScenarioGame.Type.User);
		frontierImg.gameObject.SetActive (scenarioGameType == ScenarioGame.Type.Frontier);
		challengeImg.gameObject.SetActive (scenarioGameType == ScenarioGame.Type.Challenge);
		sandboxImg.gameObject.SetActive (scenarioGameType == ScenarioGame.Type.Sandbox);
		randomImg.gameObject.SetActive (scenarioGameType == ScenarioGame.Type.Random);
	}
}
