/// <summary>
/// Values follow the declared order: T1_KeyboardControls is 0, T1_SpeedControls is 2, and
/// T1_ExplainGlobalEnergy2b is 9.
/// </summary>
public enum TutorialDialogueID
{
	T1_KeyboardControls,
	T1_MouseControls,
	T1_SpeedControls,
	_Overlay_WatchtowerUpgrade,
	_Overlay_SurfaceMineUpgrade,
	_Overlay_ShaftMineUnlock,
	T1_ExplainGlobalEnergy2,
	T1_ExplainGlobalEnergy2aa,
	T1_ExplainGlobalEnergy2a,
	T1_ExplainGlobalEnergy2b,
}
