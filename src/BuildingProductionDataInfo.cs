using System.Collections.Generic;
using System.Linq;
using I2.Loc;

/// <summary>
/// What a kind of building makes: each cycle takes productionTime game seconds, uses its
/// requirements and gives its outputs. Rates are per game day.
/// </summary>
public class BuildingProductionDataInfo
{
	public float productionTime = 1f;
	public List<BuildingProductionRequirement> requirements = new List<BuildingProductionRequirement>();
	public List<ItemStack> outputs = new List<ItemStack>();

	float CyclesPerDay => GameTimeExtensions.SECONDS_PER_DAY / productionTime;

	public float GetInputDisplayRate(ItemID itemTypeId)
	{
		return requirements.FindAll(requirement => requirement.itemTypeId == itemTypeId).ConvertAll(requirement => requirement.amount).Sum() * CyclesPerDay;
	}

	public float GetInputDisplayRate(Item.Category itemCategory)
	{
		return requirements.FindAll(requirement => requirement.itemCategory == itemCategory).ConvertAll(requirement => requirement.amount).Sum() * CyclesPerDay;
	}

	/// <summary>
	/// The output rate of the item, sped up by the multiplier, as it is shown: "4.0/day".
	/// </summary>
	public string GetUncachedOutputDisplayRate(ItemID itemTypeId, float multiplier)
	{
		float rate = outputs.FindAll(output => output.itemTypeId == itemTypeId).ConvertAll(output => output.quantity).Sum() * CyclesPerDay * multiplier;
		return rate.ToString("0.0") + LocalizationManager.GetTranslation("PerDayShort");
	}
}
