/*
 * Builds the natural-resource view of the map overview: one pooled row per codex resource type, a
 * separate row for unrevealed resources, and map markers for every type whose toggle is on. The
 * on/off state lives in indicatorStatusDict. InitGame seeds it, and it outlives Close, which only
 * empties the pooled rows and markers, so toggles survive reopening the panel. Open draws the rows
 * and then the markers. OnIndicatorToggled and OnToggleAllIndicators change toggles and rebuild
 * every marker from scratch through DrawIndicators. The resulting markers sit in two lists that
 * Update ticks every frame and Refresh partly refreshes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MapOverviewPanelNaturalResourcesSubPanelUI : MapOverviewPanelSubPanelUI
{
    /// <summary>
    /// Pooled rows for the codex types, in codex order. The unrevealed row is a scene object and is
    /// never in this list.
    /// </summary>
    private List<MapOverviewNaturalResourceRowUI> naturalResourceRows = new System.Collections.Generic.List<MapOverviewNaturalResourceRowUI>();
    /// <summary>
    /// Markers for resources shown by type: discovered groups and mines in CORE mode, or every
    /// matching group and mine in EDITOR mode.
    /// </summary>
    private List<MapOverviewNaturalResourceIndicatorUI> resourceIndicators = new System.Collections.Generic.List<MapOverviewNaturalResourceIndicatorUI>();
    /// <summary>
    /// Markers drawn for the _HIDDEN type at mines and groups that the local player, or any
    /// teammate, cannot see.
    /// </summary>
    private List<MapOverviewUnknownNaturalResourceIndicatorUI> unknownResourceIndicators = new List<MapOverviewUnknownNaturalResourceIndicatorUI>();

    /// <summary>
    /// On/off state per resource type, including _HIDDEN. Readers use TryGetValue, so a type with
    /// no entry counts as off.
    /// </summary>
    private Dictionary<NaturalResourceID, bool> indicatorStatusDict = new Dictionary<NaturalResourceID, bool>(NaturalResourceIDComparer.instance);
    /// <summary>
    /// Scratch list that DrawIndicators clears and refills on every call with the type order to
    /// draw.
    /// </summary>
    private List<NaturalResourceID> naturalResourceTypeIds = new System.Collections.Generic.List<NaturalResourceID>();

    [Header("Rows")]
    public MapOverviewNaturalResourceRowUI unrevealedNaturalResourceRowUI;
    /// <summary>
    /// Parent transform for the pooled rows.
    /// </summary>
    public Transform rowHolder;
    [Header("Indicator")]
    public RectTransform indicatorHolderTfm;

    /// <summary>
    /// Re-seeds the toggle state for a new game. The codex ids must be distinct and must not
    /// include _HIDDEN, because Dictionary.Add throws on a duplicate key.
    /// </summary>
    public override void InitGame()
    {
        base.InitGame();

        indicatorStatusDict.Clear();
        // Unrevealed resources start with their markers on.
        indicatorStatusDict.Add(NaturalResourceID._HIDDEN, true);
        Codex codex = Game.instance.codex;
        foreach (NaturalResourceID typeId in codex.GetNaturalResourceTypeIds())
        {
            // Among the codex types, only STONE starts on. For example, codex types STONE and two
            // others seed three entries, with only STONE set to true.
            indicatorStatusDict.Add(typeId, typeId == NaturalResourceID.STONE);
        }

    }

    /// <summary>
    /// Rows and markers are built before base.Open activates the GameObject.
    /// </summary>
    public override void Open()
    {
        DrawResources();
        DrawIndicators();

        base.Open();
    }

    public override void Close()
    {
        // Only the pooled objects are released here; indicatorStatusDict is left intact.
        ClearRows();
        ClearIndicators();

        base.Close();
    }

    private void ClearRows()
    {
        // Resets the pool's row items and then drops the references held here, so the list never
        // points at a recycled row.
        ResourceSingleton<AssetPoolManager>.Instance.ResetItems<MapOverviewNaturalResourceRowUI>();
        naturalResourceRows.Clear();
    }
    private void DrawResources()
    {
        // Clearing first means that reopening the panel never stacks a second set of rows.
        ClearRows();

        // The unrevealed row is only initialised in a player's game; elsewhere it is hidden but is
        // still refreshed and has its toggle set by the other methods, so it must stay assigned.
        if (Game.instance.mode == Game.Mode.CORE)
        {
            unrevealedNaturalResourceRowUI.Init(this, NaturalResourceID._HIDDEN, true);
        }
        else
        {
            unrevealedNaturalResourceRowUI.gameObject.SetActive(false);
        }

        List<NaturalResourceInfo> naturalResources = Game.instance.codex.GetNaturalResources();
        int count = naturalResources.Count;
        for (int i = 0; i < count; ++i)
        {
            MapOverviewNaturalResourceRowUI naturalResourceRow = ResourceSingleton<AssetPoolManager>.Instance.Get<MapOverviewNaturalResourceRowUI>();

            bool isOn = false;
            // A type with no dictionary entry keeps isOn false, so its row starts unticked.
            indicatorStatusDict.TryGetValue(naturalResources[i].typeId, out isOn);
            naturalResourceRow.Init(this, naturalResources[i].typeId, isOn);
            // Parenting each row under rowHolder, in the loop's order, makes the rows follow codex
            // order.
            naturalResourceRow.Activate(rowHolder);

            naturalResourceRows.Add(naturalResourceRow);
        }
    }

    private void ClearIndicators()
    {
        ResourceSingleton<AssetPoolManager>.Instance.ResetItems<MapOverviewNaturalResourceIndicatorUI>();
        resourceIndicators.Clear();

        ResourceSingleton<AssetPoolManager>.Instance.ResetItems<MapOverviewUnknownNaturalResourceIndicatorUI>();
        unknownResourceIndicators.Clear();
    }
    private void DrawIndicators()
    {
        // Every call rebuilds all markers, so a single toggle change costs a full redraw of every
        // type that is on.
        ClearIndicators();
        naturalResourceTypeIds.Clear();
        // _HIDDEN is queued first and only in a player's game, which matches the only mode where its
        // row is initialised.
        if (Game.instance.mode == Game.Mode.CORE)
        {
            naturalResourceTypeIds.Add(NaturalResourceID._HIDDEN);
        }
        List<NaturalResourceInfo> naturalResources = Game.instance.codex.GetNaturalResources();
        foreach (NaturalResourceInfo naturalResourceInfo in naturalResources)
        {
            naturalResourceTypeIds.Add(naturalResourceInfo.typeId);
        }
        // Example in CORE mode with only _HIDDEN and STONE on: the list is [_HIDDEN, codex
        // types…]. _HIDDEN draws unknown markers, STONE draws markers for discovered stone, and
        // every other type is skipped.
        foreach (NaturalResourceID naturalResourceTypeId in naturalResourceTypeIds)
        {
            bool isOn = false;
            indicatorStatusDict.TryGetValue(naturalResourceTypeId, out isOn);
            if (!isOn)
                continue;


            // This branch is reached only in CORE mode, because that is the only mode where
            // _HIDDEN is queued.
            if (naturalResourceTypeId == NaturalResourceID._HIDDEN)
            {

                // Mountain Natural Resource Mines
                List<MountainNaturalResourceMine> mountainNaturalResourceMines = Game.instance.mountainNaturalResourceMines;
                // A mine is unknown unless some player's set for the mine's own type contains its
                // uid. The indexer needs every player to have an entry for that type, or it throws
                // KeyNotFoundException.
                foreach (MountainNaturalResourceMine mine in mountainNaturalResourceMines)
                {
                    if (Player.me.team != null)
                    {
                        bool isVisibleByTeam = false;
                        // The first teammate who sees the mine ends the search.
                        foreach (Player player in Player.me.team.players)
                        {
                            if (player.visibleMountainNaturalResourceMineUIdDict[mine.naturalResourceTypeId].Contains(mine.uid))
                            {
                                isVisibleByTeam = true;
                                break;
                            }
                        }
                        if (!isVisibleByTeam)
                        {
                            MapOverviewUnknownNaturalResourceIndicatorUI indicator = ResourceSingleton<AssetPoolManager>.Instance.Get<MapOverviewUnknownNaturalResourceIndicatorUI>();
                            // The unknown marker sits at the coordinate of the mine's main base
                            // layer.
                            indicator.Init(mine.occupierData.mainBaseLayer.coord, indicatorHolderTfm);
                            indicator.Activate(indicatorHolderTfm);
                            unknownResourceIndicators.Add(indicator);
                        }
                    }
                    else
                    {
                        if (!Player.me.visibleMountainNaturalResourceMineUIdDict[mine.naturalResourceTypeId].Contains(mine.uid))
                        {
                            MapOverviewUnknownNaturalResourceIndicatorUI indicator = ResourceSingleton<AssetPoolManager>.Instance.Get<MapOverviewUnknownNaturalResourceIndicatorUI>();
                            indicator.Init(mine.occupierData.mainBaseLayer.coord, indicatorHolderTfm);
                            indicator.Activate(indicatorHolderTfm);
                            unknownResourceIndicators.Add(indicator);
                        }
                    }


                }

                // Natural Resource Groups
                Dictionary<int, NaturalResourceGroup> naturalResourceDict = Game.instance.naturalResourceGroupDict;
                // Groups are identified by their dictionary key, and that key is what the
                // visibility sets hold.
                foreach (KeyValuePair<int, NaturalResourceGroup> kvPair in naturalResourceDict)
                {
                    if (Player.me.team != null)
                    {
                        bool isVisibleByTeam = false;
                        foreach (Player player in Player.me.team.players)
                        {
                            if (player.visibleNaturalResourceGroupIdDict[kvPair.Value.naturalResourceTypeId].Contains(kvPair.Key))
                            {
                                isVisibleByTeam = true;
                                break;
                            }
                        }
                        if (!isVisibleByTeam)
                        {
                            MapOverviewUnknownNaturalResourceIndicatorUI indicator = ResourceSingleton<AssetPoolManager>.Instance.Get<MapOverviewUnknownNaturalResourceIndicatorUI>();
                            // Group markers are placed at the group's centre coordinate.
                            indicator.Init(kvPair.Value.GetCentreCoord(), indicatorHolderTfm);
                            indicator.Activate(indicatorHolderTfm);
                            unknownResourceIndicators.Add(indicator);
                        }
                    }
                    else
                    {
                        if (!Player.me.visibleNaturalResourceGroupIdDict[kvPair.Value.naturalResourceTypeId].Contains(kvPair.Key))
                        {
                            MapOverviewUnknownNaturalResourceIndicatorUI indicator = ResourceSingleton<AssetPoolManager>.Instance.Get<MapOverviewUnknownNaturalResourceIndicatorUI>();
                            indicator.Init(kvPair.Value.GetCentreCoord(), indicatorHolderTfm);
                            indicator.Activate(indicatorHolderTfm);
                            unknownResourceIndicators.Add(indicator);
                        }
                    }

                }


            }
            else
            {
                // Outside a player's game and the map editor, codex types draw no discovered markers at
                // all; only the _HIDDEN branch can add markers there.
                if (Game.instance.mode == Game.Mode.CORE)
                {
                    // Check if discovered
                    if (Player.me.team != null)
                    {
                        // The team's visible ids are merged into sets, so an item seen by several
                        // teammates gets one marker. For example, one teammate sees {3,5} and
                        // another sees {5,8}: the union {3,5,8} gives three markers.
                        HashSet<int> visibleNaturalResourceGroupIds = new HashSet<int>();
                        HashSet<int> visibleMountainNaturalResourceMineUIds = new HashSet<int>();
                        foreach (Player player in Player.me.team.players)
                        {
                            HashSet<int> playerVisibleNaturalResourceGroupIds;
                            // TryGetValue lets a player with no entry for this type contribute
                            // nothing instead of throwing.
                            if (player.visibleNaturalResourceGroupIdDict.TryGetValue(naturalResourceTypeId, out playerVisibleNaturalResourceGroupIds))
                            {
                                foreach (int playerVisibleNaturalResourceGroupId in playerVisibleNaturalResourceGroupIds)
                                {
                                    visibleNaturalResourceGroupIds.Add(playerVisibleNaturalResourceGroupId);
                                }
                            }
                            HashSet<int> playerVisibleMountainNaturalResourceMineUIds;
                            if (player.visibleMountainNaturalResourceMineUIdDict.TryGetValue(naturalResourceTypeId, out playerVisibleMountainNaturalResourceMineUIds))
                            {
                                foreach (int playerVisibleMountainNaturalResourceMineUId in playerVisibleMountainNaturalResourceMineUIds)
                                {
                                    visibleMountainNaturalResourceMineUIds.Add(playerVisibleMountainNaturalResourceMineUId);
                                }
                            }
                        }
                        foreach (int visibleNaturalResourceGroupId in visibleNaturalResourceGroupIds)
                        {
                            NaturalResourceGroup naturalResourceGroup;
                            // A visible id whose group is gone from naturalResourceGroupDict is
                            // skipped.
                            if (Game.instance.naturalResourceGroupDict.TryGetValue(visibleNaturalResourceGroupId, out naturalResourceGroup))
                            {
                                MapOverviewNaturalResourceIndicatorUI indicator = ResourceSingleton<AssetPoolManager>.Instance.Get<MapOverviewNaturalResourceIndicatorUI>();
                                // Group markers receive the group and a null mine; mine markers
                                // below receive a null group and the mine.
                                indicator.Init(naturalResourceGroup.naturalResourceTypeId, naturalResourceGroup, null, naturalResourceGroup.GetCentreCoord(), indicatorHolderTfm);
                                indicator.Activate(indicatorHolderTfm);
                                resourceIndicators.Add(indicator);
                            }
                        }
                        foreach (int visibleMountainNaturalResourceMineUId in visibleMountainNaturalResourceMineUIds)
                        {
                            MountainNaturalResourceMine mine = Game.instance.GetEntityByUId<MountainNaturalResourceMine>(visibleMountainNaturalResourceMineUId);

                            // A uid that no longer resolves to a mine is skipped.
                            if (mine != null)
                            {
                                MapOverviewNaturalResourceIndicatorUI indicator = ResourceSingleton<AssetPoolManager>.Instance.Get<MapOverviewNaturalResourceIndicatorUI>();
                                indicator.Init(mine.naturalResourceTypeId, null, mine, mine.occupierData.mainBaseLayer.coord, indicatorHolderTfm);
                                indicator.Activate(indicatorHolderTfm);
                                resourceIndicators.Add(indicator);
                            }
                        }


                    }
                    else
                    {
                        // Check if discovered
                        HashSet<int> playerVisibleNaturalResourceGroupIds;
                        // The same lookup for the player alone. Here the ids come from a single
                        // set, so they are already distinct.
                        if (Player.me.visibleNaturalResourceGroupIdDict.TryGetValue(naturalResourceTypeId, out playerVisibleNaturalResourceGroupIds))
                        {
                            foreach (int playerVisibleNaturalResourceGroupId in playerVisibleNaturalResourceGroupIds)
                            {
                                NaturalResourceGroup naturalResourceGroup;
                                if (Game.instance.naturalResourceGroupDict.TryGetValue(playerVisibleNaturalResourceGroupId, out naturalResourceGroup))
                                {
                                    MapOverviewNaturalResourceIndicatorUI indicator = ResourceSingleton<AssetPoolManager>.Instance.Get<MapOverviewNaturalResourceIndicatorUI>();
                                    indicator.Init(naturalResourceGroup.naturalResourceTypeId, naturalResourceGroup, null, naturalResourceGroup.GetCentreCoord(), indicatorHolderTfm);
                                    indicator.Activate(indicatorHolderTfm);
                                    resourceIndicators.Add(indicator);
                                }
                            }
                        }
                        HashSet<int> playerVisibleMountainNaturalResourceMineUIds;
                        if (Player.me.visibleMountainNaturalResourceMineUIdDict.TryGetValue(naturalResourceTypeId, out playerVisibleMountainNaturalResourceMineUIds))
                        {
                            foreach (int playerVisibleMountainNaturalResourceMineUId in playerVisibleMountainNaturalResourceMineUIds)
                            {
                                MountainNaturalResourceMine mine = Game.instance.GetEntityByUId<MountainNaturalResourceMine>(playerVisibleMountainNaturalResourceMineUId);

                                if (mine != null)
                                {
                                    MapOverviewNaturalResourceIndicatorUI indicator = ResourceSingleton<AssetPoolManager>.Instance.Get<MapOverviewNaturalResourceIndicatorUI>();
                                    indicator.Init(mine.naturalResourceTypeId, null, mine, mine.occupierData.mainBaseLayer.coord, indicatorHolderTfm);
                                    indicator.Activate(indicatorHolderTfm);
                                    resourceIndicators.Add(indicator);
                                }
                            }
                        }
                    }


                }
                else if (Game.instance.mode == Game.Mode.EDITOR)
                {
                    // The editor ignores visibility and marks every group and mine whose type
                    // matches.
                    List<NaturalResourceGroup> naturalResourceGroups = Game.instance.naturalResourceGroups;
                    foreach (NaturalResourceGroup naturalResourceGroup in naturalResourceGroups)
                    {
                        if (naturalResourceGroup.naturalResourceTypeId == naturalResourceTypeId)
                        {
                            MapOverviewNaturalResourceIndicatorUI indicator = ResourceSingleton<AssetPoolManager>.Instance.Get<MapOverviewNaturalResourceIndicatorUI>();
                            indicator.Init(naturalResourceGroup.naturalResourceTypeId, naturalResourceGroup, null, naturalResourceGroup.GetCentreCoord(), indicatorHolderTfm);
                            indicator.Activate(indicatorHolderTfm);
                            resourceIndicators.Add(indicator);
                        }
                    }
                    List<MountainNaturalResourceMine> mountainNaturalResourceMines = Game.instance.mountainNaturalResourceMines;
                    foreach (MountainNaturalResourceMine mine in mountainNaturalResourceMines)
                    {
                        if (mine.naturalResourceTypeId == naturalResourceTypeId)
                        {
                            MapOverviewNaturalResourceIndicatorUI indicator = ResourceSingleton<AssetPoolManager>.Instance.Get<MapOverviewNaturalResourceIndicatorUI>();
                            indicator.Init(mine.naturalResourceTypeId, null, mine, mine.occupierData.mainBaseLayer.coord, indicatorHolderTfm);
                            indicator.Activate(indicatorHolderTfm);
                            resourceIndicators.Add(indicator);
                        }
                    }
                }
            }
        }
    }

    public void OnIndicatorToggled(NaturalResourceID naturalResourceTypeId, bool isOn)
    {
        // The indexer adds the entry when it is missing, unlike the Add calls in InitGame. The
        // rows are not redrawn here; only the markers are rebuilt.
        indicatorStatusDict[naturalResourceTypeId] = isOn;
        DrawIndicators();
    }

    public void OnToggleAllIndicators()
    {
        // If every entry, _HIDDEN included, is on, all toggles are switched off; otherwise all are
        // switched on. For example, _HIDDEN on, STONE on and one other type off gives isOn = true.
        bool areAllToggledOn = true;
        foreach (KeyValuePair<NaturalResourceID, bool> kvPair in indicatorStatusDict)
        {
            if(!kvPair.Value)
            {
                areAllToggledOn = false;
                break;
            }
        }
        bool isOn = !areAllToggledOn;
        // Only the Toggle components are set here. The dictionary changes only through whatever
        // the toggles' value-change handlers do, and DrawIndicators then redraws from the
        // dictionary as it stands.
        foreach (MapOverviewNaturalResourceRowUI row in naturalResourceRows)
        {
            row.indicatorTgl.isOn = isOn;
        }
        unrevealedNaturalResourceRowUI.indicatorTgl.isOn = isOn;

        DrawIndicators();
    }

    private void Update()
    {
        int count = resourceIndicators.Count;
        // Counts down from the last marker, calling CustomUpdate on every known marker and every
        // unknown marker each frame.
        while(count-- > 0)
        {
            resourceIndicators[count].CustomUpdate();
        }
        count = unknownResourceIndicators.Count;
        while (count-- > 0)
        {
            unknownResourceIndicators[count].CustomUpdate();
        }
    }

    public override void Refresh()
    {
        int count = naturalResourceRows.Count;
        while(count-- > 0)
        {
            naturalResourceRows[count].Refresh();
        }
        // The unrevealed row is refreshed even when it is hidden outside CORE mode.
        unrevealedNaturalResourceRowUI.Refresh();

        // Only the known-resource markers are refreshed here; the unknown markers only receive
        // CustomUpdate.
        count = resourceIndicators.Count;
        while(count-- > 0)
        {
            resourceIndicators[count].Refresh();
        }
    }

    public void ChangeResourceCat(bool isOn)
    {

    }
}
