using System;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// How a random map is made: its size, how much water, trees, deposits and fish, the seed, the
/// computer players, and how the game on it is won.
/// </summary>
public class MapGenerationSettings
{
	/// <summary>
	/// The width and height of the map, in tiles, for each size type.
	/// </summary>
	public static readonly int[] sizes = { 24, 32, 48, 64 };

	public class PlayerSpec
	{
	}

	public enum CoastalRocksType
	{
	}

	public enum FishAmountType
	{
	}

	public enum NaturalResourceAmountType
	{
	}

	public enum RunestoneAmountType
	{
	}

	public enum SizeType
	{
	}

	public enum TreeAmountType
	{
	}

	public enum WaterAmountType
	{
	}

	public SizeType sizeType;
	public WaterAmountType waterAmountType;
	public TreeAmountType treeAmountType;
	public NaturalResourceAmountType naturalResourceAmountType;
	public FishAmountType fishAmountType;
	public BiomeId biomeType;
	public int seed;
	/// <summary>
	/// The version of the terrain generator the map is made with.
	/// </summary>
	public int terrainGenVersion;
	/// <summary>
	/// The tick the game ends at; 0 for none.
	/// </summary>
	public int tickLimit;
	public List<string> modIds = new List<string>();
	public List<ScenarioVictoryConditionInfo> victoryConditions = new List<ScenarioVictoryConditionInfo>();
	public List<ScenarioVictoryMeasurementInfo> victoryMeasurements = new List<ScenarioVictoryMeasurementInfo>();
	public List<PlayerSpec> playerSpecs = new List<PlayerSpec>();

	public int GetSize()
	{
		return sizes[(int)sizeType];
	}

	/// <summary>
	/// The plainest map for these settings, the same for the same seed: an island in the middle,
	/// larger the less water is asked for, with trees and stone deposits on the land and rock fish in the
	/// sea, more of each the higher its amount type.
	/// </summary>
	public ScenarioTerrainData GenerateTerrain()
	{
		int size = GetSize();
		var random = new Random(seed);
		float landRadius = size / 2f * (float)Math.Sqrt(0.8f - 0.15f * (int)waterAmountType);
		float treeChance = 0.1f + 0.1f * (int)treeAmountType;
		float stoneChance = 0.02f + 0.02f * (int)naturalResourceAmountType;
		float fishChance = 0.02f + 0.02f * (int)fishAmountType;
		var terrain = new ScenarioTerrainData { width = size, height = size };
		for (int y = 0; y < size; y++)
		{
			var row = new StringBuilder(size);
			for (int x = 0; x < size; x++)
			{
				float dx = x + 0.5f - size / 2f, dy = y + 0.5f - size / 2f;
				bool isLand = dx * dx + dy * dy < landRadius * landRadius;
				double roll = random.NextDouble();
				row.Append(isLand
					? (roll < treeChance ? ScenarioTerrainData.TREE : roll < treeChance + stoneChance ? ScenarioTerrainData.STONE : ScenarioTerrainData.LAND)
					: (roll < fishChance ? (char)(ScenarioTerrainData.FISH + (int)WaterContentID.ROCK_FISH) : ScenarioTerrainData.WATER));
			}
			terrain.rows.Add(row.ToString());
		}
		return terrain;
	}
}
