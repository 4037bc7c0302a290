/*
 * Declares the fixed set of tutorial objective kinds, each with an explicit integer value.
 */
using System;

public class TutorialObjective
{
	public enum Type
	{
		BUILD_HEADQUARTERS = 0,
		BUILD_PATH = 1,
		BUILD_RESIDENCE = 2,
		BUILD_WELL = 3,
		BUILD_LUMBERJACK = 4,
		BUILD_SAWMILL = 5,
		BUILD_FOOD_SOURCE = 6,
		BUILD_WATCHTOWER = 7,
		HAVE_FUN_1 = 8,
		HAVE_FUN_2 = 9,
		HAVE_FUN_3 = 10,
	}
}
