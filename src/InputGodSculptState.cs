using System;

/// <summary>
/// Map-editor sculpting with a round brush: its size and how fast it raises the land.
/// </summary>
public class InputGodSculptState : InputGodBlockSculptState
{
	public static event Action<float> onBrushSizeChanged;
	public static event Action<float> onFlowAmountChanged;

	public float currentBrushSize = 2f;
	public float currentFlowAmount = 1f;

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
}
