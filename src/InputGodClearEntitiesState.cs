using System;

/// <summary>
/// Map-editor brush that clears entities; its size is in tiles.
/// </summary>
public class InputGodClearEntitiesState : InputBaseState
{
	public static event Action<float> onBrushSizeChanged;

	public float currentBrushSize = 1f;

	bool isClearing;

	public InputGodClearEntitiesState(InputManager.InputMode inputMode, bool isDebug) : base(inputMode, isDebug) { }

	public void SetBrushSize(float brushSize)
	{
		currentBrushSize = brushSize;
		onBrushSizeChanged?.Invoke(brushSize);
	}

	//---------------------------------------------------------------------------------------------------
	public override void OnLeftMouseDown()
	{
		isClearing = true;
		Clear();
	}

	public override void Update()
	{
		if (isClearing)
		{
			Clear();
		}
	}

	public override void OnLeftMouseUp()
	{
		isClearing = false;
	}

	//---------------------------------------------------------------------------------------------------
	/// <summary>
	/// The floras and deposits within the brush leave the map and the game.
	/// </summary>
	void Clear()
	{
		foreach (FloorTileLayer layer in GetBrushLayers(currentBrushSize))
		{
			if (layer.occupier is Flora flora)
			{
				Game.instance.DestroyFlora(flora);
			}
			else if (layer.occupier is NaturalResource)
			{
				Game.instance.DestroyEntity(layer.occupier);
			}
			else
			{
				continue;
			}
			layer.occupier = null;
		}
	}
}
