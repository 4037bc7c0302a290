/*
 * Defines scenario victory conditions: a base class that holds an optional time limit and energy
 * multiplier, and subclasses that each test one kind of goal against live game state for a player
 * or a team. Each type offers HasMet checks, GetFinalEntity to return an entity tied to the met
 * goal, descriptions built from Lexicon templates, and byte serialisation. Serialise in a subclass
 * writes its own fields first, then calls the base, which appends the time limit and multiplier.
 * Deserialise reads in that same order and skips fields the loaded bundle version predates.
 * Measurement info scores a player by cash, and three comparers compare enum ids by value and hash
 * them by their integer value.
 */
using System;
using System.Collections.Generic;

public class ScenarioVictoryConditionInfo : IExtSerialisable
{
    public ScenarioVictoryID typeId;

    /// <summary>
    /// Optional time limit. Value of -1 means no time limit.   
    /// </summary>
    public int               timeLimitTicks           = -1;

    /// <summary>
    /// Optional overriding of energy generation rate.
    /// </summary>
    public float             energyGenerationMultipler = -1f;

    /// <summary>
    /// Round-trips the victory type through a byte, so the id can be written and read as a single
    /// type byte.
    /// </summary>
    public byte  byteTypeId
    {
        get
        {
            return (byte)typeId;
        }
        set
        {
            this.typeId = (ScenarioVictoryID)value;
        }
    }

    /// <summary>
    /// Not read: the loader publishes the save's version as
    /// SaveGameManager.currentDeserialiseBundleVersion, which Deserialise tests to skip fields that
    /// older bundles do not contain.
    /// </summary>
    public static int  currentDeserialiseBundleVersion;


    /// <summary>
    /// The base returns null; only subclasses that override Clone produce a copy. Each copy carries
    /// over the time limit and the multiplier as well as its own fields.
    /// </summary>
    public virtual ScenarioVictoryConditionInfo  Clone()
    {
        return null;
    }

    /// <summary>
    /// The base never counts a condition as met; each subclass decides by overriding.
    /// </summary>
    public virtual bool  HasMet(Player player)
    {
        return false;
    }

    /// <summary>
    /// The team check also defaults to false. Subclasses without an override therefore can never be
    /// met by a team.
    /// </summary>
    public virtual bool  HasMet(Team team)
    {
        return false;
    }
    /// <summary>
    /// Returns null unless a subclass picks an entity linked to the met condition.
    /// </summary>
    public virtual Entity  GetFinalEntity(Player player)
    {
        return null;
    }

    /// <summary>
    /// Any value of -1 or below means no limit and yields an empty string; 0 or more yields a
    /// phrase with a leading space, so callers can append it directly.
    /// </summary>
    protected string  GetTimeLimitDescription()
    {
        if (timeLimitTicks <= -1)
        {
            return "";
        }

        return " within " + timeLimitTicks.FormatGameTimeRoundedWordy();
    }

    public virtual string  GetShortDescription()
    {
        return "";
    }

    public virtual string  GetDescription(bool useEnglishOverride = false)
    {
        return "";
    }		

    /// <summary>
    /// Uses the default-language description, since GetDescription is called with no override flag.
    /// </summary>
    public override string  ToString()
    {
        return this.GetDescription();
    }

    /// <summary>
    /// Runs after a subclass has written its own fields. It appends the time limit and then the
    /// multiplier.
    /// </summary>
    public virtual int  Serialise(byte[] buffer, int offset)
    {
            offset = DataEncoder.Encode(timeLimitTicks, buffer, offset);
            offset = DataEncoder.Encode(energyGenerationMultipler, buffer, offset);
        return offset;
    }

    /// <summary>
    /// Reads the two base fields in the same order Serialise writes them.
    /// </summary>
    public virtual int  Deserialise(byte[] buffer, int offset)
    {
        offset = DataEncoder.Decode(out timeLimitTicks, buffer, offset);

        // The energy multiplier is only read from bundles at version 20 or later. Older data keeps
        // the default of -1.
        if (SaveGameManager.currentDeserialiseBundleVersion >= 20)
        {
            offset = DataEncoder.Decode(out energyGenerationMultipler, buffer, offset);
        }

        return offset;
    }
}
/// <summary>
/// Met when the player owns at least amount boats of boatTypeId. No constructor sets typeId here,
/// so it stays at whatever value it is given.
/// </summary>
public class ScenarioVictoryConstructBoatsInfo : ScenarioVictoryConditionInfo
{
    public int     amount = 1;
    public BoatID  boatTypeId;

