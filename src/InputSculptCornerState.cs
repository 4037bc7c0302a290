/*
 * Lets the player drag one corner of a terrain layer up or down. While idle, Update highlights the
 * corner under the pointer and marks it valid or invalid. A left click stores the layer's heights
 * and starts a drag. The drag turns vertical pointer motion into a whole-step height change from
 * those stored heights, and Ctrl snaps the corner to a nearby corner height. Mouse up records the
 * final corner heights; Cancel restores the stored heights first.
 */
using System.Collections.Generic;
using UnityEngine;

public class InputSculptCornerState : InputBaseState
{
    /// <summary>
    /// Screen position of the mouse when the drag began.
    /// </summary>
    private Vector3 currentSculptMousePosition;
    /// <summary>
    /// Screen-space depth of the clicked terrain point, reused so later pointer positions project
    /// onto the same depth plane.
    /// </summary>
    private float currentSculptStartingDist;
    /// <summary>
    /// World point under the mouse at drag start; vertical motion is measured from here.
    /// </summary>
    private Vector3 currentSculptStartingPos;
    private bool isSculpting = false;
    private int previousSculptingHeightChange = 0;
    private int lastValidSculptingHeightChange = 0;

    /// <summary>
    /// Lets the highlight redraw when the pointer moves to another corner of the same layer.
    /// </summary>
    int lastHighlightCornerIndex = 0;

    /// <summary>
    /// Layers being sculpted; StartSculpt fills it with just the clicked layer.
    /// </summary>
    private List<FloorTileLayer> sculptingFloorTileLayers = new List<FloorTileLayer>();
    private int sculptCornerIndex;

    private HighlightOverlayGroup mainOverlayGroup;

