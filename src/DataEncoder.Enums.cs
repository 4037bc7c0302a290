/*
 * Adds typed Encode and Decode overloads to the partial DataEncoder so that game enums, two AI
 * placement dictionaries, floor-tile height arrays and raw ints can be written to and read from a
 * byte buffer. Every method takes the buffer and a start offset and returns the offset just past
 * what it wrote or read. Calls are chained by passing each result into the next call, and Decode
 * calls must run in the same order as the Encode calls that produced the data. Enum overloads
 * narrow the value to byte or int and hand it to the byte or int overload. Dictionaries and height
 * arrays start with a one-byte marker that decoding checks before it reads anything else. The Pure
 * methods write fixed four-byte little-endian ints with no marker at all.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class DataEncoder
{
    /// <summary>
    /// Casts the enum to one byte and delegates to the byte overload, returning the offset after
    /// it; each byte-width enum below follows this same shape. Only underlying values 0–255 survive
    /// the cast: a value of 300 would be narrowed to 44 and read back as 44.
    /// </summary>
    public static int Encode(TechCategory id, byte[] buffer, int offset)
    {
        return Encode((byte)id, buffer, offset);
    }

    /// <summary>
    /// Reads a value with the byte overload into temp and casts it to the enum. There is no range
    /// check, so a byte with no named member still yields an enum that holds that number. The
    /// returned offset is whatever the inner Decode advanced to.
    /// </summary>
    public static int Decode(out TechCategory id, byte[] buffer, int offset)
    {
        byte temp = 0;
        offset = Decode(out temp, buffer, offset);
        id = (TechCategory)temp;
        return offset;
    }

    /// <summary>
    /// Each Encode and Decode pair here must keep the same width on both sides. If one side's cast
    /// changed from byte to int while the other stayed a byte, every later read in the same buffer
    /// would start at the wrong offset.
    /// </summary>
    public static int Encode(EntityDirtyType id, byte[] buffer, int offset)
    {
        return Encode((byte)id, buffer, offset);
    }

    public static int Decode(out EntityDirtyType id, byte[] buffer, int offset)
    {
        byte temp = 0;
        offset = Decode(out temp, buffer, offset);
        id = (EntityDirtyType)temp;
        return offset;
    }

    public static int Encode(WaterContentID id, byte[] buffer, int offset)
    {
        return Encode((byte)id, buffer, offset);
    }

    public static int Decode(out WaterContentID id, byte[] buffer, int offset)
    {
        byte temp = 0;
        offset = Decode(out temp, buffer, offset);
        id = (WaterContentID)temp;
        return offset;
    }

    public static int Encode(Game.DesignMode id, byte[] buffer, int offset)
    {
        return Encode((byte)id, buffer, offset);
    }

    public static int Decode(out Game.DesignMode id, byte[] buffer, int offset)
    {
        byte temp = 0;
        offset = Decode(out temp, buffer, offset);
        id = (Game.DesignMode)temp;
        return offset;
    }

    public static int Encode(AIEnergySpendWeighting.Type id, byte[] buffer, int offset)
    {
        return Encode((byte)id, buffer, offset);
    }

    public static int Decode(out AIEnergySpendWeighting.Type id, byte[] buffer, int offset)
    {
        byte temp = 0;
        offset = Decode(out temp, buffer, offset);
        id = (AIEnergySpendWeighting.Type)temp;
        return offset;
    }

    public static int Encode(PlayerPointsData.Type id, byte[] buffer, int offset)
    {
        return Encode((byte)id, buffer, offset);
    }

    public static int Decode(out PlayerPointsData.Type id, byte[] buffer, int offset)
    {
        byte temp = 0;
        offset = Decode(out temp, buffer, offset);
        id = (PlayerPointsData.Type)temp;
        return offset;
    }

    public static int Encode(FloorTileLayer.NeighbourStatus id, byte[] buffer, int offset)
    {
        return Encode((byte)id, buffer, offset);
    }

    public static int Decode(out FloorTileLayer.NeighbourStatus id, byte[] buffer, int offset)
    {
        byte temp = 0;
        offset = Decode(out temp, buffer, offset);
        id = (FloorTileLayer.NeighbourStatus)temp;
        return offset;
    }

    public static int Encode(AdviceType id, byte[] buffer, int offset)
    {
        return Encode((byte)id, buffer, offset);
    }

    public static int Decode(out AdviceType id, byte[] buffer, int offset)
    {
        byte temp = 0;
        offset = Decode(out temp, buffer, offset);
        id = (AdviceType)temp;
        return offset;
    }

    /// <summary>
    /// The overload is chosen from the argument's static type, so a BoatYardDock.State value always
    /// takes this pair even where another enum has the same numbers.
    /// </summary>
    public static int Encode(BoatYardDock.State id, byte[] buffer, int offset)
    {
        return Encode((byte)id, buffer, offset);
    }

    public static int Decode(out BoatYardDock.State id, byte[] buffer, int offset)
    {
        byte temp = 0;
        offset = Decode(out temp, buffer, offset);
        id = (BoatYardDock.State)temp;
        return offset;
    }

    /// <summary>
    /// This ShipState and the allied one below are distinct enum types, each with its own
    /// byte-width pair; data written with one should be read back with the matching Decode.
    /// </summary>
    public static int Encode(BuildingTradeTerminalData.ShipState id, byte[] buffer, int offset)
    {
        return Encode((byte)id, buffer, offset);
    }

    public static int Decode(out BuildingTradeTerminalData.ShipState id, byte[] buffer, int offset)
    {
        byte temp = 0;
        offset = Decode(out temp, buffer, offset);
        id = (BuildingTradeTerminalData.ShipState)temp;
        return offset;
    }

    public static int Encode(BuildingAlliedTradeTerminalData.ShipState id, byte[] buffer, int offset)
    {
        return Encode((byte)id, buffer, offset);
    }

    public static int Decode(out BuildingAlliedTradeTerminalData.ShipState id, byte[] buffer, int offset)
    {
        byte temp = 0;
        offset = Decode(out temp, buffer, offset);
        id = (BuildingAlliedTradeTerminalData.ShipState)temp;
        return offset;
    }

    public static int Encode(BuildingConstructionData.State id, byte[] buffer, int offset)
    {
        return Encode((byte)id, buffer, offset);
    }

    public static int Decode(out BuildingConstructionData.State id, byte[] buffer, int offset)
    {
        byte temp = 0;
        offset = Decode(out temp, buffer, offset);
        id = (BuildingConstructionData.State)temp;
        return offset;
    }

    public static int Encode(BuildingDeconstructionData.State id, byte[] buffer, int offset)
    {
        return Encode((byte)id, buffer, offset);
    }

    public static int Decode(out BuildingDeconstructionData.State id, byte[] buffer, int offset)
    {
        byte temp = 0;
        offset = Decode(out temp, buffer, offset);
        id = (BuildingDeconstructionData.State)temp;
        return offset;
    }

    public static int Encode(BuildingTradeTerminalSellingRule.Type id, byte[] buffer, int offset)
    {
        return Encode((byte)id, buffer, offset);
    }

    public static int Decode(out BuildingTradeTerminalSellingRule.Type id, byte[] buffer, int offset)
    {
        byte temp = 0;
        offset = Decode(out temp, buffer, offset);
        id = (BuildingTradeTerminalSellingRule.Type)temp;
        return offset;
    }

    public static int Encode(BuildingTradeTerminalSupplyRule.Type id, byte[] buffer, int offset)
    {
        return Encode((byte)id, buffer, offset);
    }

    public static int Decode(out BuildingTradeTerminalSupplyRule.Type id, byte[] buffer, int offset)
    {
        byte temp = 0;
        offset = Decode(out temp, buffer, offset);
        id = (BuildingTradeTerminalSupplyRule.Type)temp;
        return offset;
    }

    public static int Encode(BuildingTradeTerminalPurchaseOrder.Type id, byte[] buffer, int offset)
    {
        return Encode((byte)id, buffer, offset);
    }

    public static int Decode(out BuildingTradeTerminalPurchaseOrder.Type id, byte[] buffer, int offset)
    {
        byte temp = 0;
        offset = Decode(out temp, buffer, offset);
        id = (BuildingTradeTerminalPurchaseOrder.Type)temp;
        return offset;
    }

    public static int Encode(BuildingAlliedTradeTerminalContributionRule.Type id, byte[] buffer, int offset)
    {
        return Encode((byte)id, buffer, offset);
    }

    public static int Decode(out BuildingAlliedTradeTerminalContributionRule.Type id, byte[] buffer, int offset)
    {
        byte temp = 0;
        offset = Decode(out temp, buffer, offset);
        id = (BuildingAlliedTradeTerminalContributionRule.Type)temp;
        return offset;
    }

    public static int Encode(BuildingAlliedTradeTerminalWithdrawalOrder.Type id, byte[] buffer, int offset)
    {
        return Encode((byte)id, buffer, offset);
    }

    public static int Decode(out BuildingAlliedTradeTerminalWithdrawalOrder.Type id, byte[] buffer, int offset)
    {
        byte temp = 0;
        offset = Decode(out temp, buffer, offset);
        id = (BuildingAlliedTradeTerminalWithdrawalOrder.Type)temp;
        return offset;
    }

    public static int Encode(BuildingResourceExchangeRequest.Type id, byte[] buffer, int offset)
    {
        return Encode((byte)id, buffer, offset);
    }

    public static int Decode(out BuildingResourceExchangeRequest.Type id, byte[] buffer, int offset)
    {
        byte temp = 0;
        offset = Decode(out temp, buffer, offset);
        id = (BuildingResourceExchangeRequest.Type)temp;
        return offset;
    }

    public static int Encode(MarketContract.Status id, byte[] buffer, int offset)
    {
        return Encode((byte)id, buffer, offset);
    }

    public static int Decode(out MarketContract.Status id, byte[] buffer, int offset)
    {
        byte temp = 0;
        offset = Decode(out temp, buffer, offset);
        id = (MarketContract.Status)temp;
        return offset;
    }

    public static int Encode(TraderReputation id, byte[] buffer, int offset)
    {
        return Encode((byte)id, buffer, offset);
    }

    public static int Decode(out TraderReputation id, byte[] buffer, int offset)
    {
        byte temp = 0;
        offset = Decode(out temp, buffer, offset);
        id = (TraderReputation)temp;
        return offset;
    }

    public static int Encode(TraderTerminalWorkerAction.Type id, byte[] buffer, int offset)
    {
        return Encode((byte)id, buffer, offset);
    }

    public static int Decode(out TraderTerminalWorkerAction.Type id, byte[] buffer, int offset)
    {
        byte temp = 0;
        offset = Decode(out temp, buffer, offset);
        id = (TraderTerminalWorkerAction.Type)temp;
        return offset;
    }

    public static int Encode(AlliedTradeTerminalWorkerAction.Type id, byte[] buffer, int offset)
    {
        return Encode((byte)id, buffer, offset);
    }

    public static int Decode(out AlliedTradeTerminalWorkerAction.Type id, byte[] buffer, int offset)
    {
        byte temp = 0;
        offset = Decode(out temp, buffer, offset);
        id = (AlliedTradeTerminalWorkerAction.Type)temp;
        return offset;
    }

    public static int Encode(BuildingMilitaryData.RepairState id, byte[] buffer, int offset)
    {
        return Encode((byte)id, buffer, offset);
    }

    public static int Decode(out BuildingMilitaryData.RepairState id, byte[] buffer, int offset)
    {
        byte temp = 0;
        offset = Decode(out temp, buffer, offset);
        id = (BuildingMilitaryData.RepairState)temp;
        return offset;
    }

    public static int Encode(BuildingMilitaryData.AttackState id, byte[] buffer, int offset)
    {
        return Encode((byte)id, buffer, offset);
    }

    public static int Decode(out BuildingMilitaryData.AttackState id, byte[] buffer, int offset)
    {
        byte temp = 0;
        offset = Decode(out temp, buffer, offset);
        id = (BuildingMilitaryData.AttackState)temp;
        return offset;
    }

    public static int Encode(BuildingMilitaryData.CaptureState id, byte[] buffer, int offset)
    {
        return Encode((byte)id, buffer, offset);
    }

    public static int Decode(out BuildingMilitaryData.CaptureState id, byte[] buffer, int offset)
    {
        byte temp = 0;
        offset = Decode(out temp, buffer, offset);
        id = (BuildingMilitaryData.CaptureState)temp;
        return offset;
    }

    public static int Encode(ValidityResultType id, byte[] buffer, int offset)
    {
        return Encode((byte)id, buffer, offset);
    }

    public static int Decode(out ValidityResultType id, byte[] buffer, int offset)
    {
        byte temp = 0;
        offset = Decode(out temp, buffer, offset);
        id = (ValidityResultType)temp;
        return offset;
    }

    public static int Encode(BuildingTechResearchProject.State id, byte[] buffer, int offset)
    {
        return Encode((byte)id, buffer, offset);
    }

    public static int Decode(out BuildingTechResearchProject.State id, byte[] buffer, int offset)
    {
        byte temp = 0;
        offset = Decode(out temp, buffer, offset);
        id = (BuildingTechResearchProject.State)temp;
        return offset;
    }

    public static int Encode(Track.State state, byte[] buffer, int offset)
    {
        return Encode((byte)state, buffer, offset);
    }

    public static int Decode(out Track.State state, byte[] buffer, int offset)
    {
        byte temp = 0;
        offset = Decode(out temp, buffer, offset);
        state = (Track.State)temp;
        return offset;
    }

    public static int Encode(Item.PositionChangeMode mode, byte[] buffer, int offset)
    {
        return Encode((byte)mode, buffer, offset);
    }

    public static int Decode(out Item.PositionChangeMode mode, byte[] buffer, int offset)
    {
        byte temp = 0;
        offset = Decode(out temp, buffer, offset);
        mode = (Item.PositionChangeMode)temp;
        return offset;
    }

    /// <summary>
    /// BaseBoatYard.ProductionState and BuildingBoatyardDocksData.ProductionState are separate
    /// types with separate byte-width pairs, despite the shared member name.
    /// </summary>
    public static int Encode(BaseBoatYard.ProductionState id, byte[] buffer, int offset)
    {
        return Encode((byte)id, buffer, offset);
    }

    public static int Decode(out BaseBoatYard.ProductionState id, byte[] buffer, int offset)
    {
        byte temp = 0;
        offset = Decode(out temp, buffer, offset);
        id = (BaseBoatYard.ProductionState)temp;
        return offset;
    }

    public static int Encode(BuildingBoatyardDocksData.ProductionState id, byte[] buffer, int offset)
    {
        return Encode((byte)id, buffer, offset);
    }

    public static int Decode(out BuildingBoatyardDocksData.ProductionState id, byte[] buffer, int offset)
    {
        byte temp = 0;
        offset = Decode(out temp, buffer, offset);
        id = (BuildingBoatyardDocksData.ProductionState)temp;
        return offset;
    }

    public static int Encode(Structure.State state, byte[] buffer, int offset)
    {
        return Encode((byte)state, buffer, offset);
    }

    public static int Decode(out Structure.State state, byte[] buffer, int offset)
    {
        byte temp = 0;
        offset = Decode(out temp, buffer, offset);
        state = (Structure.State)temp;
        return offset;
    }

    public static int Encode(TransportBoat.TargetMode state, byte[] buffer, int offset)
    {
        return Encode((byte)state, buffer, offset);
    }

    public static int Decode(out TransportBoat.TargetMode state, byte[] buffer, int offset)
    {
        byte temp = 0;
        offset = Decode(out temp, buffer, offset);
        state = (TransportBoat.TargetMode)temp;
        return offset;
    }

    public static int Encode(ItemDemandUrgency id, byte[] buffer, int offset)
    {
        return Encode((byte)id, buffer, offset);
    }

    public static int Decode(out ItemDemandUrgency id, byte[] buffer, int offset)
    {
        byte temp = 0;
        offset = Decode(out temp, buffer, offset);
        id = (ItemDemandUrgency)temp;
        return offset;
    }

    public static int Encode(VictoryMedalType id, byte[] buffer, int offset)
    {
        return Encode((byte)id, buffer, offset);
    }

    public static int Decode(out VictoryMedalType id, byte[] buffer, int offset)
    {
        byte temp = 0;
        offset = Decode(out temp, buffer, offset);
        id = (VictoryMedalType)temp;
        return offset;
    }

    /// <summary>
    /// Player and Team each have their own GameplayState enum; both are stored as a single byte.
    /// </summary>
    public static int Encode(Player.GameplayState id, byte[] buffer, int offset)
    {
        return Encode((byte)id, buffer, offset);
    }

    public static int Decode(out Player.GameplayState id, byte[] buffer, int offset)
    {
        byte temp = 0;
        offset = Decode(out temp, buffer, offset);
        id = (Player.GameplayState)temp;
        return offset;
    }

    public static int Encode(Team.GameplayState id, byte[] buffer, int offset)
    {
        return Encode((byte)id, buffer, offset);
    }

    public static int Decode(out Team.GameplayState id, byte[] buffer, int offset)
    {
        byte temp = 0;
        offset = Decode(out temp, buffer, offset);
        id = (Team.GameplayState)temp;
        return offset;
    }

    public static int Encode(SaveGameMeta.GameType id, byte[] buffer, int offset)
    {
        return Encode((byte)id, buffer, offset);
    }

    public static int Decode(out SaveGameMeta.GameType id, byte[] buffer, int offset)
    {
        byte temp = 0;
        offset = Decode(out temp, buffer, offset);
        id = (SaveGameMeta.GameType)temp;
        return offset;
    }

    /// <summary>
    /// HotKeyID stays byte-width, while the KeyCode overload just below uses int.
    /// </summary>
    public static int Encode(HotKeyID id, byte[] buffer, int offset)
    {
        return Encode((byte)id, buffer, offset);
    }

    public static int Decode(out HotKeyID id, byte[] buffer, int offset)
    {
        byte temp = 0;
        offset = Decode(out temp, buffer, offset);
        id = (HotKeyID)temp;
        return offset;
    }

    /// <summary>
    /// KeyCode goes through the int overload rather than byte, so values above 255 round-trip
    /// unchanged; for example, 323 stays 323 where a byte cast would give 67. Its Decode reads an
    /// int to match.
    /// </summary>
    public static int Encode(KeyCode id, byte[] buffer, int offset)
    {
        return Encode((int)id, buffer, offset);
    }

    /// <summary>
    /// Must read an int, because the Encode above writes one; reading a byte here would leave the
    /// rest of the buffer misaligned.
    /// </summary>
    public static int Decode(out KeyCode id, byte[] buffer, int offset)
    {
        int temp = 0;
        offset = Decode(out temp, buffer, offset);
        id = (KeyCode)temp;
        return offset;
    }

    /// <summary>
    /// From here on most overloads are int-width. The exceptions are
    /// GameSettingMapHiddenNaturalResourceTypeVisible and MultiplayerGameSettings.GameType, which
    /// stay byte-width, and ScenarioGame.Type, which is byte-ranged but int-encoded.
    /// </summary>
    public static int Encode(AIPotentialSheepFarmLocation.LimitedReason id, byte[] buffer, int offset)
    {
        return Encode((int)id, buffer, offset);
    }

    public static int Decode(out AIPotentialSheepFarmLocation.LimitedReason id, byte[] buffer, int offset)
    {
        int temp = 0;
        offset = Decode(out temp, buffer, offset);
        id = (AIPotentialSheepFarmLocation.LimitedReason)temp;
        return offset;
    }

    public static int Encode(BuildingStorageData.TemporaryStorageMode id, byte[] buffer, int offset)
    {
        return Encode((int)id, buffer, offset);
    }

    public static int Decode(out BuildingStorageData.TemporaryStorageMode id, byte[] buffer, int offset)
    {
        int temp = 0;
        offset = Decode(out temp, buffer, offset);
        id = (BuildingStorageData.TemporaryStorageMode)temp;
        return offset;
    }

    /// <summary>
    /// The GameSetting overloads in this run all write an int and read an int back, so their whole
    /// underlying range round-trips.
    /// </summary>
    public static int Encode(GameSettingFogOfWar id, byte[] buffer, int offset)
    {
        return Encode((int)id, buffer, offset);
    }

    public static int Decode(out GameSettingFogOfWar id, byte[] buffer, int offset)
    {
        int temp = 0;
        offset = Decode(out temp, buffer, offset);
        id = (GameSettingFogOfWar)temp;
        return offset;
    }

    /// <summary>
    /// Unlike the GameSetting overloads around it, this one is byte-width. Its Decode reads a byte,
    /// so the two must not be mixed with the int-width GameSetting pairs.
    /// </summary>
    public static int Encode(GameSettingMapHiddenNaturalResourceTypeVisible id, byte[] buffer, int offset)
    {
        return Encode((byte)id, buffer, offset);
    }

    public static int Decode(out GameSettingMapHiddenNaturalResourceTypeVisible id, byte[] buffer, int offset)
    {
        byte temp = 0;
        offset = Decode(out temp, buffer, offset);
        id = (GameSettingMapHiddenNaturalResourceTypeVisible)temp;
        return offset;
    }

    public static int Encode(GameSettingTechResearch id, byte[] buffer, int offset)
    {
        return Encode((int)id, buffer, offset);
    }

    public static int Decode(out GameSettingTechResearch id, byte[] buffer, int offset)
    {
        int temp = 0;
        offset = Decode(out temp, buffer, offset);
        id = (GameSettingTechResearch)temp;
        return offset;
    }

    public static int Encode(GameSettingTerritory id, byte[] buffer, int offset)
    {
        return Encode((int)id, buffer, offset);
    }

    public static int Decode(out GameSettingTerritory id, byte[] buffer, int offset)
    {
        int temp = 0;
        offset = Decode(out temp, buffer, offset);
        id = (GameSettingTerritory)temp;
        return offset;
    }

    public static int Encode(GameSettingMarket id, byte[] buffer, int offset)
    {
        return Encode((int)id, buffer, offset);
    }

    public static int Decode(out GameSettingMarket id, byte[] buffer, int offset)
    {
        int temp = 0;
        offset = Decode(out temp, buffer, offset);
        id = (GameSettingMarket)temp;
        return offset;
    }

    public static int Encode(GameSettingFreeConstruction id, byte[] buffer, int offset)
    {
        return Encode((int)id, buffer, offset);
    }

    public static int Decode(out GameSettingFreeConstruction id, byte[] buffer, int offset)
    {
        int temp = 0;
        offset = Decode(out temp, buffer, offset);
        id = (GameSettingFreeConstruction)temp;
        return offset;
    }

    public static int Encode(GameSettingFreeLandRoutes id, byte[] buffer, int offset)
    {
        return Encode((int)id, buffer, offset);
    }

    public static int Decode(out GameSettingFreeLandRoutes id, byte[] buffer, int offset)
    {
        int temp = 0;
        offset = Decode(out temp, buffer, offset);
        id = (GameSettingFreeLandRoutes)temp;
        return offset;
    }

    public static int Encode(GameSettingUnlimitedSpacePorts id, byte[] buffer, int offset)
    {
        return Encode((int)id, buffer, offset);
    }

    public static int Decode(out GameSettingUnlimitedSpacePorts id, byte[] buffer, int offset)
    {
        int temp = 0;
        offset = Decode(out temp, buffer, offset);
        id = (GameSettingUnlimitedSpacePorts)temp;
        return offset;
    }

    public static int Encode(GameSettingUnlimitedMonuments id, byte[] buffer, int offset)
    {
        return Encode((int)id, buffer, offset);
    }

    public static int Decode(out GameSettingUnlimitedMonuments id, byte[] buffer, int offset)
    {
        int temp = 0;
        offset = Decode(out temp, buffer, offset);
        id = (GameSettingUnlimitedMonuments)temp;
        return offset;
    }

    public static int Encode(GameSettingDLC1Enabled id, byte[] buffer, int offset)
    {
        return Encode((int)id, buffer, offset);
    }

    public static int Decode(out GameSettingDLC1Enabled id, byte[] buffer, int offset)
    {
        int temp = 0;
        offset = Decode(out temp, buffer, offset);
        id = (GameSettingDLC1Enabled)temp;
        return offset;
    }

    public static int Encode(GameSettingUnrestrictedElevatedRail id, byte[] buffer, int offset)
    {
        return Encode((int)id, buffer, offset);
    }

    public static int Decode(out GameSettingUnrestrictedElevatedRail id, byte[] buffer, int offset)
    {
        int temp = 0;
        offset = Decode(out temp, buffer, offset);
        id = (GameSettingUnrestrictedElevatedRail)temp;
        return offset;
    }

    public static int Encode(GameSettingFreeResourceCreation id, byte[] buffer, int offset)
    {
        return Encode((int)id, buffer, offset);
    }

    public static int Decode(out GameSettingFreeResourceCreation id, byte[] buffer, int offset)
    {
        int temp = 0;
        offset = Decode(out temp, buffer, offset);
        id = (GameSettingFreeResourceCreation)temp;
        return offset;
    }

    public static int Encode(GameSettingAI id, byte[] buffer, int offset)
    {
        return Encode((int)id, buffer, offset);
    }

    public static int Decode(out GameSettingAI id, byte[] buffer, int offset)
    {
        int temp = 0;
        offset = Decode(out temp, buffer, offset);
        id = (GameSettingAI)temp;
        return offset;
    }

    /// <summary>
    /// BridgeID is stored as an int, so bridge ids above 255 are kept intact.
    /// </summary>
    public static int Encode(BridgeID id, byte[] buffer, int offset)
    {
        return Encode((int)id, buffer, offset);
    }

    public static int Decode(out BridgeID id, byte[] buffer, int offset)
    {
        int temp = 0;
        offset = Decode(out temp, buffer, offset);
        id = (BridgeID)temp;
        return offset;
    }

    /// <summary>
    /// Narrows to byte first and then widens to int, so the int overload always receives a value in
    /// 0–255; a value of 511 would be written as 255.
    /// </summary>
    public static int Encode(ScenarioGame.Type id, byte[] buffer, int offset)
    {
        return Encode((int)(byte)id, buffer, offset);
    }

    /// <summary>
    /// Mirrors the Encode by narrowing the int it reads back to a byte before the cast. An int
    /// outside 0–255 in the buffer, such as 256, therefore decodes as 0.
    /// </summary>
    public static int Decode(out ScenarioGame.Type id, byte[] buffer, int offset)
    {
        int temp = 0;
        offset = Decode(out temp, buffer, offset);
        id = (ScenarioGame.Type)(byte)temp;
        return offset;
    }

    public static int Encode(MultiplayerGameSettings.GameType id, byte[] buffer, int offset)
    {
        return Encode((byte)id, buffer, offset);
    }

    public static int Decode(out MultiplayerGameSettings.GameType id, byte[] buffer, int offset)
    {
        // temp needs no initial value because the out argument of the byte Decode must assign it.
        // The = 0 initialisers in the other Decode methods are overwritten the same way.
        byte temp;
        offset = Decode(out temp, buffer, offset);
        id = (MultiplayerGameSettings.GameType)temp;
        return offset;
    }

    /// <summary>
    /// Both this and the two preset enums after it are int-width on both sides.
    /// </summary>
    public static int Encode(AI2CoordReservationEntry.Type id, byte[] buffer, int offset)
    {
        return Encode((int)id, buffer, offset);
    }

    public static int Decode(out AI2CoordReservationEntry.Type id, byte[] buffer, int offset)
    {
        int temp = 0;
        offset = Decode(out temp, buffer, offset);
        id = (AI2CoordReservationEntry.Type)temp;
        return offset;
    }

    public static int Encode(TechOverrideTechInfo.TechPresetType id, byte[] buffer, int offset)
    {
        return Encode((int)id, buffer, offset);
    }

    public static int Decode(out TechOverrideTechInfo.TechPresetType id, byte[] buffer, int offset)
    {
        int temp = 0;
        offset = Decode(out temp, buffer, offset);
        id = (TechOverrideTechInfo.TechPresetType)temp;
        return offset;
    }

    public static int Encode(BuildingOverrideBuildingInfo.BuildingPresetState id, byte[] buffer, int offset)
    {
        return Encode((int)id, buffer, offset);
    }

    public static int Decode(out BuildingOverrideBuildingInfo.BuildingPresetState id, byte[] buffer, int offset)
    {
        int temp = 0;
        offset = Decode(out temp, buffer, offset);
        id = (BuildingOverrideBuildingInfo.BuildingPresetState)temp;
        return offset;
    }

    /// <summary>
    /// Layout: the DICT_ITEMID_INT_VALUE marker byte, then the entry count through the int
    /// overload, then each key narrowed to one byte followed by its int value. Entries are written
    /// in the dictionary's enumeration order. An empty dictionary writes only the marker and a zero
    /// count, and a null dictionary throws NullReferenceException at dict.Count.
    /// </summary>
    public static int Encode(Dictionary<AI2BuildingPlacementSpec.Type, int> dict, byte[] buffer, int offset)
    {
        // Stored as a raw byte rather than through Encode, so Decode checks it with a plain array
        // read; an offset at or past the buffer end throws IndexOutOfRangeException here.
        buffer[offset++] = DICT_ITEMID_INT_VALUE;
        offset = Encode(dict.Count, buffer, offset);
        foreach (var pair in dict)
        {
            // Keys are narrowed to one byte, so only key values 0–255 round-trip; Decode casts the
            // byte straight back to the key type.
            offset = Encode((byte)pair.Key, buffer, offset);
            offset = Encode(pair.Value, buffer, offset);
        }
        return offset;
    }

    /// <summary>
    /// Reads back the layout of the matching Encode. A wrong marker throws with its position and
    /// the byte found. The position is shown as offset - 1 because offset was already advanced past
    /// the marker, so a bad byte at 40 reports 40. A count of zero or less yields an empty
    /// dictionary, and a repeated key makes Dictionary.Add throw ArgumentException.
    /// </summary>
    public static int Decode(out Dictionary<AI2BuildingPlacementSpec.Type, int> dict, byte[] buffer, int offset)
    {
        if (buffer[offset++] != DICT_ITEMID_INT_VALUE)
            throw new Exception("Expected DICT_ITEMID_INT_VALUE at " + (offset - 1).ToString() + " got '" + buffer[offset - 1] + "'");

        int dictLength = 0;
        offset = Decode(out dictLength, buffer, offset);
        // The result uses AI2BuildingPlacementSpecTypeComparer.instance as its key comparer, so
        // lookups on the decoded dictionary go through that comparer rather than the default one.
        dict = new Dictionary<AI2BuildingPlacementSpec.Type, int>(AI2BuildingPlacementSpecTypeComparer.instance);
        // key and value are reused across iterations; each Decode call overwrites them before Add
        // reads them.
        byte key = 0;
        int value = 0;
        for (int i = 0; i < dictLength; i++)
        {
            offset = Decode(out key, buffer, offset);
            offset = Decode(out value, buffer, offset);
            dict.Add((AI2BuildingPlacementSpec.Type)key, value);
        }
        return offset;
    }

    /// <summary>
    /// Uses the same layout and the same marker as the int-valued dictionary, but each value goes
    /// through the LimitedReason overload. Because the marker is shared, its check only confirms
    /// that a dictionary starts here. The caller has to call the Decode whose value type matches
    /// what was written.
    /// </summary>
    public static int Encode(Dictionary<AI2BuildingPlacementSpec.Type, AI2BuildingPlacementSpec.LimitedReason> dict, byte[] buffer, int offset)
    {
        buffer[offset++] = DICT_ITEMID_INT_VALUE;
        offset = Encode(dict.Count, buffer, offset);
        foreach (var pair in dict)
        {
            offset = Encode((byte)pair.Key, buffer, offset);
            offset = Encode(pair.Value, buffer, offset);
        }
        return offset;
    }

    /// <summary>
    /// Mirrors the Encode above: marker check, count, then a key byte and a LimitedReason value per
    /// entry. value needs no initialiser because the out argument assigns it on each iteration.
    /// </summary>
    public static int Decode(out Dictionary<AI2BuildingPlacementSpec.Type, AI2BuildingPlacementSpec.LimitedReason> dict, byte[] buffer, int offset)
    {
        if (buffer[offset++] != DICT_ITEMID_INT_VALUE)
            throw new Exception("Expected DICT_ITEMID_INT_VALUE at " + (offset - 1).ToString() + " got '" + buffer[offset - 1] + "'");

        int dictLength = 0;
        offset = Decode(out dictLength, buffer, offset);
        dict = new Dictionary<AI2BuildingPlacementSpec.Type, AI2BuildingPlacementSpec.LimitedReason>(AI2BuildingPlacementSpecTypeComparer.instance);
        byte key = 0;
        AI2BuildingPlacementSpec.LimitedReason value;
        for (int i = 0; i < dictLength; i++)
        {
            offset = Decode(out key, buffer, offset);
            offset = Decode(out value, buffer, offset);
            dict.Add((AI2BuildingPlacementSpec.Type)key, value);
        }
        return offset;
    }

    #region FloorTileLayer

    /// <summary>
    /// Writes the FLOORTILELAYER_HEIGHTS_VALUE marker and then exactly 12 heights, each narrowed to
    /// one byte. The array's own length is ignored: fewer than 12 elements throws
    /// IndexOutOfRangeException, and elements past index 11 are not written. Heights outside 0–255
    /// wrap, so -1 becomes 255 and 256 becomes 0.
    /// </summary>
    public static int EncodeFloorTileLayerHeights(int[] ints, byte[] buffer, int offset)
    {
        buffer[offset++] = FLOORTILELAYER_HEIGHTS_VALUE;
        // No count is stored in the stream, so Decode relies on this same fixed 12. Changing it on
        // only one side would shift every read after this block.
        for (int Index = 0, Length = 12; Index < Length; Index++)
            offset = Encode((byte)ints[Index], buffer, offset);
        return offset;
    }

    /// <summary>
    /// Checks the marker, then fills the first 12 slots of the caller's array in place; the array
    /// reference is never replaced. The caller must pass a non-null array with at least 12
    /// elements. Every stored height is the byte read back, so it lies in 0–255. If a read fails
    /// partway through, the earlier slots already hold new values.
    /// </summary>
    public static int DecodeFloorTileLayerHeightsUsingRef(ref int[] ints, byte[] buffer, int offset)
    {
        if (buffer[offset++] != FLOORTILELAYER_HEIGHTS_VALUE)
            throw new Exception("Expected FLOORTILELAYER_HEIGHTS_VALUE at " + (offset - 1).ToString() + " got '" + buffer[offset - 1] + "'");

        byte temp = 0;
        for (int Index = 0, Length = 12; Index < Length; Index++) {
            offset = Decode(out temp, buffer, offset);
            ints[Index] = temp;
        }
        return offset;
    }

    #endregion

    /// <summary>
    /// Writes i as exactly four raw bytes with no marker, least significant byte first on any host.
    /// On big-endian machines the bytes from BitConverter.GetBytes are reversed before copying. For
    /// example, 258 is written as 02 01 00 00. Returns offset + 4, and Buffer.BlockCopy throws
    /// ArgumentException if fewer than four bytes remain.
    /// </summary>
    public static int EncodePure(int i, byte[] buffer, int offset)
    {
        var bytes = BitConverter.GetBytes(i); // 4 bytes for Int32 (32 bits = 4 bytes)
        if (!BitConverter.IsLittleEndian)
            Array.Reverse(bytes);
        Buffer.BlockCopy(bytes, 0, buffer, offset, bytes.Length);
        offset += bytes.Length;
        return offset;
    }

    /// <summary>
    /// Inverse of EncodePure. It copies four bytes from offset into a scratch array and reverses
    /// them on a big-endian host, so BitConverter reads them as little-endian. Bytes 02 01 00 00
    /// decode to 258 and FF FF FF FF to -1. No marker is checked, so reading at the wrong offset
    /// gives a wrong number rather than an exception.
    /// </summary>
    public static int DecodePure(out int i, byte[] buffer, int offset)
    {
        int size = sizeof(int); // 4 bytes for Int32 (32 bits = 4 bytes)
        var temp = new byte[size];
        Buffer.BlockCopy(buffer, offset, temp, 0, size);
        offset += size;
        if (!BitConverter.IsLittleEndian)
            Array.Reverse(temp);
        i = BitConverter.ToInt32(temp, 0);
        return offset;
    }

    #region Special Dict Types

    /// <summary>
    /// Writes only the pairs, eight bytes each (key then value via EncodePure), with no marker and
    /// no count. A dictionary of 3 entries takes 24 bytes, and an empty one writes nothing. The
    /// caller has to record dict.Count elsewhere, because DecodeIntIntDictPure needs it as length.
    /// Pairs appear in the dictionary's enumeration order.
    /// </summary>
    public static int EncodeIntIntDictPure(Dictionary<int, int> dict, byte[] buffer, int offset)
    {
        foreach (var pair in dict) {
            offset = EncodePure(pair.Key, buffer, offset);
            offset = EncodePure(pair.Value, buffer, offset);
        }
        return offset;
    }

    /// <summary>
    /// Reads length pairs of four-byte little-endian ints and returns offset + 8 × length. A length
    /// of zero or less returns an empty dictionary and leaves offset unchanged. A length larger
    /// than the number of pairs written reads on into whatever bytes follow, and a repeated key
    /// makes Add throw ArgumentException.
    /// </summary>
    public static int DecodeIntIntDictPure(out Dictionary<int, int> dict, int length, byte[] buffer, int offset)
    {
        dict = new Dictionary<int, int>();
        for (int Index = 0; Index < length; Index++) {
            int i;
            offset = DecodePure(out i, buffer, offset);
            int j;
            offset = DecodePure(out j, buffer, offset);
            dict.Add(i, j);
        }
        return offset;
    }

    #endregion
}
