using System.Collections.Generic;
using System.Linq;
using System.Text;

/// <summary>
/// A map as rows of tiles, one character a tile: land, water, a tree or other flora, a stone
/// deposit, fish (the digit of its kind's number in WaterContentID); its sculpted heights, and its
/// floras' scales and colours.
/// </summary>
public class ScenarioTerrainData
{
	public const char LAND = '.';
	public const char WATER = '~';
	public const char TREE = 'T';
	public const char STONE = 'S';
	/// <summary>
	/// A fish of the first kind; the digits after it are the other kinds.
	/// </summary>
	public const char FISH = '0';
	/// <summary>
	/// The character of each kind of flora; a tree is TREE.
	/// </summary>
	public static readonly Dictionary<char, FloraID> FLORAS = new Dictionary<char, FloraID> { { TREE, FloraID.Tree }, { 'B', FloraID.Boulder }, { '*', FloraID.Flower }, { 'C', FloraID.Crashed_Colony_Ship } };
	/// <summary>
	/// How much stone a deposit holds.
	/// </summary>
	const int STONE_AMOUNT = 100;

	public int width;
	public int height;
	/// <summary>
	/// Row y is the string at y; tile x of it is its character at x.
	/// </summary>
	public List<string> rows = new List<string>();
	/// <summary>
	/// Each tile's corner heights (TL, TR, BL, BR), row by row; a map without them is flat.
	/// </summary>
	public List<int[]> cornerHeights = new List<int[]>();
	/// <summary>
	/// Each flora's scale and colour, in the order the rows hold the floras; a map without them
	/// keeps its floras at scale 1.
	/// </summary>
	public List<float> floraScales = new List<float>();
	public List<UnityEngine.Color> floraColours = new List<UnityEngine.Color>();

	/// <summary>
	/// Builds the game's floor from the map, at its heights (the heights a sculpt reset returns to),
	/// putting each flora, deposit and fish in the game; then finds its land masses and its groups
	/// of fish and of deposits.
	/// </summary>
	public void CreateFloor(Game game)
	{
		game.floorData = new FloorData { width = width, height = height, tiles = new FloorTile[width * height] };
		int floraIndex = 0;
		for (int y = 0; y < height; y++)
		{
			for (int x = 0; x < width; x++)
			{
				char c = rows[y][x];
				var tile = new FloorTile { coord = new FloorIntVector2(x, y), renderPosition = new UnityEngine.Vector3(x, y, 0f) };
				bool isFish = char.IsDigit(c);
				bool isWater = c == WATER || isFish;
				var layer = new FloorTileLayer { parentTile = tile, coord = tile.coord, type = isWater ? FloorTileLayer.Type.WATER : FloorTileLayer.Type.LAND, isFertile = !isWater };
				if (cornerHeights.Count > 0)
				{
					cornerHeights[y * width + x].CopyTo(layer.heights, 0);
					cornerHeights[y * width + x].CopyTo(layer.heights, 4);
				}
				tile.layers.Add(layer);
				game.floorData.tiles[y * width + x] = tile;
				Entity entity = c == TREE ? new Tree { state = Environment.State.GROWN }
					: c == 'C' ? new CrashedColonyShip { typeId = FloraID.Crashed_Colony_Ship }
					: FLORAS.ContainsKey(c) ? new Flora { typeId = FLORAS[c] }
					: c == STONE ? new NaturalResource { typeId = NaturalResourceID.STONE, amount = STONE_AMOUNT }
					: isFish ? (Entity)new WaterContent { typeId = (WaterContentID)(c - FISH) }
					: null;
				if (entity is Flora flora && floraIndex < floraScales.Count)
				{
					flora.scale = floraScales[floraIndex];
					flora.colour = floraColours[floraIndex++];
				}
				if (entity != null)
				{
					game.AddEntityOnLayer(entity, layer);
				}
			}
		}
		game.PostCreateTerrain();
		game.OnProcessWaterContentGroups();
		game.ForceProcessNaturalGroups();
	}

	/// <summary>
	/// The map of a game's floor, for saving a scenario being edited.
	/// </summary>
	public static ScenarioTerrainData FromFloor(FloorData floorData)
	{
		var terrain = new ScenarioTerrainData { width = floorData.width, height = floorData.height };
		for (int y = 0; y < floorData.height; y++)
		{
			var row = new StringBuilder(floorData.width);
			for (int x = 0; x < floorData.width; x++)
			{
				FloorTileLayer layer = floorData.tiles[y * floorData.width + x].layers[0];
				terrain.cornerHeights.Add(layer.heights.Take(4).ToArray());
				if (layer.occupier is Flora mapFlora)
				{
					terrain.floraScales.Add(mapFlora.scale);
					terrain.floraColours.Add(mapFlora.colour);
				}
				row.Append(layer.type == FloorTileLayer.Type.WATER
					? (layer.environmentOccupiers.Count > 0 ? (char)(FISH + (int)((WaterContent)layer.environmentOccupiers[0]).typeId) : WATER)
					: layer.occupier is Flora flora ? FLORAS.First(pair => pair.Value == flora.typeId).Key : layer.occupier is NaturalResource ? STONE : LAND);
			}
			terrain.rows.Add(row.ToString());
		}
		return terrain;
	}
}
