/*
 * A pooled compact icon for one transport rule: the item's sprite plus one badge image that marks
 * which of the four rule types applies. Hovering shows a tooltip that describes the rule with the
 * item's name filled in. A row with no rule acts as the default entry and shows an
 * all-resources-allowed tooltip. Deactivate clears the rule, so a reused row shows that default
 * tooltip until Init is called again.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using I2.Loc;

public class EntityTransportConnectionRuleRowUI : AssetPoolItem, IPointerEnterHandler, IPointerExitHandler {
	public Image iconImg;

    public GameObject blacklistFullImg;
    public GameObject blacklistStorageImg;
    public GameObject whitelistFullImg;
    public GameObject whitelistStorageImg;

    /// <summary>
    /// Null means this row has no rule, as for a row never given one through Init or one cleared by
    /// Deactivate.
    /// </summary>
    TransportConnectionRule rule;

    //=========================================================

    public void Init(TransportConnectionRule rule){
        this.rule = rule;
        iconImg.sprite = IconManager.instance.GetSpriteIcon(rule.itemTypeId);
        // For the four known types exactly one badge is active; any other value leaves all four
        // hidden.
        blacklistFullImg.SetActive(rule.type == TransportRuleType.BLACKLIST_FULL);
        blacklistStorageImg.SetActive(rule.type == TransportRuleType.BLACKLIST_EXCEPTSTORAGE);
        whitelistFullImg.SetActive(rule.type == TransportRuleType.WHITELIST_FULL);
        whitelistStorageImg.SetActive(rule.type == TransportRuleType.WHITELIST_ONLY_STORAGE);
    }

    //========================================================

    public override void Deactivate(){
        // Clears the rule so a pooled row does not describe a stale rule before it is initialised
        // again.
        rule = null;
        GameUI.instance.uiTooltip2UI.Deactivate(this);
        base.Deactivate();
    }

    //========================================================

    public void OnPointerEnter(PointerEventData eventData){
        // With no rule the tooltip describes the all-items default instead of a specific item.
        if (rule == null){
            GameUI.instance.uiTooltip2UI.Activate(this, ItemID._ALL_ITEMS.ToName(), LocalizationManager
                .GetTranslation("RuleAllResourcesAllowed")
                .ParseGameText());
            return;
        }
        // Blacklist and whitelist types share one branch each, and the exact type selects which
        // translation key is used. Unknown types show nothing.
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
        GameUI.instance.uiTooltip2UI.Deactivate(this);
    }

    //=========================================================
}
