/*
 * Carries the mode an UnloadingGameWindow is opened with.
 */
using MiroRix.Network;
using MiroRix.UI;

//*****************************************************************************************************
public class UnloadingGameWindowParams : WindowParams
{
	public UnloadingGameWindow.Mode mode;
}
