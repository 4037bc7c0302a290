using System.Collections.Generic;

/// <summary>
/// The mind of a computer player: it keeps a job for each tile its player gains, and does one job
/// each time the player's AI step comes round.
/// </summary>
public class AI2LogicData
{
	public Player player;
	public Queue<AI2Job> jobs = new Queue<AI2Job>();
	public HashSet<FloorIntVector2> territoryCoords = new HashSet<FloorIntVector2>(FloorIntVector2IDComparer.instance);

	public void OnCreation(Player player)
	{
		this.player = player;
	}

	public void OnTerritoryGain(FloorTile floorTile)
	{
		if (territoryCoords.Add(floorTile.coord))
		{
			jobs.Enqueue(new AI2Job { coord = floorTile.coord });
		}
	}

	public void OnTerritoryLost(FloorTile floorTile)
	{
		territoryCoords.Remove(floorTile.coord);
	}

	/// <summary>
	/// Does the oldest job whose tile is still held, dropping those that are not.
	/// </summary>
	public void ProcessJob()
	{
		while (jobs.Count > 0)
		{
			AI2Job job = jobs.Dequeue();
			if (territoryCoords.Contains(job.coord))
			{
				return;
			}
		}
	}
}
