/// <summary>
/// Resets the sculpt of the layer under the pointer with one click. Each time the hovered layer
/// changes, the layer is highlighted as a whole-layer sculpt target and the tooltip is hidden. A
/// click records a DoSculptResetUserCommand only for a layer on a tile owned by Player.me that
/// passes CanSculpt. Enter takes overlay group 0, and Exit releases it.
/// </summary>
public class InputSculptResetState : InputBaseState
{
    private HighlightOverlayGroup mainOverlayGroup;


    public InputSculptResetState(InputManager.InputMode inputMode, bool isDebug) : base(inputMode, isDebug) { }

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
        DoReset();
    }

    public override void OnLeftMouseUp()
    {
        //NOP
    }

    public override void Update()
    {
        UpdateHighlight();
    }

    public override bool Cancel()
    {
        return true;
    }

    /// <summary>
    /// Does nothing over empty terrain, over another player's tile, or over a layer that fails
    /// CanSculpt.
    /// </summary>
    private void DoReset()
    {
        if (currentFloorTileLayer == null)
        {
            return;
        }

        if (currentFloorTileLayer.parentTile.owner != Player.me)
        {
            return;
        }

        if (currentFloorTileLayer.CanSculpt())
        {
            Game.instance.RecordUserCommand(new DoSculptResetUserCommand(currentFloorTileLayer));
        }
    }

    private void UpdateHighlight()
    {
        // Returns with the previous highlight left in place when no layer is hovered.
        if (currentFloorTileLayer == null)
        {
            return;
        }

        if (!hasFloorTileLayerChanged)
        {
            return;
        }

        mainOverlayGroup.Set(currentFloorTileLayer, TerrainOverlayTypeId.SculptWhole);
        Tooltip2UI.instance.Deactivate();
    }
}
