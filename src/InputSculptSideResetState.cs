/// <summary>
/// Resets one side of the hovered layer's sculpt. UpdateHighlight tracks which side is under the
/// pointer and shows a directional overlay with a valid or invalid tooltip. A click records a
/// DoSculptSideResetUserCommand for the side last picked by UpdateHighlight, but only if the tile
/// belongs to Player.me and IsValidSideSculpt accepts it. The highlight clears when no layer is
/// hovered and redraws only when the side or the layer changes.
/// </summary>
public class InputSculptSideResetState : InputBaseState
{
    private int sculptSideIndex;
    private HighlightOverlayGroup mainOverlayGroup;

    public InputSculptSideResetState(InputManager.InputMode inputMode, bool isDebug) : base(inputMode, isDebug) { }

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
    public override void OnLeftMouseUp() {}

    public override void Update()
    {
        UpdateHighlight();
    }

    public override bool Cancel()
    {
        return true;
    }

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

        if (Game.instance.IsValidSideSculpt(Player.me, currentFloorTileLayer, sculptSideIndex))
        {
            Game.instance.RecordUserCommand(new DoSculptSideResetUserCommand(currentFloorTileLayer, sculptSideIndex));
        }
    }


    private void UpdateHighlight(bool isForce = false)
    {
        if (currentFloorTileLayer == null)
        {
            mainOverlayGroup.Clear();
            return;
        }

        var newIndex = Game.instance.floorData.GetSideIndex(currentTerrainInputPosition);

        if (sculptSideIndex == newIndex && !hasFloorTileLayerChanged && !isForce)
        {
            return;
        }

        mainOverlayGroup.Clear();

        sculptSideIndex = newIndex;

        var isValid = Game.instance.IsValidSideSculpt(Player.me, currentFloorTileLayer, sculptSideIndex);

        var overlay = TerrainOverlayTypeId.SculptWhole;
        switch (sculptSideIndex)
        {
            case 0: overlay = isValid ? TerrainOverlayTypeId.SculptSideS : TerrainOverlayTypeId.SculptSideS_Invalid; break;
            case 1: overlay = isValid ? TerrainOverlayTypeId.SculptSideW : TerrainOverlayTypeId.SculptSideW_Invalid; break;
            case 2: overlay = isValid ? TerrainOverlayTypeId.SculptSideE : TerrainOverlayTypeId.SculptSideE_Invalid; break;
            case 3: overlay = isValid ? TerrainOverlayTypeId.SculptSideN : TerrainOverlayTypeId.SculptSideN_Invalid; break;
        }

        mainOverlayGroup.Add(currentFloorTileLayer, overlay);

        if (isValid)
        {
            Tooltip2UI.instance.Activate(InputSculptState.SculptMode.SIDE_SNAP, Tooltip2UI.State.SCULPT);
        }
        else
        {
            Tooltip2UI.instance.Activate(InputSculptState.SculptMode.SIDE_SNAP, Tooltip2UI.State.INVALID_SCULPT);
        }
    }
}
