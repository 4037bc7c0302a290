/*
 * Shows where a scenario player's start marker would sit under the pointer and places or moves
 * that marker on left click. Enter takes highlight overlay group 0, and Exit releases it.
 * CustomUpdate redraws the highlight when the hovered layer changes or when it is forced.
 * SetPlayer must supply a player before anything is drawn or placed. Pressing R advances the
 * rotation shared by the preview and the placement.
 */
using System.Collections.Generic;
using UnityEngine;

public class InputScenarioPlayerStartPositionState : InputBaseState
{
    public ScenarioPlayer scenarioPlayer;

    /// <summary>
    /// Rotation applied both to the footprint preview and to the placed marker; R advances it one
    /// step at a time.
    /// </summary>
    private FloorIntVector2 currentRotation = FloorIntVector2.DEFAULT_ROTATION;

    private HighlightOverlayGroup mainOverlayGroup;
    private List<FloorTileLayer> layers = new List<FloorTileLayer>();


    public InputScenarioPlayerStartPositionState(InputManager.InputMode inputMode, bool isDebug) : base(inputMode, isDebug) { }

    public override void Enter()
    {
        mainOverlayGroup = GameRender.instance.floorRender.highlightOverlayRenderManager.GetOverlayGroup(0);
    }

    public override void Exit()
    {
        base.Exit();

        GameRender.instance.floorRender.highlightOverlayRenderManager.ReleaseOverlayGroup(mainOverlayGroup);
        mainOverlayGroup = null;
    }

    public override void OnLeftMouseDown()
    {
        SetStartPosition();
    }
    public override void Update()
    {
        if (Input.GetKeyDown(KeyCode.R))
        {
            RotateStartMarker();
        }


        CustomUpdate();
    }

    /// <summary>
    /// Recomputes the footprint only on a layer change or when forced, because a rotation leaves
    /// the hovered layer unchanged and would otherwise not redraw.
    /// </summary>
    private void CustomUpdate(bool isForce = false)
    {
        if (currentFloorTileLayer == null || scenarioPlayer == null)
        {
            return;
        }

        if (!hasFloorTileLayerChanged && !isForce)
        {
            return;
        }

        layers.Clear();

        // If the player's colour id is missing, TryGetValue leaves playerColour at default(Color),
        // which is transparent black.
        ResourceSingleton<GlobalAssetManager>.Instance.playerColourPrimaryColDict.TryGetValue(scenarioPlayer.colourId, out var playerColour);

        mainOverlayGroup.Clear();

        BuildingBase building = UtilityID.Scenario_Player_Start_Marker.ToInfo();
        foreach (var offset in building.baseOffsets)
        {
            // Each footprint offset is rotated around the hovered tile. Offsets that fall where
            // there is no land layer are left out of the highlight.
            FloorIntVector2 offsetPos = offset.coord;
            offsetPos.Rotate(currentRotation);

            FloorTileLayer floorLayer = Game.instance.floorData.GetLandLayer(currentFloorTileLayer.coord + offsetPos);
            if (floorLayer != null)
            {
                layers.Add(floorLayer);
            }
        }

        var isValid = Game.instance.IsValidUtilityPosition(UtilityID.Scenario_Player_Start_Marker, currentFloorTileLayer, currentRotation);
        // Valid spots are tinted in the player's colour and blocked ones in grey, so the same
        // footprint shows both outcomes.
        mainOverlayGroup.Set(layers, isValid ? TerrainOverlayTypeId.SelectionValid : TerrainOverlayTypeId.SelectionBlocked, isValid ? playerColour : Color.grey);
    }

    public void SetPlayer(ScenarioPlayer scenarioPlayer)
    {
        this.scenarioPlayer = scenarioPlayer;
        GameEventAggregator.Emit("MAP_EDITOR_START_SETTING_PLAYER_LOCATION");
    }

    private void RotateStartMarker()
    {
        currentRotation.Rotate(1);
        CustomUpdate(isForce: true);
    }

    private void SetStartPosition()
    {
        // Placement needs a hovered layer, a chosen player, a valid and unoccupied spot, and Shift
        // not held.
        if (currentFloorTileLayer == null || scenarioPlayer == null ||
            !Game.instance.IsValidUtilityPosition(UtilityID.Scenario_Player_Start_Marker, currentFloorTileLayer, currentRotation) ||
            !currentFloorTileLayer.IsUnoccupied() ||
            IsShiftPressed())
        {
            return;
        }


        var marker = scenarioPlayer.GetStartMarker();

        // A player with no marker gets a new one. An existing marker is rotated and moved to the
        // new layer, and a PositionUpdated event is raised for it.
        if (marker == null)
        {
            scenarioPlayer.CreateStartMarker(currentFloorTileLayer, currentRotation);
        }
        else
        {
            marker.occupierData.rotation = currentRotation;
            marker.occupierData.ChangeLayers(currentFloorTileLayer);
            marker.AddEvent(EntityEvent.Type.PositionUpdated);
        }
        scenarioPlayer.startCoord = currentFloorTileLayer.coord;

        // One placement ends the mode.
        InputManager.instance.RevertToSelectMode();
    }
}
