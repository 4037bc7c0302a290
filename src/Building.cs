public class Building : Structure
{
	public enum Category
	{
	}

	public enum State
	{
		UNDER_DESTRUCTION_1,
		TEMPORARY,
	}

	public BuildingID typeId;
	public BuildingConstructionData constructionData;
	public BuildingDeconstructionData deconstructionData;
	public BuildingAlliedTradeTerminalData alliedTradeTerminalData;

	/// <summary>
	/// A building keeps its construction data until it is built.
	/// </summary>
	public bool IsUnderConstruction()
	{
		return constructionData != null;
	}

	public bool IsUnderDeconstruction()
	{
		return deconstructionData != null;
	}
}
