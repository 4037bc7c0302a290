/*
 * Panel for the sculpt tool's brush size and flow amount, each shown as a slider and a text field,
 * plus a pair of auto-terrain toggles. The sliders work in units of ten times the input state's
 * values: slider changes are divided by ten and sent to InputGodSculptState, and the state's
 * static change events are multiplied by ten and written back. isExternalSet suppresses the slider
 * and toggle callbacks while the panel writes values itself, so they do not loop back. Activate
 * subscribes to the events, and OnDisable unsubscribes.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class MapEditorGodSculptPanelUI : BaseMonoBehaviour {
    public Slider brushSizeSld;
    public TMP_InputField brushSizeIpt;

    public Slider flowAmountSld;
    public TMP_InputField flowAmountIpt;

    public Toggle autoTerrainOnTgl;
    public Toggle autoTerrainOffTgl;

    /// <summary>
    /// This flag is true while the panel sets controls from state, so OnBrushSizeChanged,
    /// OnFlowAmountChanged and the toggle handlers ignore those writes.
    /// </summary>
    private bool isExternalSet;

    private void Awake() {
        brushSizeSld.onValueChanged.AddListener(OnBrushSizeChanged);
        flowAmountSld.onValueChanged.AddListener(OnFlowAmountChanged);
    }

    /// <summary>
    /// Slider ranges are in slider units: brush size 10 to 100 and flow 1 to 50, which correspond
    /// to state values 1 to 10 and 0.1 to 5.
    /// </summary>
    public void Activate() {
        isExternalSet = true;

        brushSizeSld.minValue = 10f;
        brushSizeSld.maxValue = 100f;

        flowAmountSld.minValue = 1f;
        flowAmountSld.maxValue = 50f;

        var inputState = InputManager.instance.currentInputState as InputGodSculptState;
        // Bounds are set above before these values, so the slider clamps them. For example, a
        // brush size of 5 becomes 50.
        brushSizeSld.value = inputState.currentBrushSize * 10;
        flowAmountSld.value = inputState.currentFlowAmount * 10;

        // These handlers are called directly to fill the text fields. Each one rewrites its slider
        // under the flag and then clears the flag.
        InputGodSculptState_onBrushSizeChanged(inputState.currentBrushSize);
        InputGodSculptState_onFlowAmountChanged(inputState.currentFlowAmount);

        InputGodSculptState.onBrushSizeChanged += InputGodSculptState_onBrushSizeChanged;
        InputGodSculptState.onFlowAmountChanged += InputGodSculptState_onFlowAmountChanged;

        // The handlers above cleared the flag; the toggles are set under it too.
        isExternalSet = true;
        autoTerrainOnTgl.isOn = MapEditorUI.instance.isAutoTerrain;
        autoTerrainOffTgl.isOn = !MapEditorUI.instance.isAutoTerrain;

        isExternalSet = false;

        gameObject.SetActive(true);
    }
    private void OnDisable() {
        InputGodSculptState.onBrushSizeChanged -= InputGodSculptState_onBrushSizeChanged;
        InputGodSculptState.onFlowAmountChanged -= InputGodSculptState_onFlowAmountChanged;
    }
    /// <summary>
    /// For example, a brush size of 2.34 gives a slider value of 23.4 and field text "23", because
    /// the field shows a whole number.
    /// </summary>
    private void InputGodSculptState_onBrushSizeChanged(float brushSize) {
        isExternalSet = true;

        brushSizeSld.value = brushSize * 10f;

        isExternalSet = false;

        brushSizeIpt.text = (brushSize * 10f).ToString("0");
    }
    private void InputGodSculptState_onFlowAmountChanged(float flowAmount) {
        isExternalSet = true;

        flowAmountSld.value = flowAmount * 10f;
        
        isExternalSet = false;

        flowAmountIpt.text = (flowAmount * 10f).ToString("0");
    }

    /// <summary>
    /// Converts from slider units back to the state's units. For example, 40 becomes
    /// SetBrushSize(4).
    /// </summary>
    public void OnBrushSizeChanged(float value) {
        if (isExternalSet) {
            return;
        }

        var inputState = InputManager.instance.currentInputState as InputGodSculptState;
        inputState.SetBrushSize(value / 10f);
    }
    public void OnFlowAmountChanged(float value) {
        if (isExternalSet) {
            return;
        }

        var inputState = InputManager.instance.currentInputState as InputGodSculptState;
        inputState.SetFlowAmount(value / 10f);
    }

    /// <summary>
    /// A typed whole number is written to the slider in slider units. The slider clamps it to 10 to
    /// 100 and, through its listener, passes it on to OnBrushSizeChanged. For example, "250"
    /// becomes 100, which is a brush size of 10. Text that is not an integer is ignored.
    /// </summary>
    public void OnEndEditBrushSize(string value) {
        if (int.TryParse(value, out var size)) {
            brushSizeSld.value = size;
        }
    }
    /// <summary>
    /// This works the same way for the flow field. The value is clamped to 1 to 50 and passed on
    /// through OnFlowAmountChanged.
    /// </summary>
    public void OnEndFlowAmountSize(string value) {
        if (int.TryParse(value, out var size)) {
            flowAmountSld.value = size;
        }
    }

    /// <summary>
    /// Only the toggle turning on acts, so the on and off toggles work as one switch and the other
    /// toggle's turning off is ignored.
    /// </summary>
    public void OnToggleAutoTerrainOn(bool isOn) {
        if (isOn && !isExternalSet) {
            MapEditorUI.instance.ToggleAutoTerrain(isOn: true);
        }
    }
    public void OnToggleAutoTerrainOff(bool isOn) {
        if (isOn && !isExternalSet) {
            MapEditorUI.instance.ToggleAutoTerrain(isOn: false);
        }
    }
}
