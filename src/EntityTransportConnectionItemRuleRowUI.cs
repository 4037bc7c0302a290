/*
 * A pooled list row for one transport rule, showing the item's icon and name. Hovering shows a
 * tooltip that describes the rule type with the item's name filled in. ClickRemove deletes the
 * rule from its vehicle stop and returns this row to the pool.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TMPro;
using I2.Loc;

public class EntityTransportConnectionItemRuleRowUI : AssetPoolItem, IPointerEnterHandler, IPointerExitHandler {
	[Header("Main")]
    public Image iconImg;
    public TextMeshProUGUI mainLbl;

    /// <summary>
    /// Set by Init and read by the hover tooltip and by removal; Deactivate does not clear it.
    /// </summary>
    TransportConnectionRule rule;

    //=========================================================

    public void Init(TransportConnectionRule rule){
        this.rule = rule;
        iconImg.sprite = IconManager.instance.GetSpriteIcon(rule.itemTypeId);
        mainLbl.text = rule.itemTypeId.ToName();
    }

    //========================================================

    public override void Activate(){
        // Adds nothing beyond the base activation.
        base.Activate();
    }

    //========================================================

    public override void Deactivate(){
        // Hides any tooltip this row owns, so it does not linger after the row goes back to the
        // pool.
        GameUI.instance.uiTooltip2UI.Deactivate(this);
        base.Deactivate();
    }

    //========================================================

    private void OnRemove(){
        // The rule is removed from its stop, identified by item type and rule type, before the row
        // returns itself to the pool.
        rule.vehicleStop.RemoveTransportRule(rule.itemTypeId, rule.type);
        ResourceSingleton<AssetPoolManager>.Instance.ResetItem(this);
    }

    //========================================================

    public void ClickRemove(){
        OnRemove();
    }

    //========================================================

    public void OnPointerEnter(PointerEventData eventData){
        // The two blacklist types share one branch and the two whitelist types share the other,
        // and the exact type picks the text. Any other rule type shows no tooltip.
        switch(rule.type){
            case TransportRuleType.BLACKLIST_FULL:
            case TransportRuleType.BLACKLIST_EXCEPTSTORAGE:
                GameUI.instance.uiTooltip2UI.Activate(this, rule.itemTypeId.ToName(), ReusableData
                    .FormatString(LocalizationManager.GetTranslation(rule.type == TransportRuleType.BLACKLIST_EXCEPTSTORAGE ? "BlacklistRuleExceptStorage" : "BlacklistRuleFull"), rule.itemTypeId.ToName())
                    .ParseGameText());
                break;
            case TransportRuleType.WHITELIST_FULL:
            case TransportRuleType.WHITELIST_ONLY_STORAGE:
                GameUI.instance.uiTooltip2UI.Activate(this, rule.itemTypeId.ToName(), ReusableData
                    .FormatString(LocalizationManager.GetTranslation(rule.type == TransportRuleType.WHITELIST_ONLY_STORAGE ? "WhitelistRuleStorageOnly" : "WhitelistRuleFull"), rule.itemTypeId.ToName())
                    .ParseGameText());
                break;
        }
    }

    //========================================================

    public void OnPointerExit(PointerEventData eventData){
        // Hides only the tooltip that this row activated.
        GameUI.instance.uiTooltip2UI.Deactivate(this);
    }

    //=========================================================
}
