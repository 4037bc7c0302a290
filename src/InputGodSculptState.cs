using System;
using System.Linq;

/// <summary>
/// Map-editor sculpting with a round brush: its size and how fast it raises the land.
/// </summary>
public class InputGodSculptState : InputGodBlockSculptState
{
	public static event Action<float> onBrushSizeChanged;
	public static event Action<float> onFlowAmountChanged;

	public float currentBrushSize = 2f;
	public float currentFlowAmount = 1f;

	bool isSculpting;
	/// <summary>
	/// The part of a step of flow not risen yet.
	/// </summary>
	float flowRemainder;

	public InputGodSculptState(InputManager.InputMode inputMode, bool isDebug) : base(inputMode, isDebug) { }

	//---------------------------------------------------------------------------------------------------
	public void SetBrushSize(float brushSize)
	{
		currentBrushSize = brushSize;
		onBrushSizeChanged?.Invoke(brushSize);
	}

	//---------------------------------------------------------------------------------------------------
	public void SetFlowAmount(float flowAmount)
	{
		currentFlowAmount = flowAmount;
		onFlowAmountChanged?.Invoke(flowAmount);
	}

	//---------------------------------------------------------------------------------------------------
	public override void OnLeftMouseDown()
	{
		isSculpting = true;
		Raise();
	}

	public override void Update()
	{
		if (isSculpting)
		{
			Raise();
		}
	}

	public override void OnLeftMouseUp()
	{
		isSculpting = false;
	}

	//---------------------------------------------------------------------------------------------------
	/// <summary>
	/// Each frame the mouse is held, the land within the brush rises by the flow.
	/// </summary>
	void Raise()
	{
		flowRemainder += currentFlowAmount;
		int rise = (int)flowRemainder;
		flowRemainder -= rise;
		foreach (FloorTileLayer layer in GetBrushLayers(currentBrushSize))
		{
			layer.SetUpperHeights(layer.heights.Take(4).Select(height => UnityEngine.Mathf.Min(height + rise, 255)).ToArray());
		}
	}
}
