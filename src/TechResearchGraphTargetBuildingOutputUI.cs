/*
 * Shows the icon of a tech research project as a building output in the tech research graph. Init
 * stores the project and sets its icon, and UnInit clears the stored project.
 */
using UnityEngine;
using UnityEngine.UI;

public class TechResearchGraphTargetBuildingOutputUI : BaseMonoBehaviour {
	public Image outputIconImg;
	public BuildingTechResearchProject techResearchProject { get; private set; }

	public void Init(BuildingTechResearchProject techResearchProject) {
		this.techResearchProject = techResearchProject;

		outputIconImg.sprite = IconManager.instance.GetSpriteIcon(techResearchProject.techId);

		Refresh();
	}

	public void UnInit() {
		techResearchProject = null;
	}

	public void Refresh() {
	}
}
