using System;

/// <summary>
/// Map-editor block sculpting: which part of a tile a drag moves.
/// </summary>
public class InputGodBlockSculptState : InputBaseState
{
	public enum SculptMode
	{
		WHOLE,
		SIDE,
		CORNER,
		VERTEX,
	}

	public static event Action<SculptMode> onModeChanged;

	public SculptMode sculptMode;

	public InputGodBlockSculptState(InputManager.InputMode inputMode, bool isDebug) : base(inputMode, isDebug) { }

	public void ChangeMode(SculptMode sculptMode)
	{
		this.sculptMode = sculptMode;
		onModeChanged?.Invoke(sculptMode);
	}
}
