using System.Collections.Generic;

/// <summary>
/// A hint shown to the player, with the entities it is about.
/// </summary>
public class PlayerAdviceItem
{
	public AdviceType type;
	public List<Entity> entities = new List<Entity>();

	public void OnCreate(AdviceType type, List<Entity> entities)
	{
		this.type = type;
		Update(entities, -1);
	}

	public void Update(List<Entity> entities, int targetCount)
	{
		this.entities.Clear();
		if (entities != null)
		{
			this.entities.AddRange(entities);
		}
	}
}
