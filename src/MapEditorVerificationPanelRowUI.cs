/*
 * Shows one verification error as a pooled row: Init keeps the error and displays its name, and
 * the go-to button asks that error to move to its location.
 */
using MiroRix.UI;
using UnityEngine;
using UnityEngine.Serialization;
using I2.Loc;
using TMPro;

public class MapEditorVerificationPanelRowUI : AssetPoolItem {
    public TextMeshProUGUI titleLbl;
    
    private ScenarioGameVerificationError verificationError;

    public void Init(ScenarioGameVerificationError verificationError) {
        this.verificationError = verificationError;
        titleLbl.text          = verificationError.GetName();
    }

    public void ClickGoTo() {
        verificationError.GoToLocation();
    }

    public void ToggleExpand(bool isOn) {
        
    }
}
