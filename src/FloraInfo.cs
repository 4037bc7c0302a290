using System.Collections.Generic;

/// <summary>
/// A kind of flora: its category, the range of sizes it is placed at, and what it yields.
/// </summary>
public class FloraInfo : EntityInfo
{
	public FloraID typeId;
	public Flora.Category category;
	public float minScale = 1f;
	public float maxScale = 1f;
	public bool isMapEditorPlaceable;
	public Flora.ColourPaletteCategory colourPaletteCategory;
	/// <summary>
	/// What a mature one yields; null for nothing.
	/// </summary>
	public ItemStack baseItemYield;
	/// <summary>
	/// Yields that replace the base one; null for none.
	/// </summary>
	public List<ItemStack> customResourceYields;

	public override string GetName()
	{
		return typeId.ToName();
	}
}
