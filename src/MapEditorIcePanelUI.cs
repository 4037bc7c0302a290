/*
 * Ice tool panel. Activate only shows the panel, and ClickClearAllIce empties the collection
 * returned by Game.instance.GetAllIces. UpdateFishCount enables the clear button only while the
 * game's fish count is above zero.
 */
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class MapEditorIcePanelUI : BaseMonoBehaviour {
    public Button clearBtn;

    private bool isExternalSet;
    
    public void Activate() {
        gameObject.SetActive(true);
    }
    private void OnEnable() {
    }
    private void OnDisable() {
    }
    private void InputGodPaintFishState_onFishTypeChanged(WaterContentID waterContentTypeID) {
        isExternalSet = true;
        
        isExternalSet = false;
    }

    private void UpdateFishCount() {
        clearBtn.interactable = (Game.instance.GetFishCount() > 0);
    }
    private void ClearAllIce() {
        Game.instance.GetAllIces().Clear();
    }
    public void ClickClearAllIce() {
        ClearAllIce();
    }
}