    /// <summary>
    /// Counts matching boats and stops as soon as the count reaches amount. Example: with amount 2
    /// and boats of types X, Y, X, the count reaches 2 at the third boat, which returns true. An
    /// empty boat list gives false.
    /// </summary>
    public override bool  HasMet(Player player)
    {
        int constructedAmount = 0;
        foreach (Boat boat in player.boats)
        {
            if (boat.typeId == this.boatTypeId)
            {
                constructedAmount++;
            }

            if (constructedAmount >= this.amount)
            {
                return true;
            }
        }

        return false;
    }

    public override Entity  GetFinalEntity(Player player)
    {
        if (HasMet(player) == true)
        {
            // Walks the list from the end, so the last matching boat in list order is returned.
            for (int i = player.boats.Count; i-- > 0; )
            {
                if (player.boats[i].typeId == this.boatTypeId)
                {
                    return player.boats[i];
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Fills the &lt;amount&gt; and &lt;building&gt; placeholders. The boat name is singular when
    /// amount is 1 and plural for any other amount.
    /// </summary>
    public override string  GetDescription(bool useEnglishOverride = false)
    {
        if (this.amount == 1)
        {
			return Lexicon.GetDescription(this.typeId, useEnglishOverride).Replace("<amount>", amount.ToString()).Replace("<building>", this.boatTypeId.ToName());
		}
        else
        {
			return Lexicon.GetDescription(this.typeId, useEnglishOverride).Replace("<amount>", amount.ToString()).Replace("<building>", Lexicon.GetPluralName(this.boatTypeId));
        }
	}

    public override int  Serialise(byte[] buffer, int offset)
    {
            offset = DataEncoder.Encode(this.boatTypeId, buffer, offset);
            offset = DataEncoder.Encode(this.amount, buffer, offset);
        return base.Serialise(buffer, offset);
    }

    public override int  Deserialise(byte[] buffer, int offset)
    {
        offset = DataEncoder.Decode(out boatTypeId, buffer, offset);
        offset = DataEncoder.Decode(out amount, buffer, offset);
        // An amount below 1 is raised to 1, so a stored 0 or negative value needs at least one
        // boat.
        if( amount < 1 )    amount = 1;

        return base.Deserialise(buffer, offset);
    }
}
/// <summary>
/// Met when at least amount finished buildings of buildingTypeId exist, for one player or summed
/// over a team.
/// </summary>
public class ScenarioVictoryConstructBuildingsInfo : ScenarioVictoryConditionInfo
{
    public BuildingID buildingTypeId = BuildingID.Monument_Large;
    /// <summary>
    /// Age._NONE means no age is shown in the description.
    /// </summary>
    public Age        buildingAge    = Age._NONE;
    public int        amount         = 1;

    public ScenarioVictoryConstructBuildingsInfo()
    {
        this.typeId = ScenarioVictoryID.Construct_Building;
    }

    public override ScenarioVictoryConditionInfo  Clone()
    {
        ScenarioVictoryConstructBuildingsInfo newObj = new ScenarioVictoryConstructBuildingsInfo();
        newObj.buildingTypeId = this.buildingTypeId;
        newObj.buildingAge    = this.buildingAge;
        newObj.amount         = this.amount;
        newObj.timeLimitTicks = this.timeLimitTicks;
        newObj.energyGenerationMultipler = this.energyGenerationMultipler;
        return newObj;
    }

    /// <summary>
    /// The early check for the key prevents the dictionary lookup below from throwing for a
    /// building type the player has never had.
    /// </summary>
    public override bool  HasMet(Player player)
    {
        if (player.buildingsDict.ContainsKey(this.buildingTypeId) == false)
        {
            return false;
        }

        int constructedAmount = 0;
        foreach (Building building in player.buildingsDict[this.buildingTypeId])
        {
            // A building counts only when it is not under construction, not being deconstructed
            // and not destroyed.
            if (building.IsUnderConstruction() == false &&
                building.IsUnderDeconstruction() == false &&
                building.isDestroyed == false)
                constructedAmount++;
        }

        return constructedAmount >= this.amount;
    }

    /// <summary>
    /// Sums finished buildings over every team member. Example: with amount 3, if one player has 2
    /// finished and another has 1 finished plus 1 under construction, the total is 3 and the
    /// condition is met.
    /// </summary>
    public override bool  HasMet(Team team)
    {
        int constructedAmount = 0;

        foreach( Player player in team.players )
        {
            List<Building> buildings;
            if (player.buildingsDict.TryGetValue(this.buildingTypeId, out buildings) == false)
                continue;

            foreach (Building building in buildings)
            {
                if (building.IsUnderConstruction() == false &&
                    building.IsUnderDeconstruction() == false &&
                    building.isDestroyed == false)
                    constructedAmount++;
            }
        }

        return constructedAmount >= this.amount;
    }

    /// <summary>
    /// For teams, the caller's own latest finished building is preferred, then the latest from the
    /// first teammate in team order that has one. Only finished buildings count, as in HasMet.
    /// </summary>
    public override Entity  GetFinalEntity(Player player)
    {
        // Uses the same test HasMet applies, so the building returned is one that counted towards
        // the goal.
        Predicate<Building> isFinished = building => building.IsUnderConstruction() == false && building.IsUnderDeconstruction() == false && building.isDestroyed == false;
        if (player.team != null)
        {
            if (HasMet(player.team) == true)
            {
                List<Building> playerBuildings;
                // Exists is checked first because FindLast returns null when no building matches.
                if (player.buildingsDict.TryGetValue(this.buildingTypeId, out playerBuildings) && playerBuildings.Exists(isFinished))
                {
                    return playerBuildings.FindLast(isFinished);
                }
                
                // Walks the team in order and returns the first teammate's last finished building.
                // The caller is part of this walk too, but the caller's case was already settled
                // above.
                foreach( Player teamPlayer in player.team.players )
                {
                    List<Building> otherPlayerBuildings;
                    if( teamPlayer.buildingsDict.TryGetValue(buildingTypeId, out otherPlayerBuildings) )
                    {
                        if (otherPlayerBuildings.Exists(isFinished))
                        {
                            return otherPlayerBuildings.FindLast(isFinished);
                        }
                    }
                }
            }
        }
        else
        {
            if (HasMet(player) == true)
            {
                // Indexing directly is possible only because HasMet returned true, which proves
                // the key is present.
                List<Building> playerBuildings = player.buildingsDict[this.buildingTypeId];
                if (playerBuildings.Count > 0)
                {
                    return playerBuildings.FindLast(isFinished);
                }
            }
        }
        return null;
    }

    public override string  GetDescription(bool useEnglishOverride = false)
    {
        if (this.amount == 1)
        {
			// A set age is wrapped in spaces before the building name. The singular name is used
			// only when amount is 1.
			return Lexicon.GetDescription(this.typeId, useEnglishOverride).Replace("<amount>", "{0}".FormatString(amount.ToString())).Replace("<building>", (buildingAge != Age._NONE ? " {0} ".FormatString(buildingAge.ToShort()) : "") + Lexicon.GetName(this.buildingTypeId));
		}
        else
        {
			return Lexicon.GetDescription(this.typeId, useEnglishOverride).Replace("<amount>", "{0}".FormatString(amount.ToString())).Replace("<building>", (buildingAge != Age._NONE ? " {0} ".FormatString(buildingAge.ToShort()) : "") + Lexicon.GetPluralName(this.buildingTypeId));
        }
	}

    /// <summary>
    /// Writes the building type, the age and the amount, then the base fields. Deserialise must
    /// follow this order.
    /// </summary>
    public override int  Serialise(byte[] buffer, int offset)
    {
            offset = DataEncoder.Encode(this.buildingTypeId, buffer, offset);
            offset = DataEncoder.Encode(this.buildingAge, buffer, offset);
            offset = DataEncoder.Encode(this.amount, buffer, offset);
        return base.Serialise(buffer, offset);
    }

    public override int  Deserialise(byte[] buffer, int offset)
    {
        offset = DataEncoder.Decode(out buildingTypeId, buffer, offset);
        // Bundles before version 1370 hold no age. The field then keeps its current value, which
        // is Age._NONE on a new instance.
        if (SaveGameManager.currentDeserialiseBundleVersion >= 1370)
        {
            offset = DataEncoder.Decode(out buildingAge, buffer, offset);
        }

        offset = DataEncoder.Decode(out amount, buffer, offset);
        // As in the boat goal, amounts below 1 are clamped to 1.
        if( amount < 1 )    amount = 1;

        return base.Deserialise(buffer, offset);
    }
}
/// <summary>
/// Met when no opponent, or no other team, is still in the Playing state.
/// </summary>
public class ScenarioVictoryDominationInfo : ScenarioVictoryConditionInfo
{
    public int numPlayersToDefeat = -1;

    public ScenarioVictoryDominationInfo()
    {
        this.typeId = ScenarioVictoryID.Domination;
    }

    public override ScenarioVictoryConditionInfo  Clone()
    {
        ScenarioVictoryDominationInfo newObj = new ScenarioVictoryDominationInfo();
        newObj.numPlayersToDefeat = this.numPlayersToDefeat;
        newObj.timeLimitTicks     = this.timeLimitTicks;
        newObj.energyGenerationMultipler = this.energyGenerationMultipler;
        return newObj;
    }

    /// <summary>
    /// Returns false as soon as one other player is still Playing. If there are no other players,
    /// the condition is met at once.
    /// </summary>
    public override bool  HasMet(Player player)
    {
        List<Player> otherPlayers = Game.instance.playerManager.GetOtherPlayers(player);
        for (int i = otherPlayers.Count; i-- > 0; )
        {
            if (otherPlayers[i].gameplayState == Player.GameplayState.Playing)
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Compares every team other than the given one. Defeated or otherwise finished teams do not
    /// block the result.
    /// </summary>
    public override bool  HasMet(Team team)
    {
        foreach (Team otherTeam in Game.instance.playerManager.teams)
        {
            if (otherTeam != team && otherTeam.gameplayState == Player.GameplayState.Playing)
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Picks the opponent who was defeated most recently without conceding and returns that
    /// player's headquarters. Otherwise it falls back to the base, which returns null.
    /// </summary>
    public override Entity  GetFinalEntity(Player player)
    {
        List<Player> otherPlayers = Game.instance.playerManager.GetOtherPlayers(player);
        int          i            = otherPlayers.Count;
        Player       lastPlayer   = null;
        int          lastTick     = 0;
        while (i-- > 0)
        {
            Player otherPlayer = otherPlayers[i];
            UnityEngine.Debug.LogFormat("-----otherPlayer.gameplayState: {0}, didConcede: {1}", otherPlayer.gameplayState, otherPlayer.didConcede);
            // The comparison is strict and lastTick starts at 0. So a completion tick of 0 is
            // never chosen, and on equal ticks the player met first (the highest index) is kept.
            if (otherPlayer.gameplayState == Player.GameplayState.Defeated && otherPlayer.didConcede == false && otherPlayer.gameCompleteData.gameCompleteTick > lastTick)
            {
                lastTick   = otherPlayer.gameCompleteData.gameCompleteTick;
                lastPlayer = otherPlayer;
            }
        }

        if (lastPlayer != null)
        {
            return lastPlayer.headquarters;
        }

        return base.GetFinalEntity(player);
    }

    public override string  GetDescription(bool useEnglishOverride = false)
    {
		return Lexicon.GetDescription(this.typeId, useEnglishOverride);
	}

    public override int  Serialise(byte[] buffer, int offset)
    {
        offset = DataEncoder.Encode(numPlayersToDefeat, buffer, offset);
        return base.Serialise(buffer, offset);
    }

    public override int  Deserialise(byte[] buffer, int offset)
    {
        offset = DataEncoder.Decode(out numPlayersToDefeat, buffer, offset);

        return base.Deserialise(buffer, offset);
    }
}
/// <summary>
/// Met when the player has supplied at least the required quantity of every listed item.
/// </summary>
public class ScenarioVictoryFulfilMarketContractsInfo : ScenarioVictoryConditionInfo
{
    public List<ItemStack> itemStacks = new List<ItemStack>();

    public ScenarioVictoryFulfilMarketContractsInfo()
    {
        this.typeId = ScenarioVictoryID.Fulfil_Supply_Task;
    }

    /// <summary>
    /// Stops at the first short item. An empty itemStacks list has nothing to check, so it counts
    /// as met.
    /// </summary>
    public override bool  HasMet(Player player)
    {
        bool     isIncomplete = false;
        foreach (ItemStack itemStack in itemStacks)
        {
            int itemsOrdered;
            // A missing item leaves itemsOrdered at 0. Example: with stacks X:10 and Y:5 and
            // supplied amounts {X:12}, Y reads as 0, which is below 5, so the result is false.
            player.tradeTerminalItemSuppliedDict.TryGetValue(itemStack.itemTypeId, out itemsOrdered);
            if (itemsOrdered < itemStack.quantity)
            {
                isIncomplete = true;
                break;
            }
        }

        return isIncomplete == false;
    }

    /// <summary>
    /// Returns the player's last space port in list order, or null if the player has none.
    /// </summary>
    public override Entity  GetFinalEntity(Player player)
    {
        List<Building> spacePorts;
        if (player.buildingsDict.TryGetValue(BuildingID.Space_Port, out spacePorts) && spacePorts != null)
        {
            if (spacePorts.Count > 0)
            {
                return spacePorts[spacePorts.Count - 1];
            }
        }
        return null;
    }

    public override string  GetDescription(bool useEnglishOverride = false)
    {
		return Lexicon.GetDescription(this.typeId, useEnglishOverride);
	}

    public override int  Serialise(byte[] buffer, int offset)
    {
            offset = DataEncoder.EncodeList<ItemStack>(itemStacks, buffer, offset);
        return base.Serialise(buffer, offset);
    }

    public override int  Deserialise(byte[] buffer, int offset)
    {
            // Bundles before version 1652 hold no item list. It then keeps its current value, an
            // empty list on a new instance.
            if (SaveGameManager.currentDeserialiseBundleVersion >= 1652)
            {
                offset = DataEncoder.DecodeList<ItemStack>(out itemStacks, buffer, offset);
            }

        return base.Deserialise(buffer, offset);
    }
}
/// <summary>
/// Met when enough flora of one id stand at least partly on tiles owned by the player. Only the
/// FLORA entity type is handled; any other type gives false.
/// </summary>
public class ScenarioVictoryHoldEntityInTerritoryInfo : ScenarioVictoryConditionInfo
{
    public EntityInfo.Type entityType;
    public int             entityTypeId;
    public int             amount = 1;

    public override bool  HasMet(Player player)
    {
        int ownedAmount = 0;
        List<Flora> floras;
        if (this.entityType == EntityInfo.Type.FLORA && Game.instance.TryGetFlorasById((FloraID)this.entityTypeId, out floras) == true)
        {
            foreach (Flora flora in floras)
            {
                // A flora counts once, as soon as any one of its additional base layers lies on an
                // owned tile. The break stops it being counted again for its other layers.
                foreach (FloorTileLayer layer in flora.occupierData.additionalBaseLayers)
                {
                    if (layer.parentTile.owner == player)
                    {
                        ownedAmount++;
                        break;
                    }
                }

                // The check follows each flora, so the scan ends as soon as amount is reached.
                if (ownedAmount >= this.amount)
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Returns the first flora of that id with any layer on a tile the player owns. It does this
    /// without comparing against amount.
    /// </summary>
    public override Entity  GetFinalEntity(Player player)
    {
        List<Flora> floras;
        if (this.entityType == EntityInfo.Type.FLORA && Game.instance.TryGetFlorasById((FloraID)this.entityTypeId, out floras) == true)
        {
            foreach (Flora flora in floras)
            {
                foreach (FloorTileLayer layer in flora.occupierData.additionalBaseLayers)
                {
                    if (layer.parentTile.owner == player)
                    {
                        return flora;
                    }
                }
            }
        }

        return null;
    }

    public override string  GetDescription(bool useEnglishOverride = false)
    {
		return Lexicon.GetDescription(this.typeId, useEnglishOverride).Replace("<amount>", amount.ToString());
	}

    public override int  Serialise(byte[] buffer, int offset)
    {
            offset = DataEncoder.Encode(this.entityType, buffer, offset);
            offset = DataEncoder.Encode(this.entityTypeId, buffer, offset);
            offset = DataEncoder.Encode(this.amount, buffer, offset);
        return base.Serialise(buffer, offset);
    }

    public override int  Deserialise(byte[] buffer, int offset)
    {
        offset = DataEncoder.Decode(out entityType, buffer, offset);
        offset = DataEncoder.Decode(out entityTypeId, buffer, offset);
        offset = DataEncoder.Decode(out amount, buffer, offset);

        return base.Deserialise(buffer, offset);
    }
}
/// <summary>
/// Equality is plain enum equality, and the hash is the integer value of the id, so equal ids
/// always share a hash.
/// </summary>
public class ScenarioVictoryIDComparer : IEqualityComparer<ScenarioVictoryID>
{
    public static ScenarioVictoryIDComparer instance = new ScenarioVictoryIDComparer();

    public bool  Equals(ScenarioVictoryID x, ScenarioVictoryID y)
    {
        return x == y;
    }

    public int  GetHashCode(ScenarioVictoryID x)
    {
        return (int)x;
    }
}
/// <summary>
/// Only stores and serialises a list of item stacks. The base HasMet and GetFinalEntity still
/// apply, so it is never met and has no final entity.
/// </summary>
public class ScenarioVictoryItemHoarderInfo : ScenarioVictoryConditionInfo
{
    public List<ItemStack> itemTypeIds;

    public override int  Serialise(byte[] buffer, int offset)
    {
            offset = DataEncoder.EncodeList<ItemStack>(itemTypeIds, buffer, offset);

        return base.Serialise(buffer, offset);
    }

    public override int  Deserialise(byte[] buffer, int offset)
    {
            offset = DataEncoder.DecodeList<ItemStack>(out itemTypeIds, buffer, offset);

        return base.Deserialise(buffer, offset);
    }
}
/// <summary>
/// Adds no HasMet override, so both checks return the base result of false. Only the id, the time
/// limit and the multiplier are stored.
/// </summary>
public class ScenarioVictoryMostCashMoneyInfo : ScenarioVictoryConditionInfo
{
    public ScenarioVictoryMostCashMoneyInfo()
    {
        this.typeId = ScenarioVictoryID.Most_Cash_Money;
    }

    public override ScenarioVictoryConditionInfo  Clone()
    {
        ScenarioVictoryMostCashMoneyInfo newObj = new ScenarioVictoryMostCashMoneyInfo();
        newObj.timeLimitTicks = this.timeLimitTicks;
        newObj.energyGenerationMultipler = this.energyGenerationMultipler;
        return newObj;
    }

    public override string  GetDescription(bool useEnglishOverride = false)
    {
		return Lexicon.GetDescription(this.typeId, useEnglishOverride);
	}

    public override int  Serialise(byte[] buffer, int offset)
    {
        return base.Serialise(buffer, offset);
    }

    public override int  Deserialise(byte[] buffer, int offset)
    {
        return base.Deserialise(buffer, offset);
    }
}
/// <summary>
/// Like the cash-money goal, it relies on the base checks and serialises no fields of its own.
/// </summary>
public class ScenarioVictoryMostVictoryPointsInfo : ScenarioVictoryConditionInfo
{

    public ScenarioVictoryMostVictoryPointsInfo()
    {
        this.typeId = ScenarioVictoryID.Most_Victory_Points;
    }

    public override ScenarioVictoryConditionInfo Clone()
    {
        ScenarioVictoryMostVictoryPointsInfo newObj = new ScenarioVictoryMostVictoryPointsInfo();
        newObj.timeLimitTicks = this.timeLimitTicks;
        newObj.energyGenerationMultipler = this.energyGenerationMultipler;
        return newObj;
    }

    public override string GetDescription(bool useEnglishOverride = false)
    {
        return Lexicon.GetDescription(this.typeId, useEnglishOverride);
    }

    public override int Serialise(byte[] buffer, int offset)
    {
        return base.Serialise(buffer, offset);
    }

    public override int Deserialise(byte[] buffer, int offset)
    {
        return base.Deserialise(buffer, offset);
    }
}

/// <summary>
/// Met only when every crashed colony ship in the game is being recovered by this player.
/// </summary>
public class ScenarioVictoryRecoverCrashedColonyShipInfo : ScenarioVictoryConditionInfo
{
    public override bool  HasMet(Player player)
    {
        bool     hasUnrecoveredShip = false;
        List<Flora> crashedColonyShips;
        if (Game.instance.TryGetFlorasById(FloraID.Crashed_Colony_Ship, out crashedColonyShips) == true)
        {
            foreach (Flora flora in crashedColonyShips)
            {
                CrashedColonyShip crashedColonyShip = flora as CrashedColonyShip;
                // Any ship with no recovering player, or with a different one, marks the goal as
                // unmet. The loop does not stop early.
                if (crashedColonyShip.recoveringPlayer == null || crashedColonyShip.recoveringPlayer != player)
                {
                    hasUnrecoveredShip = true;
                }
            }
        }


        // When no crashed colony ships exist at all, the lookup fails and the goal counts as met.
        return hasUnrecoveredShip == false;
    }

    /// <summary>
    /// Returns the first crashed ship whose recovering player is this player.
    /// </summary>
    public override Entity  GetFinalEntity(Player player)
    {
        List<Flora> floras;
        if (Game.instance.TryGetFlorasById(FloraID.Crashed_Colony_Ship, out floras) == true)
        {
            foreach (Flora flora in floras)
            {
                if ((flora as CrashedColonyShip).recoveringPlayer == player)
                {
                    return flora;
                }
            }
        }

        return null;
    }

    public override string  GetDescription(bool useEnglishOverride = false)
    {
		return Lexicon.GetDescription(this.typeId, useEnglishOverride);
	}
    public override int Serialise(byte[] buffer, int offset)
    {
        return base.Serialise(buffer, offset);
    }

    public override int Deserialise(byte[] buffer, int offset)
    {
        return base.Deserialise(buffer, offset);
    }

}
/// <summary>
/// Met once the player has researched techId.
/// </summary>
public class ScenarioVictoryResearchedTechInfo : ScenarioVictoryConditionInfo
{
    public TechID techId;

    public override bool  HasMet(Player player)
    {
        return player.HasResearchedTech(techId);
    }

    /// <summary>
    /// Returns the headquarters whether or not the tech has been researched.
    /// </summary>
    public override Entity  GetFinalEntity(Player player)
    {
        return player.headquarters;
    }

    public override string  GetDescription(bool useEnglishOverride = false)
    {
        return Lexicon.GetDescription(this.typeId, useEnglishOverride).Replace("<tech>", this.techId.ToName());
	}

    public override int  Serialise(byte[] buffer, int offset)
    {
            offset = DataEncoder.Encode(this.techId, buffer, offset);
        return base.Serialise(buffer, offset);
    }

    public override int  Deserialise(byte[] buffer, int offset)
    {
        offset = DataEncoder.Decode(out techId, buffer, offset);

        return base.Deserialise(buffer, offset);

    }
}
/// <summary>
/// Met when the player's storage buildings together hold at least amount of itemTypeId.
/// </summary>
public class ScenarioVictoryResourceStorageInfo : ScenarioVictoryConditionInfo
{
    public int      amount = 1;
    public ItemID itemTypeId;

    /// <summary>
    /// Keeps a running total across storages and stops once it reaches amount. Example: with amount
    /// 100 and storages holding 40 and then 70, the total is 110 at the second storage, which
    /// returns true.
    /// </summary>
    public override bool  HasMet(Player player)
    {
        int hasAmount = 0;
        foreach( BuildingStorageData storageData in player.buildingStorageDatas )
        {
            hasAmount += storageData.GetStoredAmountOfItem(this.itemTypeId);
            if (hasAmount >= this.amount)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Repeats the running total and returns the building of the storage at which the total first
    /// reaches amount. In the example above, that is the second storage.
    /// </summary>
    public override Entity  GetFinalEntity(Player player)
    {
        if (HasMet(player) == true)
        {
            int storedItemAmount = 0;
            foreach (BuildingStorageData storageData in player.buildingStorageDatas)
            {
                storedItemAmount += storageData.GetStoredAmountOfItem(this.itemTypeId);
                if (storedItemAmount >= this.amount)
                {
                    return storageData.building;
                }
            }
        }

        return null;
    }

    public override string  GetDescription(bool useEnglishOverride = false)
    {
		return Lexicon.GetDescription(this.typeId, useEnglishOverride).Replace("<amount>", amount.ToString()).Replace("<resource>", this.itemTypeId.ToName());
	}

    public override int  Serialise(byte[] buffer, int offset)
    {
            offset = DataEncoder.Encode(this.itemTypeId, buffer, offset);
            offset = DataEncoder.Encode(this.amount, buffer, offset);
        return base.Serialise(buffer, offset);
    }

    public override int  Deserialise(byte[] buffer, int offset)
    {
        offset = DataEncoder.Decode(out this.itemTypeId, buffer, offset);
        // Unlike the construction goals, amount is not clamped here.
        offset = DataEncoder.Decode(out amount, buffer, offset);

        return base.Deserialise(buffer, offset);
    }
}
/// <summary>
/// Met when the player's trader reputation is at or above the required level, going by the enum's
/// ordering.
/// </summary>
public class ScenarioVictoryTraderReputationInfo : ScenarioVictoryConditionInfo
{
    public TraderReputation traderReputation;

    public override bool  HasMet(Player player)
    {
        return player.traderData.traderReputation >= traderReputation;
    }

    public override string  GetDescription(bool useEnglishOverride = false)
    {
		// Returns fixed English text and ignores useEnglishOverride.
		return "Trader reputation: " + traderReputation.ToName();
	}

    public override int  Serialise(byte[] buffer, int offset)
    {
            offset = DataEncoder.Encode(this.traderReputation, buffer, offset);
        return base.Serialise(buffer, offset);
    }

    public override int  Deserialise(byte[] buffer, int offset)
    {
            offset = DataEncoder.Decode(out this.traderReputation, buffer, offset);

        return base.Deserialise(buffer, offset);
    }
}
/// <summary>
/// Met when the player's tutorial flag is set. This goal serialises no fields beyond the base ones.
/// </summary>
public class ScenarioVictoryTutorialCompleteInfo : ScenarioVictoryConditionInfo
{
    public override bool  HasMet(Player player)
    {
        return player.hasCompletedTutorial;
    }

    public override string  GetDescription(bool useEnglishOverride = false)
    {
		return "Complete tutorial";
	}

    public override int  Serialise(byte[] buffer, int offset)
    {
        return base.Serialise(buffer, offset);
    }

    public override int  Deserialise(byte[] buffer, int offset)
    {
        return base.Deserialise(buffer, offset);
    }
}
/// <summary>
/// The HasMet checks compare cash-money amounts against targetAmount.
/// </summary>
public class ScenarioVictoryVictoryPointsInfo : ScenarioVictoryConditionInfo
{
    public float targetAmount = 1000;

    public ScenarioVictoryVictoryPointsInfo()
    {
        this.typeId = ScenarioVictoryID.Victory_Points;
    }

    public override ScenarioVictoryConditionInfo  Clone()
    {
        ScenarioVictoryVictoryPointsInfo newObj = new ScenarioVictoryVictoryPointsInfo();
        newObj.targetAmount   = this.targetAmount;
        newObj.timeLimitTicks = this.timeLimitTicks;
        newObj.energyGenerationMultipler = this.energyGenerationMultipler;
        return newObj;
    }

    public override bool  HasMet(Player player)
    {
        return player.cashMoneyData.GetAmount() >= targetAmount;
    }

    /// <summary>
    /// Sums the cash of all team members. Example: with a target of 1000, players holding 400 and
    /// 700 make 1100, so the goal is met.
    /// </summary>
    public override bool  HasMet(Team team)
    {
        float totalAmount = 0f;
        foreach (Player player in team.players)
        {
            totalAmount += player.cashMoneyData.GetAmount();
        }
        return totalAmount >= this.targetAmount;
    }

    public override string  GetDescription(bool useEnglishOverride = false)
    {
        // The target is formatted as a cash display before it fills <amount>.
        return Lexicon.GetDescription(this.typeId, useEnglishOverride).Replace("<amount>", this.targetAmount.ToCashMoneyDisplay());
    }

    public override int  Serialise(byte[] buffer, int offset)
    {
            offset = DataEncoder.Encode(this.targetAmount, buffer, offset);
        return base.Serialise(buffer, offset);
    }

    public override int  Deserialise(byte[] buffer, int offset)
    {
            offset = DataEncoder.Decode(out targetAmount, buffer, offset);

        return base.Deserialise(buffer, offset);
    }

}
/// <summary>
/// Adds only a Lexicon description for its id and serialises nothing extra.
/// </summary>
public class ScenarioVictoryMeasurementCashMoneyInfo : ScenarioVictoryMeasurementInfo
{
    public override string  GetDescription()
    {
		return Lexicon.GetDescription(this.typeId);
	}

    public override int  Serialise(byte[] buffer, int offset)
    {
        return base.Serialise(buffer, offset);
    }

    public override int  Deserialise(byte[] buffer, int offset)
    {
        return base.Deserialise(buffer, offset);
    }
}

/// <summary>
/// Compares measurement ids by value and hashes them by their integer value.
/// </summary>
public class ScenarioVictoryMeasurementIdComparer : IEqualityComparer<ScenarioVictoryMeasurementId>
{
    public static ScenarioVictoryMeasurementIdComparer instance = new ScenarioVictoryMeasurementIdComparer();

    public bool  Equals(ScenarioVictoryMeasurementId x, ScenarioVictoryMeasurementId y)
    {
        return x == y;
    }

    public int  GetHashCode(ScenarioVictoryMeasurementId x)
    {
        return (int)x;
    }
}

/// <summary>
/// Base measurement type: it carries an id stored as a byte and writes no data of its own.
/// </summary>
public class ScenarioVictoryMeasurementInfo : IExtSerialisable
{
    public ScenarioVictoryMeasurementId typeId;

    public byte    byteTypeId
    {
        get
        {
            return (byte)typeId;
        }
        set
        {
            this.typeId = (ScenarioVictoryMeasurementId)value;
        }
    }

    /// <summary>
    /// Every measurement type scores the same way, by flooring the player's cash: 12.9 gives 12,
    /// and -0.5 gives -1.
    /// </summary>
    public int  GetScore(Player player)
    {
        return UnityEngine.Mathf.FloorToInt( player.cashMoneyData.GetAmount() );
    }


    public virtual string  GetShortDescription()
    {
        return "";
    }

    public virtual string  GetDescription()
    {
        return "";
    }		

    public override string  ToString()
    {
        return this.GetDescription();
    }

    /// <summary>
    /// Writes nothing and returns the offset unchanged. Subclasses add their own fields before
    /// calling it.
    /// </summary>
    public virtual int  Serialise(byte[] buffer, int offset)
    {
        return offset;
    }

    public virtual int  Deserialise(byte[] buffer, int offset)
    {
        return offset;
    }
}

/// <summary>
/// Compares medal types by value and hashes them by their integer value.
/// </summary>
public class VictoryMedalTypeComparer : IEqualityComparer<VictoryMedalType>
{
    public static VictoryMedalTypeComparer instance = new VictoryMedalTypeComparer();

    public bool  Equals(VictoryMedalType x, VictoryMedalType y)
    {
        return x == y;
    }

    public int  GetHashCode(VictoryMedalType x)
    {
        return (int)x;
    }
}
