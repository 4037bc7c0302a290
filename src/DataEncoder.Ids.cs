public partial class DataEncoder
{
	/// <summary>
	/// Reads one BoatID from buffer at offset by calling the byte overload of Decode and converting
	/// its result. The value leaves through the out parameter and the method returns whatever
	/// position the byte overload reports. Callers assign that position back to their own offset
	/// before reading the next field.
	/// </summary>
	public static int Decode(out BoatID id, byte[] buffer, int offset)
	{
		// The temporary has to be exactly a byte, because an out argument must match the parameter
		// type. Passing the BoatID straight through as out would bind to this same overload and
		// call itself. The initial zero is never read, since the callee must assign an out
		// parameter before it returns normally.
		byte id2 = 0;
		// Any failure, such as a null buffer or an offset past its end, arises inside the byte
		// overload. Nothing here checks for it or catches it.
		offset = Decode(out id2, buffer, offset);
		// The byte-to-enum cast performs no range check. A stored byte that matches no named
		// member still becomes a BoatID; for example, a stored 200 decodes to (BoatID)200 with no
		// error, and any validation is left to the caller.
		id = (BoatID)id2;
		// Returning the new position instead of the value is what makes chaining work, as in
		// offset = Decode(out a, buffer, offset); offset = Decode(out b, buffer, offset);.
		return offset;
	}

	/// <summary>
	/// Writes a BuildingID by converting it to a byte and delegating to the byte overload of
	/// Encode. It returns the position that overload reports, so writes chain the same way reads
	/// do.
	/// </summary>
	public static int Encode(BuildingID id, byte[] buffer, int offset)
	{
		// The (byte) cast steers overload resolution to the byte writer. Without it, Encode(id,
		// buffer, offset) would bind back to this BuildingID overload and recurse until the stack
		// overflows. In the default unchecked context the explicit cast keeps only the low eight
		// bits, so 300 is written as 44 and -1 as 255.
		return Encode((byte)id, buffer, offset);
	}

	/// <summary>
	/// This is the reverse of Encode(BuildingID). A value comes back unchanged only if it fitted in
	/// a byte when written, provided the byte overloads are inverses of each other.
	/// </summary>
	public static int Decode(out BuildingID id, byte[] buffer, int offset)
	{
		byte id2 = 0;
		offset = Decode(out id2, buffer, offset);
		// C# has no implicit conversion between an enum and an integral type, so the explicit cast
		// is required in both directions. That is also why each enum gets its own pair of
		// overloads rather than call sites casting by hand.
		id = (BuildingID)id2;
		return offset;
	}

	/// <summary>
	/// None of these overloads adds a type marker of its own. The reader must therefore call the
	/// Decode overloads in the same order and with the same enum types the writer used.
	/// </summary>
	public static int Encode(FlagID id, byte[] buffer, int offset)
	{
		return Encode((byte)id, buffer, offset);
	}

	/// <summary>
	/// Reading a FlagID where a BuildingID was written raises no error. The same byte is simply
	/// reinterpreted as a FlagID, so a mismatch in field order shows up only as wrong values.
	/// </summary>
	public static int Decode(out FlagID id, byte[] buffer, int offset)
	{
		byte id2 = 0;
		offset = Decode(out id2, buffer, offset);
		id = (FlagID)id2;
		return offset;
	}

	/// <summary>
	/// Each enum costs exactly what the byte overload writes, whatever the enum's declared
	/// underlying type. Widening that underlying type leaves the stored format unchanged, but
	/// values above 255 would then no longer survive a write.
	/// </summary>
	public static int Encode(FloraID id, byte[] buffer, int offset)
	{
		return Encode((byte)id, buffer, offset);
	}

	public static int Decode(out FloraID id, byte[] buffer, int offset)
	{
		// The temporary is left unassigned here, unlike in most neighbouring methods. This is
		// allowed because an out argument needs no prior value, and the behaviour is the same.
		byte id2;
		offset = Decode(out id2, buffer, offset);
		id = (FloraID)id2;
		return offset;
	}

	/// <summary>
	/// ItemID uses the same one-byte layout. The stored form is the numeric value, not the member
	/// name, so renumbering existing ItemID members changes what previously written bytes decode
	/// to.
	/// </summary>
	public static int Encode(ItemID id, byte[] buffer, int offset)
	{
		return Encode((byte)id, buffer, offset);
	}

	/// <summary>
	/// A stored zero decodes to default(ItemID), the enum's zero value, whether or not a member is
	/// declared with that value.
	/// </summary>
	public static int Decode(out ItemID id, byte[] buffer, int offset)
	{
		byte id2 = 0;
		offset = Decode(out id2, buffer, offset);
		id = (ItemID)id2;
		return offset;
	}

	public static int Encode(UtilityID id, byte[] buffer, int offset)
	{
		return Encode((byte)id, buffer, offset);
	}

	/// <summary>
	/// UtilityID, like FloraID, skips initialising the temporary byte. The out contract guarantees
	/// it is assigned before the cast reads it.
	/// </summary>
	public static int Decode(out UtilityID id, byte[] buffer, int offset)
	{
		byte id2;
		offset = Decode(out id2, buffer, offset);
		id = (UtilityID)id2;
		return offset;
	}

	/// <summary>
	/// Nested enum types such as ModEntry.Type are handled exactly like top-level ones. The
	/// conversion depends only on the numeric value, not on where the type is declared.
	/// </summary>
	public static int Encode(ModEntry.Type id, byte[] buffer, int offset)
	{
		return Encode((byte)id, buffer, offset);
	}

	public static int Decode(out ModEntry.Type id, byte[] buffer, int offset)
	{
		byte id2 = 0;
		offset = Decode(out id2, buffer, offset);
		id = (ModEntry.Type)id2;
		return offset;
	}

	/// <summary>
	/// If an enum's values are combined as bits, any combination lying entirely within the low
	/// eight bits round-trips intact. For example, 0x05 is written and read back as 0x05, while a
	/// bit at 0x100 would be dropped by the cast.
	/// </summary>
	public static int Encode(TerritoryOwnershipRequirementType id, byte[] buffer, int offset)
	{
		return Encode((byte)id, buffer, offset);
	}

	public static int Decode(out TerritoryOwnershipRequirementType id, byte[] buffer, int offset)
	{
		byte id2 = 0;
		offset = Decode(out id2, buffer, offset);
		id = (TerritoryOwnershipRequirementType)id2;
		return offset;
	}

	/// <summary>
	/// Each pair here is static and touches nothing but its arguments; no state is held between
	/// calls. Whether two threads can use the same buffer safely depends only on how the callers
	/// share that array.
	/// </summary>
	public static int Encode(LandRouteID id, byte[] buffer, int offset)
	{
		return Encode((byte)id, buffer, offset);
	}

	public static int Decode(out LandRouteID id, byte[] buffer, int offset)
	{
		byte id2 = 0;
		offset = Decode(out id2, buffer, offset);
		id = (LandRouteID)id2;
		return offset;
	}

	/// <summary>
	/// Encode and Decode overloads can share a name across all these enum types because each has a
	/// distinct parameter type. The compiler picks the pair from the static type of the argument,
	/// not from its runtime value.
	/// </summary>
	public static int Encode(RoadBridgeID id, byte[] buffer, int offset)
	{
		return Encode((byte)id, buffer, offset);
	}

	public static int Decode(out RoadBridgeID id, byte[] buffer, int offset)
	{
		byte id2 = 0;
		offset = Decode(out id2, buffer, offset);
		id = (RoadBridgeID)id2;
		return offset;
	}

	public static int Encode(TunnelID id, byte[] buffer, int offset)
	{
		return Encode((byte)id, buffer, offset);
	}

	public static int Decode(out TunnelID id, byte[] buffer, int offset)
	{
		byte id2 = 0;
		offset = Decode(out id2, buffer, offset);
		id = (TunnelID)id2;
		return offset;
	}

	/// <summary>
	/// Because overloads are chosen at compile time, a value held only as System.Enum or object
	/// cannot reach these methods without first being cast to its concrete enum type.
	/// </summary>
	public static int Encode(TunnelSegmentID id, byte[] buffer, int offset)
	{
		return Encode((byte)id, buffer, offset);
	}

	public static int Decode(out TunnelSegmentID id, byte[] buffer, int offset)
	{
		byte id2 = 0;
		offset = Decode(out id2, buffer, offset);
		id = (TunnelSegmentID)id2;
		return offset;
	}

	/// <summary>
	/// The returned offset is the only output position. Callers that discard it and reuse their old
	/// offset will overwrite, or reread, the byte just handled.
	/// </summary>
	public static int Encode(TransportRuleType id, byte[] buffer, int offset)
	{
		return Encode((byte)id, buffer, offset);
	}

	public static int Decode(out TransportRuleType id, byte[] buffer, int offset)
	{
		byte id2 = 0;
		offset = Decode(out id2, buffer, offset);
		id = (TransportRuleType)id2;
		return offset;
	}

	public static int Encode(TransportRuleDirection id, byte[] buffer, int offset)
	{
		return Encode((byte)id, buffer, offset);
	}

	public static int Decode(out TransportRuleDirection id, byte[] buffer, int offset)
	{
		byte id2 = 0;
		offset = Decode(out id2, buffer, offset);
		id = (TransportRuleDirection)id2;
		return offset;
	}

	/// <summary>
	/// A value that the program builds by arithmetic on enum members is written as long as its
	/// numeric result fits in a byte. A result of 256 is stored as 0 in an unchecked context and
	/// reads back as the zero member.
	/// </summary>
	public static int Encode(FloorTileLayer.RoadPathNeighbourStatus id, byte[] buffer, int offset)
	{
		return Encode((byte)id, buffer, offset);
	}

	public static int Decode(out FloorTileLayer.RoadPathNeighbourStatus id, byte[] buffer, int offset)
	{
		byte id2 = 0;
		offset = Decode(out id2, buffer, offset);
		id = (FloorTileLayer.RoadPathNeighbourStatus)id2;
		return offset;
	}

	public static int Encode(FloorDirection id, byte[] buffer, int offset)
	{
		return Encode((byte)id, buffer, offset);
	}

	public static int Decode(out FloorDirection id, byte[] buffer, int offset)
	{
		byte id2 = 0;
		offset = Decode(out id2, buffer, offset);
		id = (FloorDirection)id2;
		return offset;
	}

	/// <summary>
	/// Decoding performs no lookup against the enum's declared members. Enum.IsDefined or similar
	/// must be applied by the caller if unknown values are to be rejected.
	/// </summary>
	public static int Encode(ProjectileID id, byte[] buffer, int offset)
	{
		return Encode((byte)id, buffer, offset);
	}

	public static int Decode(out ProjectileID id, byte[] buffer, int offset)
	{
		byte id2 = 0;
		offset = Decode(out id2, buffer, offset);
		id = (ProjectileID)id2;
		return offset;
	}

	public static int Encode(TrackID id, byte[] buffer, int offset)
	{
		return Encode((byte)id, buffer, offset);
	}

	public static int Decode(out TrackID id, byte[] buffer, int offset)
	{
		byte id2 = 0;
		offset = Decode(out id2, buffer, offset);
		id = (TrackID)id2;
		return offset;
	}

	public static int Encode(TrackLandMode id, byte[] buffer, int offset)
	{
		return Encode((byte)id, buffer, offset);
	}

	public static int Decode(out TrackLandMode id, byte[] buffer, int offset)
	{
		byte id2 = 0;
		offset = Decode(out id2, buffer, offset);
		id = (TrackLandMode)id2;
		return offset;
	}

	/// <summary>
	/// AI2Job.Type follows the same rule as the rest: one byte through the byte overload, with no
	/// transformation beyond the cast.
	/// </summary>
	public static int Encode(AI2Job.Type id, byte[] buffer, int offset)
	{
		return Encode((byte)id, buffer, offset);
	}

	public static int Decode(out AI2Job.Type id, byte[] buffer, int offset)
	{
		byte id2 = 0;
		offset = Decode(out id2, buffer, offset);
		id = (AI2Job.Type)id2;
		return offset;
	}

	public static int Encode(StructureID id, byte[] buffer, int offset)
	{
		return Encode((byte)id, buffer, offset);
	}

	public static int Decode(out StructureID id, byte[] buffer, int offset)
	{
		byte id2 = 0;
		offset = Decode(out id2, buffer, offset);
		id = (StructureID)id2;
		return offset;
	}

	/// <summary>
	/// Several vehicle-related identifier enums each get their own pair, such as TrainEngineID,
	/// TrainHopperID and TrainID. A caller must use the overload whose type matches the field,
	/// because a byte cast to the wrong one raises no error.
	/// </summary>
	public static int Encode(TrainEngineID id, byte[] buffer, int offset)
	{
		return Encode((byte)id, buffer, offset);
	}

	public static int Decode(out TrainEngineID id, byte[] buffer, int offset)
	{
		byte id2 = 0;
		offset = Decode(out id2, buffer, offset);
		id = (TrainEngineID)id2;
		return offset;
	}

	public static int Encode(TrainHopperID id, byte[] buffer, int offset)
	{
		return Encode((byte)id, buffer, offset);
	}

	public static int Decode(out TrainHopperID id, byte[] buffer, int offset)
	{
		byte id2 = 0;
		offset = Decode(out id2, buffer, offset);
		id = (TrainHopperID)id2;
		return offset;
	}

	public static int Encode(TrainID id, byte[] buffer, int offset)
	{
		return Encode((byte)id, buffer, offset);
	}

	public static int Decode(out TrainID id, byte[] buffer, int offset)
	{
		byte id2 = 0;
		offset = Decode(out id2, buffer, offset);
		id = (TrainID)id2;
		return offset;
	}

	public static int Encode(UnitID id, byte[] buffer, int offset)
	{
		return Encode((byte)id, buffer, offset);
	}

	public static int Decode(out UnitID id, byte[] buffer, int offset)
	{
		byte id2 = 0;
		offset = Decode(out id2, buffer, offset);
		id = (UnitID)id2;
		return offset;
	}

	public static int Encode(TechID id, byte[] buffer, int offset)
	{
		return Encode((byte)id, buffer, offset);
	}

	public static int Decode(out TechID id, byte[] buffer, int offset)
	{
		byte id2 = 0;
		offset = Decode(out id2, buffer, offset);
		id = (TechID)id2;
		return offset;
	}

	/// <summary>
	/// Game.NetworkMode is encoded numerically like the identifiers. A reader that later adds
	/// members must keep the existing numbers, or stored values will be reinterpreted.
	/// </summary>
	public static int Encode(Game.NetworkMode id, byte[] buffer, int offset)
	{
		return Encode((byte)id, buffer, offset);
	}

	public static int Decode(out Game.NetworkMode id, byte[] buffer, int offset)
	{
		byte id2 = 0;
		offset = Decode(out id2, buffer, offset);
		id = (Game.NetworkMode)id2;
		return offset;
	}

	public static int Encode(AchievementID id, byte[] buffer, int offset)
	{
		return Encode((byte)id, buffer, offset);
	}

	public static int Decode(out AchievementID id, byte[] buffer, int offset)
	{
		byte id2 = 0;
		offset = Decode(out id2, buffer, offset);
		id = (AchievementID)id2;
		return offset;
	}

	/// <summary>
	/// Writes an Age by its numeric value. Ordering comparisons on decoded values therefore rely on
	/// the numbers, which are preserved only within the byte range.
	/// </summary>
	public static int Encode(Age id, byte[] buffer, int offset)
	{
		return Encode((byte)id, buffer, offset);
	}

	public static int Decode(out Age id, byte[] buffer, int offset)
	{
		byte id2 = 0;
		offset = Decode(out id2, buffer, offset);
		id = (Age)id2;
		return offset;
	}

	public static int Encode(WaterContentFishProviderDataInfo.LocationType id, byte[] buffer, int offset)
	{
		return Encode((byte)id, buffer, offset);
	}

	public static int Decode(out WaterContentFishProviderDataInfo.LocationType id, byte[] buffer, int offset)
	{
		byte id2 = 0;
		offset = Decode(out id2, buffer, offset);
		id = (WaterContentFishProviderDataInfo.LocationType)id2;
		return offset;
	}

	public static int Encode(FishingBoat.TargetMode id, byte[] buffer, int offset)
	{
		return Encode((byte)id, buffer, offset);
	}

	public static int Decode(out FishingBoat.TargetMode id, byte[] buffer, int offset)
	{
		byte id2 = 0;
		offset = Decode(out id2, buffer, offset);
		id = (FishingBoat.TargetMode)id2;
		return offset;
	}

	public static int Encode(Building.Category id, byte[] buffer, int offset)
	{
		return Encode((byte)id, buffer, offset);
	}

	public static int Decode(out Building.Category id, byte[] buffer, int offset)
	{
		byte id2 = 0;
		offset = Decode(out id2, buffer, offset);
		id = (Building.Category)id2;
		return offset;
	}

	public static int Encode(Structure.Category id, byte[] buffer, int offset)
	{
		return Encode((byte)id, buffer, offset);
	}

	public static int Decode(out Structure.Category id, byte[] buffer, int offset)
	{
		byte id2 = 0;
		offset = Decode(out id2, buffer, offset);
		id = (Structure.Category)id2;
		return offset;
	}

	public static int Encode(FloorTileLayer.Type id, byte[] buffer, int offset)
	{
		return Encode((byte)id, buffer, offset);
	}

	public static int Decode(out FloorTileLayer.Type id, byte[] buffer, int offset)
	{
		byte id2 = 0;
		offset = Decode(out id2, buffer, offset);
		id = (FloorTileLayer.Type)id2;
		return offset;
	}

	public static int Encode(Notification.Type id, byte[] buffer, int offset)
	{
		return Encode((byte)id, buffer, offset);
	}

	public static int Decode(out Notification.Type id, byte[] buffer, int offset)
	{
		byte id2 = 0;
		offset = Decode(out id2, buffer, offset);
		id = (Notification.Type)id2;
		return offset;
	}

	public static int Encode(Notification2.Type id, byte[] buffer, int offset)
	{
		return Encode((byte)id, buffer, offset);
	}

	public static int Decode(out Notification2.Type id, byte[] buffer, int offset)
	{
		byte id2 = 0;
		offset = Decode(out id2, buffer, offset);
		id = (Notification2.Type)id2;
		return offset;
	}

	public static int Encode(PortExpeditionId id, byte[] buffer, int offset)
	{
		return Encode((byte)id, buffer, offset);
	}

	public static int Decode(out PortExpeditionId id, byte[] buffer, int offset)
	{
		byte id2 = 0;
		offset = Decode(out id2, buffer, offset);
		id = (PortExpeditionId)id2;
		return offset;
	}

	public static int Encode(MarketItemInfo.AvailabilityType id, byte[] buffer, int offset)
	{
		return Encode((byte)id, buffer, offset);
	}

	public static int Decode(out MarketItemInfo.AvailabilityType id, byte[] buffer, int offset)
	{
		byte id2 = 0;
		offset = Decode(out id2, buffer, offset);
		id = (MarketItemInfo.AvailabilityType)id2;
		return offset;
	}

	public static int Encode(BuildingBaseOffset.Type id, byte[] buffer, int offset)
	{
		return Encode((byte)id, buffer, offset);
	}

	public static int Decode(out BuildingBaseOffset.Type id, byte[] buffer, int offset)
	{
		byte id2 = 0;
		offset = Decode(out id2, buffer, offset);
		id = (BuildingBaseOffset.Type)id2;
		return offset;
	}

	/// <summary>
	/// The parameter names change from here on (defaultMode, state, type), but the behaviour is
	/// identical to the id pairs above.
	/// </summary>
	public static int Encode(BuildingStorageData.DefaultMode defaultMode, byte[] buffer, int offset)
	{
		return Encode((byte)defaultMode, buffer, offset);
	}

	/// <summary>
	/// The temporary is named id here although it holds a DefaultMode value's number. Only its byte
	/// type matters for choosing the overload.
	/// </summary>
	public static int Decode(out BuildingStorageData.DefaultMode defaultMode, byte[] buffer, int offset)
	{
		byte id = 0;
		offset = Decode(out id, buffer, offset);
		defaultMode = (BuildingStorageData.DefaultMode)id;
		return offset;
	}

	public static int Encode(ItemGroupPreset.Type state, byte[] buffer, int offset)
	{
		return Encode((byte)state, buffer, offset);
	}

	public static int Decode(out ItemGroupPreset.Type state, byte[] buffer, int offset)
	{
		byte id = 0;
		offset = Decode(out id, buffer, offset);
		state = (ItemGroupPreset.Type)id;
		return offset;
	}

	public static int Encode(Train.FulfillmentType type, byte[] buffer, int offset)
	{
		return Encode((byte)type, buffer, offset);
	}

	public static int Decode(out Train.FulfillmentType type, byte[] buffer, int offset)
	{
		byte id = 0;
		offset = Decode(out id, buffer, offset);
		type = (Train.FulfillmentType)id;
		return offset;
	}

	/// <summary>
	/// Train.ControlState and TransportBoat.ControlState are distinct types with separate
	/// overloads. They can share numeric values on disk without conflict, because the reader
	/// chooses the type by which overload it calls.
	/// </summary>
	public static int Encode(Train.ControlState state, byte[] buffer, int offset)
	{
		return Encode((byte)state, buffer, offset);
	}

	public static int Decode(out Train.ControlState state, byte[] buffer, int offset)
	{
		byte id = 0;
		offset = Decode(out id, buffer, offset);
		state = (Train.ControlState)id;
		return offset;
	}

	public static int Encode(Boat.NavigationType type, byte[] buffer, int offset)
	{
		return Encode((byte)type, buffer, offset);
	}

	public static int Decode(out Boat.NavigationType type, byte[] buffer, int offset)
	{
		byte id = 0;
		offset = Decode(out id, buffer, offset);
		type = (Boat.NavigationType)id;
		return offset;
	}

	public static int Encode(TransportBoat.FulfillmentType type, byte[] buffer, int offset)
	{
		return Encode((byte)type, buffer, offset);
	}

	public static int Decode(out TransportBoat.FulfillmentType type, byte[] buffer, int offset)
	{
		byte id = 0;
		offset = Decode(out id, buffer, offset);
		type = (TransportBoat.FulfillmentType)id;
		return offset;
	}

	public static int Encode(TransportBoat.ControlState state, byte[] buffer, int offset)
	{
		return Encode((byte)state, buffer, offset);
	}

	public static int Decode(out TransportBoat.ControlState state, byte[] buffer, int offset)
	{
		byte id = 0;
		offset = Decode(out id, buffer, offset);
		state = (TransportBoat.ControlState)id;
		return offset;
	}

	public static int Encode(TutorialObjective.Type type, byte[] buffer, int offset)
	{
		return Encode((byte)type, buffer, offset);
	}

	public static int Decode(out TutorialObjective.Type type, byte[] buffer, int offset)
	{
		byte id = 0;
		offset = Decode(out id, buffer, offset);
		type = (TutorialObjective.Type)id;
		return offset;
	}

	public static int Encode(TerrainCategory type, byte[] buffer, int offset)
	{
		return Encode((byte)type, buffer, offset);
	}

	public static int Decode(out TerrainCategory type, byte[] buffer, int offset)
	{
		byte id = 0;
		offset = Decode(out id, buffer, offset);
		type = (TerrainCategory)id;
		return offset;
	}

	/// <summary>
	/// A colour identifier is stored as its number, like everything else here. The cast keeps
	/// values 0 to 255 exact, for example 12 stays 12.
	/// </summary>
	public static int Encode(PlayerColourId playerColourId, byte[] buffer, int offset)
	{
		return Encode((byte)playerColourId, buffer, offset);
	}

	public static int Decode(out PlayerColourId playerColourId, byte[] buffer, int offset)
	{
		byte id = 0;
		offset = Decode(out id, buffer, offset);
		playerColourId = (PlayerColourId)id;
		return offset;
	}

	/// <summary>
	/// State enums such as Unit.State round-trip the same way. A state read back is whatever number
	/// was stored, even if the running code no longer declares a member for it.
	/// </summary>
	public static int Encode(Unit.State state, byte[] buffer, int offset)
	{
		return Encode((byte)state, buffer, offset);
	}

	public static int Decode(out Unit.State state, byte[] buffer, int offset)
	{
		byte id = 0;
		offset = Decode(out id, buffer, offset);
		state = (Unit.State)id;
		return offset;
	}

	public static int Encode(Flag.State state, byte[] buffer, int offset)
	{
		return Encode((byte)state, buffer, offset);
	}

	public static int Decode(out Flag.State state, byte[] buffer, int offset)
	{
		byte id = 0;
		offset = Decode(out id, buffer, offset);
		state = (Flag.State)id;
		return offset;
	}

	public static int Encode(TerrainId terrainId, byte[] buffer, int offset)
	{
		return Encode((byte)terrainId, buffer, offset);
	}

	public static int Decode(out TerrainId terrainId, byte[] buffer, int offset)
	{
		byte id = 0;
		offset = Decode(out id, buffer, offset);
		terrainId = (TerrainId)id;
		return offset;
	}

	public static int Encode(BiomeId biomeId, byte[] buffer, int offset)
	{
		return Encode((byte)biomeId, buffer, offset);
	}

	public static int Decode(out BiomeId biomeId, byte[] buffer, int offset)
	{
		byte id = 0;
		offset = Decode(out id, buffer, offset);
		biomeId = (BiomeId)id;
		return offset;
	}

	public static int Encode(Player.Type type, byte[] buffer, int offset)
	{
		return Encode((byte)type, buffer, offset);
	}

	public static int Decode(out Player.Type type, byte[] buffer, int offset)
	{
		byte id = 0;
		offset = Decode(out id, buffer, offset);
		type = (Player.Type)id;
		return offset;
	}

	public static int Encode(Building.State state, byte[] buffer, int offset)
	{
		return Encode((byte)state, buffer, offset);
	}

	public static int Decode(out Building.State state, byte[] buffer, int offset)
	{
		byte id = 0;
		offset = Decode(out id, buffer, offset);
		state = (Building.State)id;
		return offset;
	}

	public static int Encode(BuildingProductionData.State state, byte[] buffer, int offset)
	{
		return Encode((byte)state, buffer, offset);
	}

	public static int Decode(out BuildingProductionData.State state, byte[] buffer, int offset)
	{
		byte id = 0;
		offset = Decode(out id, buffer, offset);
		state = (BuildingProductionData.State)id;
		return offset;
	}

	public static int Encode(BuildingTechResearchData.State state, byte[] buffer, int offset)
	{
		return Encode((byte)state, buffer, offset);
	}

	public static int Decode(out BuildingTechResearchData.State state, byte[] buffer, int offset)
	{
		byte id = 0;
		offset = Decode(out id, buffer, offset);
		state = (BuildingTechResearchData.State)id;
		return offset;
	}

	/// <summary>
	/// EntityStorageData.StorageType goes through the byte overload unchanged. Its out-of-range
	/// values behave as described for BoatID: they decode to a plain cast with no error.
	/// </summary>
	public static int Encode(EntityStorageData.StorageType type, byte[] buffer, int offset)
	{
		return Encode((byte)type, buffer, offset);
	}

	public static int Decode(out EntityStorageData.StorageType type, byte[] buffer, int offset)
	{
		byte id = 0;
		offset = Decode(out id, buffer, offset);
		type = (EntityStorageData.StorageType)id;
		return offset;
	}

	public static int Encode(FloorTileLayer.OccupierType type, byte[] buffer, int offset)
	{
		return Encode((byte)type, buffer, offset);
	}

	public static int Decode(out FloorTileLayer.OccupierType type, byte[] buffer, int offset)
	{
		byte id = 0;
		offset = Decode(out id, buffer, offset);
		type = (FloorTileLayer.OccupierType)id;
		return offset;
	}

	public static int Encode(BuildingBaseOffset.AutoAdjustType mode, byte[] buffer, int offset)
	{
		return Encode((byte)mode, buffer, offset);
	}

	public static int Decode(out BuildingBaseOffset.AutoAdjustType mode, byte[] buffer, int offset)
	{
		byte id = 0;
		offset = Decode(out id, buffer, offset);
		mode = (BuildingBaseOffset.AutoAdjustType)id;
		return offset;
	}

	public static int Encode(TimestampAction action, byte[] buffer, int offset)
	{
		return Encode((byte)action, buffer, offset);
	}

	public static int Decode(out TimestampAction action, byte[] buffer, int offset)
	{
		byte id = 0;
		offset = Decode(out id, buffer, offset);
		action = (TimestampAction)id;
		return offset;
	}

	public static int Encode(BuildingActiveNeedsData.SatisfactionState state, byte[] buffer, int offset)
	{
		return Encode((byte)state, buffer, offset);
	}

	public static int Decode(out BuildingActiveNeedsData.SatisfactionState state, byte[] buffer, int offset)
	{
		byte id = 0;
		offset = Decode(out id, buffer, offset);
		state = (BuildingActiveNeedsData.SatisfactionState)id;
		return offset;
	}

	public static int Encode(BuildingActiveNeed.State state, byte[] buffer, int offset)
	{
		return Encode((byte)state, buffer, offset);
	}

	public static int Decode(out BuildingActiveNeed.State state, byte[] buffer, int offset)
	{
		byte id = 0;
		offset = Decode(out id, buffer, offset);
		state = (BuildingActiveNeed.State)id;
		return offset;
	}

	public static int Encode(Item.Category category, byte[] buffer, int offset)
	{
		return Encode((byte)category, buffer, offset);
	}

	public static int Decode(out Item.Category category, byte[] buffer, int offset)
	{
		byte id = 0;
		offset = Decode(out id, buffer, offset);
		category = (Item.Category)id;
		return offset;
	}

	public static int Encode(Flora.Category category, byte[] buffer, int offset)
	{
		return Encode((byte)category, buffer, offset);
	}

	public static int Decode(out Flora.Category category, byte[] buffer, int offset)
	{
		byte id = 0;
		offset = Decode(out id, buffer, offset);
		category = (Flora.Category)id;
		return offset;
	}

	public static int Encode(Flora.ColourPaletteCategory category, byte[] buffer, int offset)
	{
		return Encode((byte)category, buffer, offset);
	}

	public static int Decode(out Flora.ColourPaletteCategory category, byte[] buffer, int offset)
	{
		byte id = 0;
		offset = Decode(out id, buffer, offset);
		category = (Flora.ColourPaletteCategory)id;
		return offset;
	}

	public static int Encode(AI2BuildingPlacementSpec.LimitedReason category, byte[] buffer, int offset)
	{
		return Encode((byte)category, buffer, offset);
	}

	public static int Decode(out AI2BuildingPlacementSpec.LimitedReason category, byte[] buffer, int offset)
	{
		byte id = 0;
		offset = Decode(out id, buffer, offset);
		category = (AI2BuildingPlacementSpec.LimitedReason)id;
		return offset;
	}

	/// <summary>
	/// ConsumptionRate is written as a raw enum number. Nothing here scales or maps it, so the
	/// stored byte equals the value's numeric form whenever that form lies between 0 and 255.
	/// </summary>
	public static int Encode(EntityEnergyConsumptionData.ConsumptionRate consumptionRate, byte[] buffer, int offset)
	{
		return Encode((byte)consumptionRate, buffer, offset);
	}

	public static int Decode(out EntityEnergyConsumptionData.ConsumptionRate consumptionRate, byte[] buffer, int offset)
	{
		byte id = 0;
		offset = Decode(out id, buffer, offset);
		consumptionRate = (EntityEnergyConsumptionData.ConsumptionRate)id;
		return offset;
	}

	public static int Encode(ItemDemandBase.Type type, byte[] buffer, int offset)
	{
		return Encode((byte)type, buffer, offset);
	}

	public static int Decode(out ItemDemandBase.Type type, byte[] buffer, int offset)
	{
		byte id = 0;
		offset = Decode(out id, buffer, offset);
		type = (ItemDemandBase.Type)id;
		return offset;
	}

	public static int Encode(PlayerRelationship.Status status, byte[] buffer, int offset)
	{
		return Encode((byte)status, buffer, offset);
	}

	public static int Decode(out PlayerRelationship.Status status, byte[] buffer, int offset)
	{
		byte id = 0;
		offset = Decode(out id, buffer, offset);
		status = (PlayerRelationship.Status)id;
		return offset;
	}

	public static int Encode(ItemDemandBase.SourceType type, byte[] buffer, int offset)
	{
		return Encode((byte)type, buffer, offset);
	}

	public static int Decode(out ItemDemandBase.SourceType type, byte[] buffer, int offset)
	{
		byte id = 0;
		offset = Decode(out id, buffer, offset);
		type = (ItemDemandBase.SourceType)id;
		return offset;
	}

	public static int Encode(NaturalResourceID id, byte[] buffer, int offset)
	{
		return Encode((byte)id, buffer, offset);
	}

	public static int Decode(out NaturalResourceID id, byte[] buffer, int offset)
	{
		byte id2 = 0;
		offset = Decode(out id2, buffer, offset);
		id = (NaturalResourceID)id2;
		return offset;
	}

	public static int Encode(Game.MiscellaneousCategory id, byte[] buffer, int offset)
	{
		return Encode((byte)id, buffer, offset);
	}

	/// <summary>
	/// This overload converts through int before the enum. The result is the same as a direct cast,
	/// because byte to int is a widening conversion that preserves the value: a stored 9 becomes 9
	/// and then (Game.MiscellaneousCategory)9.
	/// </summary>
	public static int Decode(out Game.MiscellaneousCategory id, byte[] buffer, int offset)
	{
		byte b = 0;
		offset = Decode(out b, buffer, offset);
		id = (Game.MiscellaneousCategory)(int)b;
		return offset;
	}

	public static int Encode(ScenarioDifficulty id, byte[] buffer, int offset)
	{
		return Encode((byte)id, buffer, offset);
	}

	public static int Decode(out ScenarioDifficulty id, byte[] buffer, int offset)
	{
		// The temporary is named difficulty, but it is still the raw byte. The cast on the next
		// line is the only conversion applied.
		byte difficulty = 0;
		offset = Decode(out difficulty, buffer, offset);
		id = (ScenarioDifficulty)difficulty;
		return offset;
	}

	public static int Encode(BuildingMilitaryInteractionLogEntry.Type id, byte[] buffer, int offset)
	{
		return Encode((byte)id, buffer, offset);
	}

	/// <summary>
	/// Like the MiscellaneousCategory reader, this overload widens to int first. The decoded log
	/// entry type equals the stored byte either way.
	/// </summary>
	public static int Decode(out BuildingMilitaryInteractionLogEntry.Type id, byte[] buffer, int offset)
	{
		byte b = 0;
		offset = Decode(out b, buffer, offset);
		id = (BuildingMilitaryInteractionLogEntry.Type)(int)b;
		return offset;
	}

	public static int Encode(AILogic.JobType id, byte[] buffer, int offset)
	{
		return Encode((byte)id, buffer, offset);
	}

	public static int Decode(out AILogic.JobType id, byte[] buffer, int offset)
	{
		byte id2 = 0;
		offset = Decode(out id2, buffer, offset);
		id = (AILogic.JobType)id2;
		return offset;
	}

	/// <summary>
	/// Map-generation settings are stored one byte apiece through these overloads. A settings block
	/// is readable only if its fields are decoded in exactly the order they were encoded.
	/// </summary>
	public static int Encode(MapGenerationSettings.SizeType id, byte[] buffer, int offset)
	{
		return Encode((byte)id, buffer, offset);
	}

	public static int Decode(out MapGenerationSettings.SizeType id, byte[] buffer, int offset)
	{
		byte id2 = 0;
		offset = Decode(out id2, buffer, offset);
		id = (MapGenerationSettings.SizeType)id2;
		return offset;
	}

	public static int Encode(MapGenerationSettings.WaterAmountType id, byte[] buffer, int offset)
	{
		return Encode((byte)id, buffer, offset);
	}

	public static int Decode(out MapGenerationSettings.WaterAmountType id, byte[] buffer, int offset)
	{
		byte id2 = 0;
		offset = Decode(out id2, buffer, offset);
		id = (MapGenerationSettings.WaterAmountType)id2;
		return offset;
	}

	public static int Encode(MapGenerationSettings.NaturalResourceAmountType id, byte[] buffer, int offset)
	{
		return Encode((byte)id, buffer, offset);
	}

	public static int Decode(out MapGenerationSettings.NaturalResourceAmountType id, byte[] buffer, int offset)
	{
		byte id2 = 0;
		offset = Decode(out id2, buffer, offset);
		id = (MapGenerationSettings.NaturalResourceAmountType)id2;
		return offset;
	}

	public static int Encode(MapGenerationSettings.CoastalRocksType id, byte[] buffer, int offset)
	{
		return Encode((byte)id, buffer, offset);
	}

	public static int Decode(out MapGenerationSettings.CoastalRocksType id, byte[] buffer, int offset)
	{
		byte id2 = 0;
		offset = Decode(out id2, buffer, offset);
		id = (MapGenerationSettings.CoastalRocksType)id2;
		return offset;
	}

	public static int Encode(MapGenerationSettings.RunestoneAmountType id, byte[] buffer, int offset)
	{
		return Encode((byte)id, buffer, offset);
	}

	public static int Decode(out MapGenerationSettings.RunestoneAmountType id, byte[] buffer, int offset)
	{
		byte id2 = 0;
		offset = Decode(out id2, buffer, offset);
		id = (MapGenerationSettings.RunestoneAmountType)id2;
		return offset;
	}

	public static int Encode(MapGenerationSettings.TreeAmountType id, byte[] buffer, int offset)
	{
		return Encode((byte)id, buffer, offset);
	}

	public static int Decode(out MapGenerationSettings.TreeAmountType id, byte[] buffer, int offset)
	{
		byte id2 = 0;
		offset = Decode(out id2, buffer, offset);
		id = (MapGenerationSettings.TreeAmountType)id2;
		return offset;
	}

	public static int Encode(MapGenerationSettings.FishAmountType id, byte[] buffer, int offset)
	{
		return Encode((byte)id, buffer, offset);
	}

	public static int Decode(out MapGenerationSettings.FishAmountType id, byte[] buffer, int offset)
	{
		byte id2 = 0;
		offset = Decode(out id2, buffer, offset);
		id = (MapGenerationSettings.FishAmountType)id2;
		return offset;
	}

	/// <summary>
	/// FogOfWar goes through the same single-byte path. Its per-tile cost is whatever the byte
	/// overload writes, with nothing packed together by this wrapper.
	/// </summary>
	public static int Encode(FloorTile.FogOfWar id, byte[] buffer, int offset)
	{
		return Encode((byte)id, buffer, offset);
	}

	public static int Decode(out FloorTile.FogOfWar id, byte[] buffer, int offset)
	{
		byte id2 = 0;
		offset = Decode(out id2, buffer, offset);
		id = (FloorTile.FogOfWar)id2;
		return offset;
	}

	public static int Encode(FloorTileLayer.DetailType id, byte[] buffer, int offset)
	{
		return Encode((byte)id, buffer, offset);
	}

	public static int Decode(out FloorTileLayer.DetailType id, byte[] buffer, int offset)
	{
		byte id2 = 0;
		offset = Decode(out id2, buffer, offset);
		id = (FloorTileLayer.DetailType)id2;
		return offset;
	}

	/// <summary>
	/// ScenarioID values above 255 cannot be represented. In an unchecked context they are
	/// truncated to the low byte when written, so 260 becomes 4 and reads back as (ScenarioID)4.
	/// </summary>
	public static int Encode(ScenarioID id, byte[] buffer, int offset)
	{
		return Encode((byte)id, buffer, offset);
	}

	public static int Decode(out ScenarioID id, byte[] buffer, int offset)
	{
		byte id2 = 0;
		offset = Decode(out id2, buffer, offset);
		id = (ScenarioID)id2;
		return offset;
	}

	public static int Encode(TutorialDialogueID id, byte[] buffer, int offset)
	{
		return Encode((byte)id, buffer, offset);
	}

	public static int Decode(out TutorialDialogueID id, byte[] buffer, int offset)
	{
		byte id2 = 0;
		offset = Decode(out id2, buffer, offset);
		id = (TutorialDialogueID)id2;
		return offset;
	}

	public static int Encode(TutorialActionType id, byte[] buffer, int offset)
	{
		return Encode((byte)id, buffer, offset);
	}

	public static int Decode(out TutorialActionType id, byte[] buffer, int offset)
	{
		byte id2 = 0;
		offset = Decode(out id2, buffer, offset);
		id = (TutorialActionType)id2;
		return offset;
	}

	public static int Encode(EntityEnergyConsumptionData.SupplyState id, byte[] buffer, int offset)
	{
		return Encode((byte)id, buffer, offset);
	}

	/// <summary>
	/// SupplyState is the last of the pairs and behaves like every other: the byte is read, cast
	/// without validation, and the reported position is returned for the next read.
	/// </summary>
	public static int Decode(out EntityEnergyConsumptionData.SupplyState id, byte[] buffer, int offset)
	{
		byte id2 = 0;
		offset = Decode(out id2, buffer, offset);
		id = (EntityEnergyConsumptionData.SupplyState)id2;
		return offset;
	}
}
