/*
 * Shows the controls and help text for the block-sculpt tool, and keeps the tool's mode and the
 * panel's four mode toggles in step in both directions. Clicking a toggle on sends the new mode to
 * the active sculpt input state. When that state raises its static mode-changed event, the
 * matching toggle is turned on and the help label is rewritten. The panel listens to the event
 * only while it is enabled. Both directions read the input manager's current state as the sculpt
 * state, so the panel relies on that state being active whenever it is open.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScenarioBlockSculptPanel : DraggablePanel
{
    public TMPro.TextMeshProUGUI mainLbl;

    public Toggle modeBlockTgl;

    public Toggle modeSideTgl;

    public Toggle modeCornerTgl;

    public Toggle modeVertexTgl;

    private System.Collections.Generic.List<InputGodBlockSculptState.SculptMode> modes;

    /// <summary>
    /// Makes the panel visible and fills the label at once, before any mode-change event has
    /// arrived.
    /// </summary>
    public void Activate()
    {
        base.gameObject.SetActive(true);
        UpdateLabel();
    }

    /// <summary>
    /// Subscribes to a static event; the matching removal in OnDisable keeps a hidden or destroyed
    /// panel off the event's listener list.
    /// </summary>
    private void OnEnable()
    {
        InputGodBlockSculptState.onModeChanged += InputGodBlockSculptState_onModeChanged;
    }

    private void OnDisable()
    {
        InputGodBlockSculptState.onModeChanged -= InputGodBlockSculptState_onModeChanged;
    }

    /// <summary>
    /// Only the toggle for the new mode is switched on here; no toggle is switched off. The label
    /// is then rebuilt from the input state.
    /// </summary>
    private void InputGodBlockSculptState_onModeChanged(InputGodBlockSculptState.SculptMode sculptMode)
    {
        switch (sculptMode)
        {
            case InputGodBlockSculptState.SculptMode.WHOLE:
                modeBlockTgl.isOn = true;
                break;
            case InputGodBlockSculptState.SculptMode.SIDE:
                modeSideTgl.isOn = true;
                break;
            case InputGodBlockSculptState.SculptMode.CORNER:
                modeCornerTgl.isOn = true;
                break;
            case InputGodBlockSculptState.SculptMode.VERTEX:
                modeVertexTgl.isOn = true;
                break;
        }
        UpdateLabel();
    }

    /// <summary>
    /// Reads the mode from the current input state, not from an argument, so the same method serves
    /// both Activate and the event handler.
    /// </summary>
    private void UpdateLabel()
    {
        // The cast gives null for any other input state, so this method needs the sculpt state to
        // be current.
        InputGodBlockSculptState inputGodBlockSculptState = InputManager.instance.currentInputState as InputGodBlockSculptState;
        switch (inputGodBlockSculptState.sculptMode)
        {
            case InputGodBlockSculptState.SculptMode.WHOLE:
                mainLbl.text = "Click and drag to adjust\nHold [Ctrl] to Flatten\nHold [Alt] to match neighbours";
                break;
            case InputGodBlockSculptState.SculptMode.SIDE:
                mainLbl.text = "Click and drag to adjust\nHold [Ctrl] to disable snapping";
                break;
            case InputGodBlockSculptState.SculptMode.CORNER:
                mainLbl.text = "Click and drag to adjust\nHold [Ctrl] to disable snapping";
                break;
            case InputGodBlockSculptState.SculptMode.VERTEX:
                mainLbl.text = "Click and drag to adjust";
                break;
        }
    }

    /// <summary>
    /// Calls with isOn false are ignored, so the off callback from a previously selected toggle
    /// never changes the mode. Only the toggle being turned on calls ChangeMode.
    /// </summary>
    public void ClickModeBlock(bool isOn)
    {
        if (isOn)
        {
            (InputManager.instance.currentInputState as InputGodBlockSculptState).ChangeMode(InputGodBlockSculptState.SculptMode.WHOLE);
        }
    }

    public void ClickModeSide(bool isOn)
    {
        if (isOn)
        {
            (InputManager.instance.currentInputState as InputGodBlockSculptState).ChangeMode(InputGodBlockSculptState.SculptMode.SIDE);
        }
    }

    public void ClickModeCorner(bool isOn)
    {
        if (isOn)
        {
            (InputManager.instance.currentInputState as InputGodBlockSculptState).ChangeMode(InputGodBlockSculptState.SculptMode.CORNER);
        }
    }

    public void ClickModeVertex(bool isOn)
    {
        if (isOn)
        {
            (InputManager.instance.currentInputState as InputGodBlockSculptState).ChangeMode(InputGodBlockSculptState.SculptMode.VERTEX);
        }
    }
}
