/*
 * Builds a user command that adds a transport rule for one item type at one stop of a transport
 * boat. Boat and stop are stored as uids, and -1 marks a null argument. Process resolves the boat
 * and then finds the stop through that boat. A stop that is not found on that boat gives false.
 * The uids, the item and the rule type are serialised in a fixed order ahead of the base command's
 * data.
 */
using System;

public class AddBoatTransportRuleUserCommand : UserCommand
{
    private int           boatUId           = -1;
    private int           vehicleStopUId    = -1;
    private ItemID        itemTypeId;
    private TransportRuleType transportRuleType;

    public AddBoatTransportRuleUserCommand()
    {
    }

    public AddBoatTransportRuleUserCommand(Boat boat, VehicleStop vehicleStop, ItemID itemTypeId, TransportRuleType transportRuleType)
    {
        // A null boat or stop is stored as -1, so Process later finds nothing and returns false.
        this.boatUId        = boat        != null ? boat.uid        : -1;
        this.vehicleStopUId = vehicleStop != null ? vehicleStop.uid : -1;
        this.itemTypeId     = itemTypeId;
        this.transportRuleType = transportRuleType;
    }

    public override byte byteTypeId
    {
        get
        {
            return 108;
        }
        set
        {
        }
    }

    public override bool  Process()
    {
        TransportBoat boat = Game.instance.GetEntityByUId<TransportBoat>(this.boatUId);
        // The stop is searched only among this boat's stops, so a valid stop uid from another boat
        // still gives null.
        VehicleStop vehicleStop = boat?.FindVehicleStopByUId(this.vehicleStopUId);
        if (boat != null)
        {
            if (vehicleStop == null)
            {
                return false;
            }
            // Returns true once the rule has been passed to the stop; AddTransportRule's own
            // outcome is not examined.
            vehicleStop.AddTransportRule(itemTypeId, transportRuleType);
            return true;
        }
        return false;
    }

    public override String ToString()
    {
        return "{0} - boatUId: {1}, vehicleStopUId: {2}, itemTypeId: {3}, transportRuleType: {4}".FormatString(
            base.ToString(),
            boatUId,
            vehicleStopUId,
            this.itemTypeId,
            this.transportRuleType
        );
    }

    public override int Serialise(byte[] buffer, int offset)
    {
        offset = DataEncoder.Encode(this.boatUId, buffer, offset);
        offset = DataEncoder.Encode(this.vehicleStopUId, buffer, offset);
        offset = DataEncoder.Encode(this.itemTypeId, buffer, offset);
        offset = DataEncoder.Encode(this.transportRuleType, buffer, offset);

        return base.Serialise(buffer, offset);
    }

    public override int Deserialise(byte[] buffer, int offset)
    {
        // Reads in the same order Serialise writes: boat uid, stop uid, item, rule type.
        offset = DataEncoder.Decode(out boatUId, buffer, offset);
        offset = DataEncoder.Decode(out vehicleStopUId, buffer, offset);
        offset = DataEncoder.Decode(out itemTypeId, buffer, offset);
        offset = DataEncoder.Decode(out transportRuleType, buffer, offset);

        return base.Deserialise(buffer, offset);
    }
}
