/*
 * Builds the map editor's palette of water content types and passes the chosen type to the
 * water-content paint input state. Activate fills a list from the codex and drops unavailable
 * types. Unless DLC1 is both owned and enabled in the scenario being edited, it also drops three
 * DLC types. It then draws one pooled toggle row per remaining type and shows the panel. Clicking
 * a row calls ChangeWaterContent on the current input state, so that state must be active whenever
 * rows are drawn or clicked.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MapEditorWaterContentPanelUI : BaseMonoBehaviour
{
    public ToggleGroup mainToggleGrp;
    public Transform mainRowHolder;

    List<WaterContentInfo> waterContentInfos = new List<WaterContentInfo>();

    bool isExternalSet;

    public void Activate()
    {
        // Clearing first keeps repeated activations from stacking entries left from earlier calls.
        waterContentInfos.Clear();
        waterContentInfos.AddRange(Game.instance.codex.GetWaterContents());

        waterContentInfos.RemoveAll(info => !info.isAvailable);

        // Either condition alone is enough to hide the DLC1 water types.
        if (!ProjectRomeUser.me.HasDLC1() || !Game.instance.editorCurrentScenarioGame.scenarioData.isDLC1Enabled)
        {
            waterContentInfos.RemoveAll(info => info.typeId == WaterContentID.LOBSTER);
            waterContentInfos.RemoveAll(info => info.typeId == WaterContentID.DEEP_SEA_ROCK_FISH);
            waterContentInfos.RemoveAll(info => info.typeId == WaterContentID.DEEP_SEA_LOBSTER);
        }
        
        DrawRows();

        gameObject.SetActive(true);
    }

    void OnEnable()
    {
        InputGodPaintWaterContentState.onTypeChanged += InputGodPaintStateOnTypeChanged;
        InputGodPaintWaterContentState.onFishCountChanged += InputGodPaintWaterContentState_onFishCountChanged;
    }

    

    void OnDisable()
    {
        InputGodPaintWaterContentState.onTypeChanged -= InputGodPaintStateOnTypeChanged;
        InputGodPaintWaterContentState.onFishCountChanged -= InputGodPaintWaterContentState_onFishCountChanged;
    }

    void ClearRows()
    {
       ResourceSingleton<AssetPoolManager>.Instance.ResetItems<MapEditorWaterContentPaletteItemUI>();
    }

    void DrawRows()
    {
        ClearRows();

        // The as cast gives null when another input state is active, so drawing relies on the
        // water-content paint state being current.
        var state = InputManager.instance.currentInputState as InputGodPaintWaterContentState;
        var curr = state.currentWaterContentTypeId;

        foreach (var waterContentInfo in waterContentInfos)
        {
            var ui = ResourceSingleton<AssetPoolManager>.Instance.Get<MapEditorWaterContentPaletteItemUI>();
            ui.mainTgl.group = mainToggleGrp;
            // Only the row matching the state's current type starts switched on, and the shared
            // toggle group lets at most one stay on.
            ui.Init(waterContentInfo.typeId, waterContentInfo.typeId == curr);
            ui.onSelect += OnSelectWaterContentItem;
            ui.Activate(mainRowHolder, true);
        }
    }

    void OnSelectWaterContentItem(MapEditorWaterContentPaletteItemUI itemUI)
    {
        var state = InputManager.instance.currentInputState as InputGodPaintWaterContentState;
        state.ChangeWaterContent(itemUI.waterContentTypeId);
    }

    void InputGodPaintStateOnTypeChanged(WaterContentID waterContentTypeID)
    {
        isExternalSet = true;

        isExternalSet = false;
    }

    void InputGodPaintWaterContentState_onFishCountChanged()
    {
    }

    void ClearAllFish()
    {
        var allFish = Game.instance.GetAllWaterContents();

        // Walks from the last index down so that, if destroying an item removes it from this same
        // list, the indices still to visit stay valid.
        for (int i = allFish.Count - 1; i >= 0; i--)
        {
            Game.instance.DestroyWaterContent(allFish[i]);
        }
    }

    public void ClickClearAllFish()
    {
        ClearAllFish();
    }
}
