/*
 * Shows the result of the last scenario verification in one of three states: no result yet,
 * passed, or a list of pooled rows with one row per error. Activate and the verify button both
 * redraw from Game.instance's error list, and Close returns the rows to the pool before hiding.
 */
using System;
using System.Collections.Generic;
using MiroRix.UI;
using UnityEngine;
using UnityEngine.Serialization;
using I2.Loc;
using TMPro;

public class MapEditorVerificationPanelUI : BaseMonoBehaviour {
    public TextMeshProUGUI      mainLbl;
    public GameObject           unverifiedGrp;
    public GameObject           passedGrp;
    public GameObject           errorsGrp;
    public TextMeshProUGUI      errorsLbl;
    public Transform            rowHolder;
    [NonSerialized] private List<MapEditorVerificationPanelRowUI> rows = new List<MapEditorVerificationPanelRowUI>();
    
    public void Activate() {
        DrawRows();
        
        gameObject.SetActive(true);
    }

    public void Close() {
        ClearRows();

        gameObject.SetActive(false);
    }

    /// <summary>
    /// Asks the pool to reset every row item of this type, then forgets the local references.
    /// </summary>
    private void ClearRows() {
        ResourceSingleton<AssetPoolManager>.Instance.ResetItems<MapEditorVerificationPanelRowUI>();
        rows.Clear();
    }
    
    /// <summary>
    /// A null error list means verification has not run and an empty one means it passed; only
    /// otherwise are the header and rows built. Clearing first stops a redraw from stacking new
    /// rows on old ones.
    /// </summary>
    private void DrawRows() {
        ClearRows();
        
        unverifiedGrp.SetActive(false);
        passedGrp.SetActive(false);
        errorsGrp.SetActive(false);
        
        if ( Game.instance.editorCurrentScenarioGame.tempVerificationErrors == null ) {
            unverifiedGrp.gameObject.SetActive(true);
            return;
        }
        
        if ( Game.instance.editorCurrentScenarioGame.tempVerificationErrors.Count == 0 ) {
            passedGrp.gameObject.SetActive(true);
            return;
        }
        
        errorsGrp.gameObject.SetActive(true);
        int errorCount = Game.instance.editorCurrentScenarioGame.tempVerificationErrors.Count;
        // One error uses the singular text; any other count, for example 3, fills the plural text
        // with that number.
        if ( errorCount == 1 ) {
            errorsLbl.text = LocalizationManager.GetTranslation("MapEditorVerificationErrors_Single");
        }
        else {
            errorsLbl.text = ReusableData.FormatString(LocalizationManager.GetTranslation("MapEditorVerificationErrors_Plural"), errorCount);
        }
        
        foreach ( ScenarioGameVerificationError verificationError in Game.instance.editorCurrentScenarioGame.tempVerificationErrors ) {
            MapEditorVerificationPanelRowUI row = ResourceSingleton<AssetPoolManager>.Instance.Get<MapEditorVerificationPanelRowUI>();
            row.Init(verificationError);
            row.Activate(rowHolder);
            
            rows.Add(row);
        }
    }

    private void DoVerify() {
        Game.instance.VerifyScenarioEditorMap();
        DrawRows();
    }

    public void ClickClose() {
        Close();
    }

    public void ClickVerify() {
        DoVerify();
    }
}
