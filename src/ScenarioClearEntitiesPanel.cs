/*
 * Lets the user set the brush size of the clear-entities tool with a slider or a text field, and
 * which kinds of entity it clears. The slider shows ten times the state's brush size. Changes go
 * both ways: user edits are sent to the input state, and the state's static event updates the
 * slider and text. The isExternalSet flag keeps those updates from being sent back to the state.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScenarioClearEntitiesPanel : DraggablePanel
{
    public Slider brushSizeSld;

    public TMPro.TMP_InputField brushSizeIpt;

    public Toggle floraTgl;

    public Toggle natResourcesTgl;

    public Toggle cliffsTgl;

    /// <summary>
    /// True only while the event handler writes the slider, so OnBrushSizeChanged skips the echo.
    /// </summary>
    private bool isExternalSet;

    private void Awake()
    {
        brushSizeSld.onValueChanged.AddListener(OnBrushSizeChanged);
    }

    /// <summary>
    /// A brush size of 1.5 sets the slider to 15 and the text to "15".
    /// </summary>
    public void Activate()
    {
        brushSizeSld.value = (InputManager.instance.currentInputState as InputGodClearEntitiesState).currentBrushSize * 10f;
        InputGodClearEntitiesState_onBrushSizeChanged((InputManager.instance.currentInputState as InputGodClearEntitiesState).currentBrushSize);
        base.gameObject.SetActive(true);
    }

    private void OnEnable()
    {
        InputGodClearEntitiesState.onBrushSizeChanged += InputGodClearEntitiesState_onBrushSizeChanged;
    }

    private void OnDisable()
    {
        InputGodClearEntitiesState.onBrushSizeChanged -= InputGodClearEntitiesState_onBrushSizeChanged;
    }

    /// <summary>
    /// Setting the slider raises its onValueChanged listener. The flag around the assignment keeps
    /// that listener from calling SetBrushSize again.
    /// </summary>
    private void InputGodClearEntitiesState_onBrushSizeChanged(float brushSize)
    {
        isExternalSet = true;
        brushSizeSld.value = brushSize * 10f;
        isExternalSet = false;
        brushSizeIpt.text = (brushSize * 10f).ToString("0");
    }

    public void OnBrushSizeChanged(float value)
    {
        if (!isExternalSet)
        {
            (InputManager.instance.currentInputState as InputGodClearEntitiesState).SetBrushSize(value / 10f);
        }
    }

    /// <summary>
    /// Only whole numbers are taken. "12" moves the slider to 12, and its listener then sets the
    /// brush size to 1.2. Text that does not parse is ignored.
    /// </summary>
    public void OnEndEditBrushSize(string value)
    {
        if (int.TryParse(value, out var result))
        {
            brushSizeSld.value = result;
        }
    }
}
