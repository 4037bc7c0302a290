using System.Collections.Generic;

public partial class Game
{
	public enum MiscellaneousCategory
	{
		_NONE,
		TREES,
	}

	public enum Type
	{
	}

	// Game.cs declares these too; they leave this file when Game.cs enters the build.
	#region Until Game.cs is built
	public static Game instance { get; private set; }
	public int currentBundleVersion;
	public PlayerManager playerManager = new PlayerManager();
	private Dictionary<int, Entity> entityDict = new Dictionary<int, Entity>();
	private Dictionary<FloraID, List<Flora>> floraDict = new Dictionary<FloraID, List<Flora>>(FloraIDComparer.instance);

	public Game()
	{
		Game.instance = this;
	}

	public enum DesignMode
	{
		SPENDABLE_ENERGY_AND_AGE_UNLOCKING = 1,
		SPENDABLE_ENERGY_BUT_NO_AGE_UNLOCKING,
		NOT_SPENDABLE_ENERGY_BUT_AGE_UNLOCKING
	}

	public enum NetworkMode
	{
		Offline,
		Host,
		Client
	}
	#endregion

	/// <summary>
	/// The entity with the uid, if it is a T; else null.
	/// </summary>
	public T GetEntityByUId<T>(int uid) where T : Entity
	{
		Entity entity;
		return entityDict.TryGetValue(uid, out entity) ? entity as T : null;
	}

	public bool TryGetFlorasById(FloraID floraId, out List<Flora> floras)
	{
		return floraDict.TryGetValue(floraId, out floras);
	}
}
