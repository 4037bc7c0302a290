using System;

/// <summary>
/// What the pointer does in the world: the current input mode.
/// </summary>
public class InputManager : BaseMonoBehaviour
{
	public enum InputMode
	{
		SCOUT,
		SELECT,
		GOD_SELECT,
		GOD_SCULPT,
		GOD_PAINT_TERRAIN,
		GOD_PAINT_FLORA,
		GOD_PAINT_MOUNTAIN_MINES,
		GOD_PAINT_NATURAL_RESOURCES,
		GOD_PAINT_FISH,
		GOD_CLEAR_ENTITIES,
	}

	public static InputManager instance;

	public InputMode currentInputMode = InputMode.SELECT;

	public event Action<InputMode> onInputModeUpdated;

	//---------------------------------------------------------------------------------------------------
	void Awake()
	{
		instance = this;
	}

	//---------------------------------------------------------------------------------------------------
	public void SwitchInputMode(InputMode inputMode)
	{
		currentInputMode = inputMode;
		onInputModeUpdated?.Invoke(inputMode);
	}
}
