/*
 * Pooled UI rows for editing one victory condition group while hosting multiplayer. The group row
 * takes a ScenarioVictoryConditionGroup and draws one entry row per condition, with a
 * HostMultiplayerVictoryConditionGroupRowEntryAndRowUI between consecutive entries. Entry rows
 * raise onEdit and onRemove. The group row handles these by opening the edit window, or by
 * removing the condition, saving ProjectRomeUser.me and redrawing. When the group empties, or its
 * own remove is clicked, it raises its own onRemove for its owner. The two classes with empty
 * bodies are plain pool items.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using MiroRix.UI;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

#endregion

public class HostMultiplayerVictoryConditionGroupRowEntryAndRowUI : AssetPoolItem
{
}

public class HostMultiplayerVictoryConditionGroupRowEntryRowUI : AssetPoolItem
{
    #region Fields

    public TextMeshProUGUI titleTxt;

    public Image iconImg;

    public Button editBtn;

    public Button removeBtn;

    #endregion

    #region Properties

    public ScenarioVictoryConditionInfo victoryConditionInfo { get; private set; }

    #endregion

    #region Events

    public event Action<HostMultiplayerVictoryConditionGroupRowEntryRowUI> onEdit;

    public event Action<HostMultiplayerVictoryConditionGroupRowEntryRowUI> onRemove;

    #endregion

    #region Methods

    /// <summary>
    /// The edit button is hidden for Annihilation, Most_Cash_Money and Most_Victory_Points even
    /// when buttons are shown. The remove button follows shouldShowButtons alone.
    /// </summary>
    public void Init(ScenarioVictoryConditionInfo victoryConditionInfo,
                     bool shouldShowButtons)
    {
        this.victoryConditionInfo = victoryConditionInfo;

        iconImg.sprite = IconManager.instance.GetSpriteIcon(victoryConditionInfo.typeId);
        editBtn.gameObject.SetActive(shouldShowButtons && victoryConditionInfo.typeId != ScenarioVictoryID.Annihilation && victoryConditionInfo.typeId != ScenarioVictoryID.Most_Cash_Money && victoryConditionInfo.typeId != ScenarioVictoryID.Most_Victory_Points);
        removeBtn.gameObject.SetActive(shouldShowButtons);

        titleTxt.text = victoryConditionInfo.GetDescription();
    }

    /// <summary>
    /// Clearing the condition and every subscriber means a reused pooled row starts with no
    /// handlers from its previous owner.
    /// </summary>
    public override void Deactivate()
    {
        base.Deactivate();

        victoryConditionInfo = null;
        onEdit = null;
        onRemove = null;
    }

    #endregion

    #region UI events

    public void ClickEdit()
    {
        onEdit?.Invoke(this);
    }

    public void ClickRemove()
    {
        onRemove?.Invoke(this);
    }

    #endregion
}

public class HostMultiplayerVictoryConditionGroupRowUI : AssetPoolItem
{
    #region Fields

    public Transform rowHolderTfm;

    public GameObject buttonsGrp;

    public GameObject emptyMessageGrp;

    public GameObject removeBtn;

    public Button addVictoryConditionBtn;

    /// <summary>
    /// Rows taken from the pool by DrawRows, kept so that ClearRows can return each one.
    /// </summary>
    private List<HostMultiplayerVictoryConditionGroupRowEntryRowUI> entryRowUIs = new List<HostMultiplayerVictoryConditionGroupRowEntryRowUI>();

    private List<HostMultiplayerVictoryConditionGroupRowEntryAndRowUI> entryAndRowUIs = new List<HostMultiplayerVictoryConditionGroupRowEntryAndRowUI>();

    private List<ScenarioVictoryConditionGroup> victoryConditionGroups;

    private bool isTimeLimit;

    private bool shouldShowButtons;

    private int totalGroupCount;

    #endregion

    #region Properties

    public ScenarioVictoryConditionGroup victoryConditionGroup { get; private set; }

    #endregion

    #region Events

    public event Action<HostMultiplayerVictoryConditionGroupRowUI> onRemove;

    #endregion

    #region Methods

    /// <summary>
    /// totalGroupCount decides whether this group's remove button can show, and Init draws the rows
    /// at once.
    /// </summary>
    public void Init(int totalGroupCount,
                     List<ScenarioVictoryConditionGroup> victoryConditionGroups,
                     ScenarioVictoryConditionGroup victoryConditionGroup,
                     bool isTimeLimit,
                     bool shouldShowButtons)
    {
        this.totalGroupCount = totalGroupCount;
        this.victoryConditionGroups = victoryConditionGroups;
        this.victoryConditionGroup = victoryConditionGroup;
        this.isTimeLimit = isTimeLimit;
        this.shouldShowButtons = shouldShowButtons;
        buttonsGrp.SetActive(shouldShowButtons);

        DrawRows();
    }

    public override void Deactivate()
    {
        base.Deactivate();

        ClearRows();

        victoryConditionGroups = null;
        victoryConditionGroup = null;
        onRemove = null;
    }

    private void ClearRows()
    {
        // Each row is returned to the pool, from the last index down, before the list is emptied.
        int index = entryRowUIs.Count;

        while (index-- > 0)
        {
            ResourceSingleton<AssetPoolManager>.Instance.ResetItem<HostMultiplayerVictoryConditionGroupRowEntryRowUI>(entryRowUIs[index]);
        }

        entryRowUIs.Clear();

        index = entryAndRowUIs.Count;

        while (index-- > 0)
        {
            ResourceSingleton<AssetPoolManager>.Instance.ResetItem<HostMultiplayerVictoryConditionGroupRowEntryAndRowUI>(entryAndRowUIs[index]);
        }

        entryAndRowUIs.Clear();
    }

    private void DrawRows()
    {
        ClearRows();

        // The remove button needs buttons enabled and more than one group, so a lone group cannot
        // be removed this way.
        removeBtn.SetActive(shouldShowButtons && totalGroupCount > 1);
        emptyMessageGrp.SetActive(victoryConditionGroup.victoryConditionInfos.Count == 0);

        // A connector row goes before every entry except the first, so three conditions give
        // entry, connector, entry, connector, entry.
        var isFirst = true;

        foreach (var victoryConditionInfo in victoryConditionGroup.victoryConditionInfos)
        {
            if (!isFirst)
            {
                var entryAndRowUI = ResourceSingleton<AssetPoolManager>.Instance.Get<HostMultiplayerVictoryConditionGroupRowEntryAndRowUI>();
                entryAndRowUI.Activate(rowHolderTfm);
                entryAndRowUIs.Add(entryAndRowUI);
            }

            var entryRowUI = ResourceSingleton<AssetPoolManager>.Instance.Get<HostMultiplayerVictoryConditionGroupRowEntryRowUI>();
            entryRowUI.Init(victoryConditionInfo, shouldShowButtons);
            entryRowUI.onEdit += RowUIOnonEdit;
            entryRowUI.onRemove += RowUIOnonRemove;
            entryRowUI.Activate(rowHolderTfm);
            entryRowUIs.Add(entryRowUI);

            isFirst = false;
        }

        // Add shows only with fewer than three conditions. When the user's settings have a time
        // limit above zero, it also needs the group to be empty. With no limit and two conditions
        // it shows; with a 12-month limit and one condition it is hidden; three conditions always
        // hide it.
        addVictoryConditionBtn.gameObject.SetActive(victoryConditionGroup.victoryConditionInfos.Count < 3 && (ProjectRomeUser.me.multiplayerGameSettings.timeLimitInMonths <= 0 || victoryConditionGroup.victoryConditionInfos.Count == 0));
    }

    #endregion

    #region Event handling

    private void RowUIOnonEdit(HostMultiplayerVictoryConditionGroupRowEntryRowUI obj)
    {
        // The group is stored on the user before the edit window opens, the same way ClickAdd does
        // for the create window.
        ProjectRomeUser.me.currentEditingVictoryConditionGroup = victoryConditionGroup;

        WindowManager.instance.OpenWindow<EditVictoryConditionWindow>(new EditVictoryConditionWindowParams {scenarioVictoryConditionInfo = obj.victoryConditionInfo});
    }

    private void RowUIOnonRemove(HostMultiplayerVictoryConditionGroupRowEntryRowUI obj)
    {
        // Removing the last condition drops the whole group through onRemove instead of redrawing
        // an empty one; otherwise the list is redrawn. The user is saved either way.
        victoryConditionGroup.victoryConditionInfos.Remove(obj.victoryConditionInfo);

        ProjectRomeUser.me.Save();

        if (victoryConditionGroup.victoryConditionInfos.Count == 0)
        {
            onRemove?.Invoke(this);
        }
        else
        {
            DrawRows();
        }
    }

    #endregion

    #region UI events

    public void ClickAdd()
    {
        ProjectRomeUser.me.currentEditingVictoryConditionGroup = victoryConditionGroup;

        WindowManager.instance.OpenWindow<CreateVictoryConditionWindow>(new CreateVictoryConditionWindowParams {isTimeLimit = isTimeLimit});
    }

    public void ClickRemove()
    {
        onRemove?.Invoke(this);
    }

    #endregion
}

public class HostMultiplayerVictoryConditionGroupSepRowUI : AssetPoolItem
{
}
