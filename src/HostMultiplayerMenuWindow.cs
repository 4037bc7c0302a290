/*
 * Lists the competitive multiplayer presets as pooled rows for hosting a game, titled and set up
 * for either a private or a public game. ProcessOpen reads the Params, picks the title and calls
 * DrawRows. The private flag stored there is passed to each row and to the custom-game window.
 * Back and right-click both return to PlayMultiplayerWindow.
 */
using MiroRix.UI;

#region Using Directives

#endregion

public class HostMultiplayerMenuWindow : ProjectRomeWindow
{
    #region Fields

    public TMPro.TextMeshProUGUI titleLbl;

    [UnityEngine.Header("Rows")]
    public UnityEngine.Transform rowHolderTfm;

    public UnityEngine.GameObject moreMapsGrp;

    /// <summary>
    /// Set by ProcessOpen. DrawRows and ClickHostCustomGame both read it, so the window must have
    /// been opened with a Params instance.
    /// </summary>
    private Params param;

    #endregion

    #region Private Methods

    /// <summary>
    /// The window keeps no list of its rows, so clearing goes through the pool by row type.
    /// </summary>
    private void ClearRows()
    {
        ResourceSingleton<AssetPoolManager>.Instance.ResetItems<PlayMultiplayerCompetitiveWindowRowUI>();
    }

    private void DrawRows()
    {
        ClearRows();

        foreach (var multiplayerTemplate in ResourceSingleton<MultiplayerManager>.Instance.competitiveMultiplayerPresets)
        {
            var uiRow = ResourceSingleton<AssetPoolManager>.Instance.Get<PlayMultiplayerCompetitiveWindowRowUI>();
            uiRow.Init(multiplayerTemplate, param.isPrivate);
            uiRow.Activate(rowHolderTfm);
        }

        // Moving the group last keeps it below the rows that were just activated.
        moreMapsGrp.transform.SetAsLastSibling();
    }

    #endregion

    #region Overrides

    public override void FinaliseDestroy()
    {
        // Rows go back to the pool before the base teardown runs.
        ClearRows();

        base.FinaliseDestroy();
    }

    #endregion

    #region ProjectRomeWindow Overrides

    protected override System.Collections.IEnumerator ProcessOpen(WindowParams parameters)
    {
        param = parameters as Params;

        titleLbl.text = param.isPrivate ? I2.Loc.LocalizationManager.GetTranslation("MultiplayerHostPrivate") : I2.Loc.LocalizationManager.GetTranslation("MultiplayerHostPublic");

        DrawRows();

        return base.ProcessOpen(parameters);
    }

    #endregion

    #region Event handling/Delegates

    protected override void OnRightClick()
    {
        DoBack();
    }

    #endregion

    #region UI events

    private void DoBack()
    {
        WindowManager.instance.OpenWindow<PlayMultiplayerWindow>();
    }

    public void ClickBack()
    {
        DoBack();
    }

    public void ClickHostCustomGame()
    {
        WindowManager.instance.OpenWindow<HostMultiplayerWindow>(new HostMultiplayerWindow.Param {isPrivate = param.isPrivate});
    }

    #endregion

    public class Params : WindowParams
    {
        #region Fields

        public bool isPrivate;

        #endregion
    }
}
