/// <summary>
/// The actions a key can be bound to.
/// </summary>
public enum HotKeyID
{
	MapEditorSelectGodSculpt,
	MapEditorSelectPaintTerrain,
	MapEditorSelectPaintFlora,
	MapEditorSelectFish,
	MapEditorSelectPaintNaturalResources,
	MapEditorSelectPaintMoutainMines,
	MapEditorSelectRemoveBrush,
}
