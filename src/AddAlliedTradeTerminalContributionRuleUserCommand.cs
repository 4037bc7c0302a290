/*
 * Turns a request to add a contribution rule to an allied trade terminal into a numbered user
 * command that can be sent as bytes. The command stores the building as a uid, not a reference.
 * Process looks the building up again when it runs, so a building that is gone, or has no allied
 * trade terminal data, gives false. Serialise and Deserialise must write and read the four fields
 * in the same order, before the base command's data.
 */
using System;

public class AddAlliedTradeTerminalContributionRuleUserCommand : UserCommand
{
    private BuildingAlliedTradeTerminalContributionRule.Type type;
    private ItemID        itemTypeId;
    private int           buildingUId;
    private int           amount;

    /// <summary>
    /// Leaves every field at its default until Deserialise fills it.
    /// </summary>
    public AddAlliedTradeTerminalContributionRuleUserCommand()
    {
    }

    public AddAlliedTradeTerminalContributionRuleUserCommand(Building alliedTradeTerminal, BuildingAlliedTradeTerminalContributionRule.Type type, ItemID itemTypeId, int amount)
    {
        this.type         = type;
        this.buildingUId  = alliedTradeTerminal.uid;
        this.itemTypeId   = itemTypeId;
        this.amount       = amount;
    }

    public override byte byteTypeId
    {
        get
        {
            // A fixed id for this command kind; the setter ignores any value.
            return 137;
        }
        set
        {
        }
    }

    public override bool Process()
    {
        Building building = Game.instance.GetEntityByUId<Building>(buildingUId);
        if (building?.alliedTradeTerminalData == null)
            return false;

        // The result is whatever AddContributionRule reports.
        return building.alliedTradeTerminalData.AddContributionRule(type, itemTypeId, amount);
    }

    public override FloorTileLayer GetFocusLayer()
    {
        // Returns null when the building uid no longer resolves.
        return Game.instance.GetEntityByUId<Building>(buildingUId)?.occupierData.mainBaseLayer;
    }

    public override String ToString()
    {
        return "{0} - buildingUId: {1}, type: {2}, itemTypeId: {3}, amount: {4}".FormatString(
            base.ToString(),
            buildingUId,
            this.type,
            this.itemTypeId,
            this.amount
        );
    }

    public override int Serialise(byte[] buffer, int offset)
    {
        offset = DataEncoder.Encode(this.type, buffer, offset);

        offset = DataEncoder.Encode(this.itemTypeId, buffer, offset);
        offset = DataEncoder.Encode(this.buildingUId, buffer, offset);
        offset = DataEncoder.Encode(this.amount, buffer, offset);

        return base.Serialise(buffer, offset);
    }

    public override int Deserialise(byte[] buffer, int offset)
    {
        // The order here must match Serialise (type, item, uid, amount), or every later field is
        // read from the wrong offset.
        offset = DataEncoder.Decode(out type, buffer, offset);

        offset = DataEncoder.Decode(out itemTypeId, buffer, offset);
        offset = DataEncoder.Decode(out buildingUId, buffer, offset);
        offset = DataEncoder.Decode(out amount, buffer, offset);

        return base.Deserialise(buffer, offset);
    }
}
