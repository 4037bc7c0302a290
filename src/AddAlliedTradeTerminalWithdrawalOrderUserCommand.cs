/*
 * Carries a request to add a withdrawal order to an allied trade terminal as a numbered user
 * command. The building is held only by uid and is looked up again in Process, which returns false
 * when the building is missing or has no allied trade terminal data. Otherwise it passes on the
 * result of AddWithdrawalOrder. The fields are public, unlike the matching contribution-rule
 * command. Serialise and Deserialise keep one field order: type, item, uid, amount, then base
 * data.
 */
using System;

public class AddAlliedTradeTerminalWithdrawalOrderUserCommand : UserCommand
{
    public BuildingAlliedTradeTerminalWithdrawalOrder.Type type;
    public ItemID     itemTypeId;
    public int        buildingUId;
    public int        amount;

    /// <summary>
    /// Leaves the fields at their defaults for Deserialise to fill.
    /// </summary>
    public AddAlliedTradeTerminalWithdrawalOrderUserCommand()
    {
    }

    public AddAlliedTradeTerminalWithdrawalOrderUserCommand(Building building, BuildingAlliedTradeTerminalWithdrawalOrder.Type type, ItemID itemTypeId, int amount)
    {
        this.buildingUId  = building.uid;
        this.type         = type;
        this.itemTypeId   = itemTypeId;
        this.amount       = amount;
    }

    public override byte byteTypeId
    {
        get
        {
            // A fixed id for this command kind; writes to the setter are ignored.
            return 139;
        }
        set
        {
        }
    }

    public override bool  Process()
    {
        Building building = Game.instance.GetEntityByUId<Building>(buildingUId);
        if (building?.alliedTradeTerminalData == null)
            return false;

        return building.alliedTradeTerminalData.AddWithdrawalOrder(type, itemTypeId, amount);
    }

    public override FloorTileLayer  GetFocusLayer()
    {
    	Building building = Game.instance.GetEntityByUId<Building>( buildingUId );

        // A missing building gives a null focus layer rather than an exception.
        return building?.occupierData.mainBaseLayer;
    }

    public override string  ToString()
    {
        return "{0} - buildingUId: {1}, type: {2}, itemTypeId: {3}, amount: {4}".FormatString(
            base.ToString(),
            buildingUId,
            this.type,
            this.itemTypeId,
            this.amount
        );
    }

    public override int  Serialise(byte[] buffer, int offset)
    {
        offset = DataEncoder.Encode(this.type, buffer, offset);

        offset = DataEncoder.Encode(this.itemTypeId, buffer, offset);
        offset = DataEncoder.Encode(this.buildingUId, buffer, offset);
        offset = DataEncoder.Encode(this.amount, buffer, offset);

        return base.Serialise(buffer, offset);
    }

    public override int  Deserialise(byte[] buffer, int offset)
    {
        // Must mirror Serialise field for field, since each Decode starts at the offset the
        // previous one returned.
        offset = DataEncoder.Decode(out type, buffer, offset);

        offset = DataEncoder.Decode(out itemTypeId, buffer, offset);
        offset = DataEncoder.Decode(out buildingUId, buffer, offset);
        offset = DataEncoder.Decode(out amount, buffer, offset);

        return base.Deserialise(buffer, offset);
    }

}
