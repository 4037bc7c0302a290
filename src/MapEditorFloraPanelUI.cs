/*
 * Builds the map editor's flora palette from the codex and keeps it in step with the current
 * InputGodPaintFloraState. Activate sorts placeable flora kinds into tree, rock and decorative
 * lists, draws one pooled toggle per kind and per colour range, and syncs the scale sliders.
 * Choices go out through item callbacks to ChangeFlora, ChangeColourRange1 and the scale setters.
 * Changes come back through the state's static flora type and count events, which redraw sliders,
 * colours and limits while the panel is enabled. Each method reads the input state by casting, so
 * that state must be a flora paint state.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class MapEditorFloraPanelUI : BaseMonoBehaviour {
    /// <summary>
    /// This is the flora count at which the limit labels show the blocked group. This panel only
    /// displays the limit and does not enforce it.
    /// </summary>
    private const int MAX_FLORA_COUNT = 10000;

    /// <summary>
    /// These lists hold the ids of map-editor-placeable flora kinds, split by category. They are
    /// refilled on every Activate.
    /// </summary>
    private List<FloraID> trees = new();
    private List<FloraID> rocks = new();
    private List<FloraID> decoratives = new();

    public Transform treeItemHolder;
    public Transform rockItemHolder;
    public Transform decorativeItemHolder;
    /// <summary>
    /// One group is shared by the tree, rock and decorative items, so only one flora kind is on
    /// across all three sections.
    /// </summary>
    public ToggleGroup floraToggleGrp;

    public Transform envItemHolder;
    public ToggleGroup envToggleGrp;
    
    public Slider minScaleSld;
    public Slider maxScaleSld;
    public TextMeshProUGUI minScaleLbl;
    public TextMeshProUGUI maxScaleLbl;

    [Header("Limits")]
    public TextMeshProUGUI limitCurrentValueLbl;
    public TextMeshProUGUI limitTotalValueLbl;
    public GameObject limitBlockedGrp;

    /// <summary>
    /// This flag is true while code writes slider bounds and values, so OnMinSliderChanged and
    /// OnMaxSliderChanged do not send those writes back to the input state.
    /// </summary>
    private bool isExternalSet = false;
    /// <summary>
    /// These lists hold the pooled items currently drawn, so each Clear method can return them to
    /// the pool.
    /// </summary>
    private List<MapEditorFloraPaletteItemUI> treeItems = new();
    private List<MapEditorFloraPaletteItemUI> rockItems = new();
    private List<MapEditorFloraPaletteItemUI> decorationItems = new();
    private List<MapEditorColourRangePaletteItemUI> colourRangeItems = new();

    /// <summary>
    /// These hold the last slider values sent to the input state.
    /// </summary>
    private float minScale;
    private float maxScale;

    /// <summary>
    /// The order matters. The category lists must be filled before the Draw calls read them, and
    /// the items must exist before the type-change handler searches them and sets the sliders.
    /// </summary>
    public void Activate() {
        trees.Clear();
        rocks.Clear();
        decoratives.Clear();

        foreach (var floraInfo in Game.instance.codex.GetFloras()) {
            // Kinds that are not placeable, or whose category is not Tree, Rock or Decoration, get
            // no palette item.
            if (floraInfo.isMapEditorPlaceable) {
                if (floraInfo.category == Flora.Category.Tree) {
                    trees.Add(floraInfo.typeId);
                }
                else if (floraInfo.category == Flora.Category.Rock) {
                    rocks.Add(floraInfo.typeId);
                }
                else if (floraInfo.category == Flora.Category.Decoration) {
                    decoratives.Add(floraInfo.typeId);
                }
            }
        }

        DrawTreeItems();
        DrawRockItems();
        DrawDecorativeItems();
        DrawEnvItems();
        // The sliders take the current kind's scale range and the state's scales.
        InputGodPaintFloraState_onFloraTypeChanged((InputManager.instance.currentInputState as InputGodPaintFloraState).currentFloraTypeId);

        RefreshScale();
        RefreshLimits();

        gameObject.SetActive(true);
    }
    /// <summary>
    /// The events are listened to only while the panel is enabled. Activate's final SetActive(true)
    /// triggers this subscription.
    /// </summary>
    private void OnEnable() {
        InputGodPaintFloraState.onFloraTypeChanged += InputGodPaintFloraState_onFloraTypeChanged;
        InputGodPaintFloraState.onFloraCountChanged += InputGodPaintFloraState_onFloraCountChanged;
    }
    private void OnDisable() {
        InputGodPaintFloraState.onFloraTypeChanged -= InputGodPaintFloraState_onFloraTypeChanged;
        InputGodPaintFloraState.onFloraCountChanged -= InputGodPaintFloraState_onFloraCountChanged;
    }
    private void InputGodPaintFloraState_onFloraCountChanged() {
        RefreshLimits();
    }

    /// <summary>
    /// Each drawn item goes back to the pool through ResetItem, and then the list is emptied so the
    /// items are not reset twice.
    /// </summary>
    private void ClearTreeItems() {
        var i = treeItems.Count;

        while (i-- > 0) {
            var floraPaletteItemUI = treeItems[i];
            
            ResourceSingleton<AssetPoolManager>.Instance.ResetItem(floraPaletteItemUI);
        }

        treeItems.Clear();
    }
    /// <summary>
    /// Draws one pooled toggle per tree kind under treeItemHolder. Only the kind equal to the
    /// state's current flora starts on.
    /// </summary>
    private void DrawTreeItems() {
        ClearTreeItems();

        var inputState = InputManager.instance.currentInputState as InputGodPaintFloraState;
        var selectedFloraTypeId = inputState.currentFloraTypeId;

        foreach (var floraTypeId in trees) {
            var floraPaletteItemUI = ResourceSingleton<AssetPoolManager>.Instance.Get<MapEditorFloraPaletteItemUI>();
            // The group is set before Init sets isOn, so turning the current kind on switches off
            // whichever toggle in the shared group was on.
            floraPaletteItemUI.mainTgl.group = floraToggleGrp;
            floraPaletteItemUI.Init(floraTypeId, floraTypeId == selectedFloraTypeId);
            // The handler is added after Init, so setting the starting toggle state happens before
            // the panel listens for selections.
            floraPaletteItemUI.onSelect += OnSelectTreeItem;
            floraPaletteItemUI.Activate(treeItemHolder);

            treeItems.Add(floraPaletteItemUI);
        }
    }
    /// <summary>
    /// The choice goes straight to the input state. The panel keeps no selection of its own.
    /// </summary>
    private void OnSelectTreeItem(MapEditorFloraPaletteItemUI itemUI) {
        var inputToolState = InputManager.instance.currentInputState as InputGodPaintFloraState;
        inputToolState.ChangeFlora(itemUI.floraTypeId);
    }

    /// <summary>
    /// This mirrors ClearTreeItems for the rock items.
    /// </summary>
    private void ClearRockItems() {
        var i = rockItems.Count;

        while (i-- > 0) {
            var floraPaletteItemUI = rockItems[i];

            ResourceSingleton<AssetPoolManager>.Instance.ResetItem(floraPaletteItemUI);
        }

        rockItems.Clear();
    }
    /// <summary>
    /// This mirrors DrawTreeItems for the rock kinds, using the same toggle group and placing items
    /// under rockItemHolder.
    /// </summary>
    private void DrawRockItems() {
        ClearRockItems();

        var inputState = InputManager.instance.currentInputState as InputGodPaintFloraState;
        var selectedFloraTypeId = inputState.currentFloraTypeId;

        foreach (var floraTypeId in rocks) {
            var floraPaletteItemUI = ResourceSingleton<AssetPoolManager>.Instance.Get<MapEditorFloraPaletteItemUI>();
            floraPaletteItemUI.mainTgl.group = floraToggleGrp;
            floraPaletteItemUI.Init(floraTypeId, floraTypeId == selectedFloraTypeId);
            floraPaletteItemUI.onSelect += OnSelectRockItem;
            floraPaletteItemUI.Activate(rockItemHolder);

            rockItems.Add(floraPaletteItemUI);
        }
    }
    private void OnSelectRockItem(MapEditorFloraPaletteItemUI itemUI) {
        var inputToolState = InputManager.instance.currentInputState as InputGodPaintFloraState;
        inputToolState.ChangeFlora(itemUI.floraTypeId);
    }

    /// <summary>
    /// This mirrors ClearTreeItems for the decorative items.
    /// </summary>
    private void ClearDecorativeItems() {
        var i = decorationItems.Count;

        while (i-- > 0) {
            var floraPaletteItemUI = decorationItems[i];

            ResourceSingleton<AssetPoolManager>.Instance.ResetItem(floraPaletteItemUI);
        }

        decorationItems.Clear();
    }
    /// <summary>
    /// This mirrors DrawTreeItems for the decorative kinds, placing items under
    /// decorativeItemHolder.
    /// </summary>
    private void DrawDecorativeItems() {
        ClearDecorativeItems();

        var inputState = InputManager.instance.currentInputState as InputGodPaintFloraState;
        var selectedFloraTypeId = inputState.currentFloraTypeId;

        foreach (var floraTypeId in decoratives) {
            var floraPaletteItemUI = ResourceSingleton<AssetPoolManager>.Instance.Get<MapEditorFloraPaletteItemUI>();
            floraPaletteItemUI.mainTgl.group = floraToggleGrp;
            floraPaletteItemUI.Init(floraTypeId, floraTypeId == selectedFloraTypeId);
            floraPaletteItemUI.onSelect += OnSelectDecorativeItem;
            floraPaletteItemUI.Activate(decorativeItemHolder);

            decorationItems.Add(floraPaletteItemUI);
        }
    }
    private void OnSelectDecorativeItem(MapEditorFloraPaletteItemUI itemUI) {
        var inputToolState = InputManager.instance.currentInputState as InputGodPaintFloraState;
        inputToolState.ChangeFlora(itemUI.floraTypeId);
    }

    /// <summary>
    /// Colour items are returned by type through ResetItems rather than one by one from
    /// colourRangeItems.
    /// </summary>
    private void ClearEnvItems() {
        ResourceSingleton<AssetPoolManager>.Instance.ResetItems<MapEditorColourRangePaletteItemUI>();
        colourRangeItems.Clear();
    }
    /// <summary>
    /// Draws one toggle per colour range from the palette used by the current flora kind. The range
    /// equal to the state's currentColourRange1 starts on.
    /// </summary>
    private void DrawEnvItems() {
        ClearEnvItems();

        var inputState = InputManager.instance.currentInputState as InputGodPaintFloraState;
        var selectedColourRange = inputState.currentColourRange1;

        Dictionary<ColourRangeID, ColourRange> colourRangeDict = null;
        // Any colour palette category other than Rock falls back to the flora colour dictionary.
        if (inputState.currentFloraTypeId.ToInfo().colourPaletteCategory == Flora.ColourPaletteCategory.Rock) {
            colourRangeDict = ResourceSingleton<GameColours>.Instance.rocksColourDict;
        }
        else {
            colourRangeDict = ResourceSingleton<GameColours>.Instance.floraColourDict;
        }

        foreach (var kv in colourRangeDict) {
            var colourRangeId = kv.Key;
            var colourRange = kv.Value;

            var colourRangePaletteItemUI = ResourceSingleton<AssetPoolManager>.Instance.Get<MapEditorColourRangePaletteItemUI>();
            colourRangePaletteItemUI.mainTgl.group = envToggleGrp;
            colourRangePaletteItemUI.Init(colourRange, colourRange == selectedColourRange);
            colourRangePaletteItemUI.onSelect += OnSelectEnvItem;
            colourRangePaletteItemUI.Activate(envItemHolder);

            colourRangeItems.Add(colourRangePaletteItemUI);
        }
    }
    private void OnSelectEnvItem(MapEditorColourRangePaletteItemUI itemUI) {
        var inputState = InputManager.instance.currentInputState as InputGodPaintFloraState;
        // Only the range's id is sent. The input state resolves the range from that id.
        inputState.ChangeColourRange1(itemUI.colourRange.id);
    }

    /// <summary>
    /// Runs when the flora kind changes, and once from Activate. The slider writes happen under
    /// isExternalSet so they are not echoed back as user edits.
    /// </summary>
    private void InputGodPaintFloraState_onFloraTypeChanged(FloraID floraTypeId) {
        isExternalSet = true;

        foreach (var itemUI in treeItems) {
            if (itemUI.floraTypeId == floraTypeId) {
                itemUI.mainTgl.isOn = true;
                break;
            }
        }

        // Bounds are set before values, so each slider clamps the state's scale into the new
        // kind's range. For example, with a range of 0.5 to 2.0 and a state minScale of 3, the
        // slider shows 2.0, while the state keeps 3 because the change callback is suppressed.
        minScaleSld.minValue = floraTypeId.ToInfo().minScale;
        minScaleSld.maxValue = floraTypeId.ToInfo().maxScale;
        minScaleSld.value = (InputManager.instance.currentInputState as InputGodPaintFloraState).minScale;
        
        maxScaleSld.minValue = floraTypeId.ToInfo().minScale;
        maxScaleSld.maxValue = floraTypeId.ToInfo().maxScale;
        maxScaleSld.value = (InputManager.instance.currentInputState as InputGodPaintFloraState).maxScale;

        // The flag is cleared before the label refresh and the palette redraw, which do not depend
        // on it.
        isExternalSet = false;

        RefreshScale();
        // The colour palette is redrawn because the new kind may use rock colours instead of flora
        // colours.
        DrawEnvItems();
    }
    /// <summary>
    /// Labels show one decimal place. For example, a slider value of 1.27 shows as "1.3".
    /// </summary>
    private void RefreshScale() {
        minScaleLbl.text = minScaleSld.value.ToString("0.0");
        maxScaleLbl.text = maxScaleSld.value.ToString("0.0");
    }
    /// <summary>
    /// For example, a count of 10000 or more shows the blocked group, while 9999 hides it.
    /// </summary>
    private void RefreshLimits() {
        int currentValue = Game.instance.GetFloraCount();
        bool isBlocking = currentValue >= MAX_FLORA_COUNT;

        limitCurrentValueLbl.text = currentValue.ToString();
        limitTotalValueLbl.text = MAX_FLORA_COUNT.ToString();

        limitBlockedGrp.gameObject.SetActive(isBlocking);
    }

    /// <summary>
    /// Matches the palette to an existing flora by turning on its kind's item in whichever of the
    /// three lists holds it, then turning on a colour range that contains its colour. These isOn
    /// writes are not guarded by isExternalSet, so the toggles react as if the user had clicked
    /// them.
    /// </summary>
    public void SetToExistingFlora(Flora flora) {
        var floraTypeId = flora.typeId;

        foreach (var itemUI in treeItems) {
            if (itemUI.floraTypeId == floraTypeId) {
                itemUI.mainTgl.isOn = true;
                break;
            }
        }

        foreach (var itemUI in decorationItems) {
            if (itemUI.floraTypeId == floraTypeId) {
                itemUI.mainTgl.isOn = true;
                break;
            }
        }

        foreach (var itemUI in rockItems) {
            if (itemUI.floraTypeId == floraTypeId) {
                itemUI.mainTgl.isOn = true;
                break;
            }
        }

        var col = flora.colour;

        var colourPaletteCategory = floraTypeId.ToInfo().colourPaletteCategory;

        Dictionary<ColourRangeID, ColourRange> dict = null;
        // For categories other than Flora and Rock, the method returns after the kind toggles and
        // skips the colour step.
        if (colourPaletteCategory == Flora.ColourPaletteCategory.Flora) {
            dict = ResourceSingleton<GameColours>.Instance.floraColourDict;
        }
        else if (colourPaletteCategory == Flora.ColourPaletteCategory.Rock) {
            dict = ResourceSingleton<GameColours>.Instance.rocksColourDict;
        }
        if (dict == null) {
            return;
        }

        // SNOW is used when no range in the dictionary contains the flora's colour.
        var selectedColorRangeId = ColourRangeID.SNOW;
        foreach (var kv in dict) {
            var rangeId = kv.Key;
            ColourRange range = kv.Value;
            // IsBetween is tried with the bounds in both orders, so a range matches whichever of
            // its two colours is the lower bound for IsBetween. The first match found while
            // enumerating the dictionary wins.
            if (col.IsBetween(range.maxCol, range.minCol)) {
                selectedColorRangeId = rangeId;
                break;
            }
            else if (col.IsBetween(range.minCol, range.maxCol)) {
                selectedColorRangeId = rangeId;
                break;
            }
        }

        Debug.LogFormat("---- colourPaletteCategory: {1}, selectedColorRangeId: {0}", selectedColorRangeId, colourPaletteCategory);

        // colourRangeItems holds the palette drawn for the input state's current kind. If the
        // chosen id is not among those items, no colour toggle changes.
        foreach (var itemUI in colourRangeItems) {
            if (itemUI.colourRange.id == selectedColorRangeId) {
                itemUI.mainTgl.isOn = true;
                break;
            }
        }
    }

    /// <summary>
    /// This is ignored during the panel's own slider writes. Otherwise the value is stored, sent to
    /// the input state, and the labels are refreshed.
    /// </summary>
    public void OnMinSliderChanged(float value) {
        if (isExternalSet) {
            return;
        }

        minScale = value;

        var inputState = InputManager.instance.currentInputState as InputGodPaintFloraState;
        inputState.ChangeMinScale(minScale);

        RefreshScale();
    }
    /// <summary>
    /// This works the same way as OnMinSliderChanged, but for the maximum scale.
    /// </summary>
    public void OnMaxSliderChanged(float value) {
        if (isExternalSet) {
            return;
        }

        maxScale = value;

        var inputState = InputManager.instance.currentInputState as InputGodPaintFloraState;
        inputState.ChangeMaxScale(maxScale);

        RefreshScale();
    }
}
