/*
 * Panel that shows the selected entity's name and, for flora only, a scale slider whose changes
 * are sent to InputGodSelectState.SetScale. Refresh runs on Activate with no entity and again on
 * each selection-change event while the panel is enabled. The rotation group is always hidden by
 * Refresh.
 */
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class MapEditorGodSelectPanelUI : BaseMonoBehaviour {
    public TextMeshProUGUI selectedLbl;

    [Header("Scale")]
    public GameObject scaleGrp;
    public Slider scaleSld;
    public TextMeshProUGUI scaleLbl;

    [Header("Rotation")]
    public GameObject rotationGrp;
    public Slider rotationSld;
    public TMP_InputField rotationIpt;

    private bool isExternalSet;

    /// <summary>
    /// Shows the nothing-selected state. Enabling the panel then subscribes it to selection
    /// changes.
    /// </summary>
    public void Activate() {
        Refresh(null);

        gameObject.SetActive(true);
    }
    private void OnEnable() {
        InputGodSelectState.onSelectedEntityChanged += InputGodSelectState_onSelectedEntityChanged;
    }
    private void OnDisable() {
        InputGodSelectState.onSelectedEntityChanged -= InputGodSelectState_onSelectedEntityChanged;
    }
    private void InputGodSelectState_onSelectedEntityChanged(Entity entity) {
        Refresh(entity);
    }

    private void Refresh(Entity entity) {
        if (entity == null) {
            selectedLbl.text = LocalizationManager.GetTranslation("MapEditorSelectMode_NothingSelected");
        }
        else {
            selectedLbl.text = entity.GetName();
        }

        // The scale controls appear only for flora entities, and their bounds come from the flora
        // kind's minScale and maxScale.
        var canSetScale = entity != null && entity.type == EntityInfo.Type.FLORA;
        scaleGrp.SetActive(canSetScale);
        if (canSetScale) {
            // Bounds are set before the value, so the slider clamps the flora's current scale into
            // its kind's range.
            scaleSld.minValue = entity.GetInfo<FloraInfo>().minScale;
            scaleSld.maxValue = entity.GetInfo<FloraInfo>().maxScale;
            scaleSld.value = (entity as Flora).scale;

            scaleLbl.text = scaleSld.value.ToString("0.0");
        }

        rotationGrp.SetActive(false);
    }

    /// <summary>
    /// This sends the new scale to the input state and updates the label to one decimal place.
    /// </summary>
    public void OnScaleChanged(float value) {
        if (isExternalSet) {
            return;
        }

        var inputState = InputManager.instance.currentInputState as InputGodSelectState;
        inputState.SetScale(value);

        scaleLbl.text = value.ToString("0.0");
    }
    public void OnRotationChanged(float value) {
        if (isExternalSet) {
            return;
        }
    }

    /// <summary>
    /// Only whole numbers parse. For example, "1.5" is ignored, while "2" sets the slider to 2,
    /// clamped to the kind's range.
    /// </summary>
    public void OnEndEditScale(string value) {
        if (int.TryParse(value, out var size)) {
            scaleSld.value = size;
        }
    }
    public void OnEndEditRotation(string value) {
        if (int.TryParse(value, out var size)) {
            rotationSld.value = size;
        }
    }
}
