using System.Linq;
using System;

/// <summary>
/// Map-editor flora painting: the kind, its colour range and the range of sizes a click places it
/// at, on free land under the pointer, up to the map's limit.
/// </summary>
public class InputGodPaintFloraState : InputBaseState
{
	/// <summary>
	/// No more flora is placed once the map holds this many.
	/// </summary>
	public const int MAX_FLORA_COUNT = 10000;

	public static event Action<FloraID> onFloraTypeChanged;
	public static event Action onFloraCountChanged;

	public FloraID currentFloraTypeId;
	public ColourRange currentColourRange1;
	public float minScale = 1f;
	public float maxScale = 1f;

	public InputGodPaintFloraState(InputManager.InputMode inputMode, bool isDebug) : base(inputMode, isDebug) { }

	//---------------------------------------------------------------------------------------------------
	public override void Enter()
	{
		FloraInfo floraInfo = Game.instance.codex.GetFloras().Find(info => info.isMapEditorPlaceable);
		if (floraInfo != null)
		{
			ChangeFlora(floraInfo.typeId);
		}
	}

	//---------------------------------------------------------------------------------------------------
	/// <summary>
	/// The kind's whole size range, and the first colour range of its palette.
	/// </summary>
	public void ChangeFlora(FloraID floraTypeId)
	{
		FloraInfo floraInfo = floraTypeId.ToInfo();
		currentFloraTypeId = floraTypeId;
		minScale = floraInfo.minScale;
		maxScale = floraInfo.maxScale;
		currentColourRange1 = GetColourRanges().Values.First();
		onFloraTypeChanged?.Invoke(floraTypeId);
	}

	System.Collections.Generic.Dictionary<ColourRangeID, ColourRange> GetColourRanges()
	{
		GameColours gameColours = ResourceSingleton<GameColours>.Instance;
		return currentFloraTypeId.ToInfo().colourPaletteCategory == Flora.ColourPaletteCategory.Rock ? gameColours.rocksColourDict : gameColours.floraColourDict;
	}

	//---------------------------------------------------------------------------------------------------
	public void ChangeColourRange1(ColourRangeID colourRangeId)
	{
		currentColourRange1 = GetColourRanges()[colourRangeId];
	}

	public void ChangeMinScale(float minScale)
	{
		this.minScale = minScale;
	}

	public void ChangeMaxScale(float maxScale)
	{
		this.maxScale = maxScale;
	}

	//---------------------------------------------------------------------------------------------------
	public override void OnLeftMouseDown()
	{
		if (currentFloorTileLayer == null || !currentFloorTileLayer.IsUnoccupied() || Game.instance.GetFloraCount() >= MAX_FLORA_COUNT)
		{
			return;
		}
		var flora = new Flora { typeId = currentFloraTypeId, colour = currentColourRange1.minCol, scale = minScale + (maxScale - minScale) * new Random().NextSingle() };
		currentFloorTileLayer.occupier = flora;
		Game.instance.AddEntity(flora);
		onFloraCountChanged?.Invoke();
	}
}