    public InputSculptCornerState(InputManager.InputMode inputMode, bool isDebug) : base(inputMode, isDebug) { }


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
        string errorString = "";
        sculptCornerIndex = Game.instance.floorData.GetCornerIndex(currentTerrainInputPosition);
        // Shift via DevTools bypasses the CanSculpt check, but CanSetToHeight must still pass.
        // When the failure comes from CanSetToHeight or the hit type, errorString may stay empty
        // in the toast.
        if (currentHitType == InputManager.TerrainHitType.TERRAIN && (currentFloorTileLayer.CanSculpt(ref errorString) || ResourceSingleton<DevTools>.Instance.IsShift()) && currentFloorTileLayer.CanSetToHeight(sculptCornerIndex, -1, false))
        {
            StartSculpt();
        }
        else
        {
            GameUI.instance.ActivateInfoToast(InfoToast.Type.ERROR, "CAN'T SCULPT", errorString);
        }
    }

    public override void OnLeftMouseUp()
    {
        CompleteSculpting();
    }

    public override void Update()
    {
        if (isSculpting)
        {
            UpdateSculpt();
        }
        else
        {
            UpdateHighlight();
        }
    }

    /// <summary>
    /// During a drag, this restores the stored heights and returns false. Otherwise it does nothing
    /// and returns true.
    /// </summary>
    public override bool Cancel()
    {
        if (isSculpting)
        {
            CancelSculpting();
            return false;
        }

        return true;
    }

    private void UpdateHighlight()
    {
        int cornerIndex = Game.instance.floorData.GetCornerIndex(currentTerrainInputPosition);

        // Redraws only when the hovered layer or the hovered corner index changes.
        if (!hasFloorTileLayerChanged && cornerIndex == lastHighlightCornerIndex) 
        {
            return;
        }

        mainOverlayGroup.Clear();
        Tooltip2UI.instance.Deactivate();

        if (currentFloorTileLayer == null ||
            currentHitType != InputManager.TerrainHitType.TERRAIN)
        {
            return;
        }

        var sculptValid = (currentFloorTileLayer.CanSculpt() || ResourceSingleton<DevTools>.Instance.IsShift()) && currentFloorTileLayer.CanSetToHeight(cornerIndex, -1, false);

        var overlay = TerrainOverlayTypeId.SculptCornerTL;
        // Corner indices 0 to 3 map to TL, TR, BL and BR, each with an invalid variant. Any other
        // index keeps the valid TL overlay.
        switch (cornerIndex)
        {
            case 0: overlay = sculptValid ? TerrainOverlayTypeId.SculptCornerTL : TerrainOverlayTypeId.SculptCornerTL_Invalid; break;
            case 1: overlay = sculptValid ? TerrainOverlayTypeId.SculptCornerTR : TerrainOverlayTypeId.SculptCornerTR_Invalid; break;
            case 2: overlay = sculptValid ? TerrainOverlayTypeId.SculptCornerBL : TerrainOverlayTypeId.SculptCornerBL_Invalid; break;
            case 3: overlay = sculptValid ? TerrainOverlayTypeId.SculptCornerBR : TerrainOverlayTypeId.SculptCornerBR_Invalid; break;
        }

        if (isSculpting)
        {
            mainOverlayGroup.Add(sculptingFloorTileLayers, overlay);
        }
        else
        {
            mainOverlayGroup.Add(currentFloorTileLayer, overlay);

            if (sculptValid)
            {
                Tooltip2UI.instance.Activate(InputSculptState.SculptMode.CORNER, Tooltip2UI.State.SCULPT);
            }
            else
            {
                Tooltip2UI.instance.Activate(InputSculptState.SculptMode.CORNER, Tooltip2UI.State.INVALID_SCULPT);
            }
        }

        lastHighlightCornerIndex = cornerIndex;
    }

    private void StartSculpt()
    {
        isSculpting = true;

        currentSculptMousePosition = Input.mousePosition;

        // The z component of WorldToScreenPoint is the point's distance from the camera. It fixes
        // the depth used for every later ScreenToWorldPoint in the drag.
        currentSculptStartingDist = CameraManager.instance.cam.WorldToScreenPoint(currentTerrainInputPosition).z;

        Vector3 screenPos = CameraManager.instance.cam.WorldToScreenPoint(currentTerrainInputPosition);
        Vector3 startPos   = CameraManager.instance.cam.ScreenToWorldPoint(new Vector3(currentSculptMousePosition.x, currentSculptMousePosition.y, screenPos.z));

        currentSculptStartingPos = startPos;

        sculptingFloorTileLayers.Clear();
        sculptingFloorTileLayers.Add(currentFloorTileLayer);

        for (int i = 0; i < sculptingFloorTileLayers.Count; i++)
        {
            // Stored heights are the baseline for AdjustCornerHeightFromStored and
            // ResetFromStoredHeight, so they must be saved before any change.
            sculptingFloorTileLayers[i].StoreCurrentHeight(visualUpdate: true);
        }

        sculptCornerIndex = Game.instance.floorData.GetCornerIndex(currentTerrainInputPosition);
    }

    private void UpdateSculpt()
    {
        Vector3 currentMousePosition = CameraManager.instance.cam.ScreenToWorldPoint(new Vector3(currentPointerPosition.x, currentPointerPosition.y, currentSculptStartingDist));

        var overlay = TerrainOverlayTypeId.SculptCornerTL;
        switch (sculptCornerIndex)
        {
            case 0: overlay = TerrainOverlayTypeId.SculptCornerTL; break;
            case 1: overlay = TerrainOverlayTypeId.SculptCornerTR; break;
            case 2: overlay = TerrainOverlayTypeId.SculptCornerBL; break;
            case 3: overlay = TerrainOverlayTypeId.SculptCornerBR; break;
        }

        if (isSculpting)
        {
            mainOverlayGroup.Set(sculptingFloorTileLayers, overlay);
        }

        // Scales world-space vertical motion into height steps. For example, moving the pointer's
        // world point up 0.2 gives 3.8 and then +3 steps, and down 0.2 gives -3.
        const float SCULPT_MOVE_VALUE = 19f;
        float changeInHeight = (currentMousePosition.y - currentSculptStartingPos.y) * SCULPT_MOVE_VALUE;

        int newHeightChange = 0;
        // Magnitudes of 1 or less give 0, which acts as a dead zone. Flooring and ceiling both
        // truncate toward zero, so -3.8 becomes -3, not -4.
        if (changeInHeight > 1f)
        {
            newHeightChange = Mathf.FloorToInt(changeInHeight);
        }
        else if (changeInHeight < -1f)
        {
            newHeightChange = Mathf.CeilToInt(changeInHeight);
        }

        for (int i = 0; i < sculptingFloorTileLayers.Count; i++)
        {
            FloorTileLayer current = sculptingFloorTileLayers[i];
            if (current.CanSetToHeight(sculptCornerIndex, -1, false))
            {
                // Without Ctrl, the corner is set to its stored height plus the step change. For
                // example, stored 10 with a change of +3 gives 13.
                if (!Input.GetKey(KeyCode.LeftControl) && !Input.GetKey(KeyCode.RightControl))
                {
                    current.AdjustCornerHeightFromStored(sculptCornerIndex, newHeightChange, visualUpdate: false);
                }
                else //ctrl pressed...find closest match height
                {
                    List<FloorIntVector2Corner> otherCorners = FloorIntVector2.GetNeighbourCorners(sculptCornerIndex);

                    // Absolute size of the requested change. A neighbouring corner height is
                    // adopted only if it is strictly closer than this to the target.
                    int clampedSignedHeightDiff = newHeightChange < 0 ? -newHeightChange : newHeightChange;

                    // If no neighbour qualifies, the corner stays at its stored height.
                    int matchedHeight = current.storedHeightData[sculptCornerIndex];

                    for (int j = 0; j < otherCorners.Count; j++)
                    {
                        FloorIntVector2 otherTile = current.coord + otherCorners[j].coord;
                        int otherCorner = otherCorners[j].cornerIndex;

                        FloorTile checkTile = Game.instance.floorData.GetFloorTile(otherTile);

                        if (checkTile != null)
                        {
                            for (int k = 0; k < checkTile.layers.Count; k++)
                            {
                                FloorTileLayer checkLayer = checkTile.layers[k];

                                // For example, stored 10 and a change of +3 give a target of 13
                                // with a threshold of 3. A neighbour corner at 12 is 1 away, so 12
                                // becomes the match and the corner rises by 2. With a change of 0
                                // nothing matches.
                                int signedHeightDiff = checkLayer.renderUpperHeightData[otherCorner] - (current.storedHeightData[sculptCornerIndex] + newHeightChange);

                                if (signedHeightDiff < 0)
                                {
                                    signedHeightDiff = -signedHeightDiff; //i don't trust abs elsewhere so do it already here
                                }

                                if (signedHeightDiff < clampedSignedHeightDiff) //note that equal will not match for clampedSignedHeightDiff = 0
                                {
                                    clampedSignedHeightDiff = signedHeightDiff;
                                    matchedHeight = checkLayer.renderUpperHeightData[otherCorner];
                                }
                            }
                        }
                    }

                    current.AdjustCornerHeightFromStored(sculptCornerIndex, matchedHeight - current.storedHeightData[sculptCornerIndex], visualUpdate: false);
                }
            }
        }

    }

    private void CancelSculpting()
    {
        // Restoring the heights before CompleteSculpting means the snapshot taken there holds the
        // restored heights.
        for (int i = 0; i < sculptingFloorTileLayers.Count; i++)
        {
            sculptingFloorTileLayers[i].ResetFromStoredHeight();
            // Makes environment occupiers visible again when the drag is cancelled.
            sculptingFloorTileLayers[i].SetEnvironmentOccupierVisibility(true); //make sure we don't leave anything hidden if we start sculpting our own asset
        }
        CompleteSculpting();
    }

    /// <summary>
    /// Also runs on every mouse up. With no drag in progress the layer list is empty.
    /// </summary>
    private void CompleteSculpting()
    {
        isSculpting = false;

        List<FloorTileLayerHeightRef> refData = new List<FloorTileLayerHeightRef>();

        for (int i = 0; i < sculptingFloorTileLayers.Count; i++)
        {
            FloorTileLayer current = sculptingFloorTileLayers[i];

            // Copies the four corner heights so the command keeps values that are not tied to the
            // layer's own array.
            int[] cornerHeights = new int[4];
            System.Array.Copy(current.renderUpperHeightData, cornerHeights, cornerHeights.Length);

            refData.Add(new FloorTileLayerHeightRef() { layerRef = current.GetRef(), cornerHeights = cornerHeights });

            current.ClearStoredHeight();
        }

        // In offline mode the heights go through a recorded DoSculptUserCommand. In any other mode
        // each layer's upper heights are confirmed locally.
        if (Game.instance.networkMode == Game.NetworkMode.Offline)
        {
            Game.instance.RecordUserCommand(new DoSculptUserCommand(refData));
        }
        else
        {
            for (int i = 0; i < sculptingFloorTileLayers.Count; i++)
            {
                sculptingFloorTileLayers[i].ConfirmUpperHeights(visualUpdate: true);
            }
        }

        sculptingFloorTileLayers.Clear();
    }
}
