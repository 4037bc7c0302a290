public partial class Player
{
	public enum GameplayState
	{
		Playing,
		Defeated,
	}

	public enum Type
	{
	}

	public enum Action
	{
		AI2_Process_Job,
		Process_Item_History,
		Check_Notification_Expirations,
		Game_Time_Up,
		Recheck_Item_Exports,
		Calculate_Global_Productivity,
		Process_Cash_Money_Records,
		Check_Advice,
		Process_Item_Rates_History,
		Check_Market_Contracts,
		Recheck_Victory_Conditions,
	}

	public class DebugFloorTileLayerLoadMismatch
	{
	}

	public bool HasResearchedTech(TechID techId)
	{
		return researchedTechHash != null && researchedTechHash.Contains(techId);
	}

	#region ISerialisable
	public int Serialise(byte[] buffer, int offset)
	{
		offset = DataEncoder.Encode(gameId, buffer, offset);
		offset = DataEncoder.Encode(uid, buffer, offset);
		offset = DataEncoder.Encode(name, buffer, offset);
		offset = DataEncoder.Encode(colourId, buffer, offset);
		offset = DataEncoder.Encode(seed, buffer, offset);
		offset = DataEncoder.Encode(gameplayState, buffer, offset);
		return DataEncoder.Encode(didConcede, buffer, offset);
	}

	public int Deserialise(byte[] buffer, int offset)
	{
		offset = DataEncoder.Decode(out gameId, buffer, offset);
		offset = DataEncoder.Decode(out uid, buffer, offset);
		offset = DataEncoder.Decode(out name, buffer, offset);
		offset = DataEncoder.Decode(out colourId, buffer, offset);
		offset = DataEncoder.Decode(out seed, buffer, offset);
		offset = DataEncoder.Decode(out gameplayState, buffer, offset);
		return DataEncoder.Decode(out didConcede, buffer, offset);
	}
	#endregion
}
