/*
 * Keeps a list of mountain natural resource mines for the AI logic; each call appends, so the same
 * mine can appear twice.
 */
using System.Collections.Generic;

public class AILogic
{
	public enum JobType
	{
	}

	public List<MountainNaturalResourceMine> availableMountainNaturalResourceMines = new List<MountainNaturalResourceMine>();

	public void AddAvailableMountainNaturalResourceMine(MountainNaturalResourceMine mine)
	{
		availableMountainNaturalResourceMines.Add(mine);
	}
}
