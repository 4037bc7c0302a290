/// <summary>
/// A port's expedition: the provisions a colony ship needs before it sails.
/// </summary>
public class BuildingPortExpeditionData : EntityDataComponent
{
	public int provisionsNeeded;
	public int provisionsLoaded;

	public bool AreProvisionsReady()
	{
		return provisionsLoaded >= provisionsNeeded;
	}
}
