/*
 * Lets the local player pick a tile to scout. The hovered layer is highlighted with an Esc tooltip
 * only while that tile is not clear of fog for them. A left click on such a tile records a
 * ScoutUserCommand and returns input to select mode. The highlight is rebuilt only when the
 * hovered layer changes.
 */
using UnityEngine;

public class InputScoutState : InputBaseState
{
    private HighlightOverlayGroup mainOverlayGroup;


    public InputScoutState(InputManager.InputMode inputMode, bool isDebug) : base(inputMode, isDebug) { }

    public override void Enter()
    {
        base.Enter();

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
        TryScout();
    }

    public override void Update()
    {
        OnUpdate();
    }

    /// <summary>
    /// Terrain hits of both kinds are accepted for picking a scout target.
    /// </summary>
    public override InputManager.TerrainHitMode GetTerrainHitMode() { return InputManager.TerrainHitMode.BOTH; }

    private void OnUpdate()
    {
        if (hasFloorTileLayerChanged)
        {
            RefreshSelectedLayer();
        }
    }

    private void RefreshSelectedLayer()
    {
        mainOverlayGroup.Clear();

        if (IsValid(currentFloorTileLayer))
        {
            mainOverlayGroup.Add(currentFloorTileLayer, TerrainOverlayTypeId.BuildValid);
            Tooltip2UI.instance.Activate("[Esc]".ToHotkey() + " to cancel", Tooltip2UI.State.SCOUT);
        }
        else
        {
            Tooltip2UI.instance.Deactivate();
        }
    }

    /// <summary>
    /// A target is valid only if it exists and its tile's fog state for Player.me is anything other
    /// than CLEAR.
    /// </summary>
    private bool IsValid(FloorTileLayer targetLayer)
    {
        if (targetLayer == null)
        {
            return false;
        }

        if (targetLayer.parentTile.GetFogOfWar(Player.me) == FogOfWarState.CLEAR)
        {
            return false;
        }

        return true;
    }

    private void TryScout()
    {
        if (IsValid(currentFloorTileLayer))
        {
            Game.instance.RecordUserCommand(new ScoutUserCommand(currentFloorTileLayer));
            // One scout command per activation; the mode ends after recording it.
            InputManager.instance.SwitchInputMode(InputManager.InputMode.SELECT);
        }
    }
}
