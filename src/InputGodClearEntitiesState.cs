using System;

/// <summary>
/// Map-editor brush that clears entities; its size is in tiles.
/// </summary>
public class InputGodClearEntitiesState : InputBaseState
{
	public static event Action<float> onBrushSizeChanged;

	public float currentBrushSize = 1f;

	public InputGodClearEntitiesState(InputManager.InputMode inputMode, bool isDebug) : base(inputMode, isDebug) { }

	public void SetBrushSize(float brushSize)
	{
		currentBrushSize = brushSize;
		onBrushSizeChanged?.Invoke(brushSize);
	}
}
