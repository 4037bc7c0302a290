/*
 * Shows in-game help as a column of category toggles plus a content column built from localization
 * keys and resource textures. On open, DrawCategories takes one pooled row per Category value,
 * records it in categoryRowDicts and links it to the toggle group, and ProcessOpen then switches
 * the GettingStarted toggle on. That toggle's change event reaches RowUIOnonToggle, which calls
 * RefreshContent. RefreshContent returns the old content rows to the pool and walks the category's
 * index list in contentDict: an index below 100 yields an optional header row plus a text row, and
 * any other index yields an image row. Closing returns every pooled row, and the close actions
 * open the menu that fits the current mode.
 */
using UnityEngine;
using MiroRix.UI;
using System.Collections.Generic;
using System.Collections;
using MiroRix;
using Newtonsoft.Json;
using UnityEngine.UI;
using TMPro;

public class HelpWindow : ProjectRomeWindow
{
    /// <summary>
    /// The integer value of each member is used in the localization keys "Help_{n}_..." and as the
    /// key into contentDict, so reordering or inserting members shifts which texts each category
    /// shows.
    /// </summary>
    public enum Category
    {
        GettingStarted,
        RoadsAndPaths,
        UnderstandingEnergy,
        TerritoryAndMap,
        Research,
    }

    public ToggleGroup categoryToggleGrp;
    /// <summary>
    /// Parent transform under which DrawCategories activates the pooled category rows.
    /// </summary>
    public Transform categoryHolderTfm;

    public TextMeshProUGUI titleLbl;
    /// <summary>
    /// Parent transform under which RefreshContent activates header, text and image rows, in list
    /// order.
    /// </summary>
    public Transform contentHolderTfm;

    /// <summary>
    /// Ordered content indices per category. Each index below 100 names a Header/Content
    /// localization key pair, and each index of 100 or more names a texture under Resources
    /// "UI/Help/help_{n}". For example, 101 in RoadsAndPaths loads "UI/Help/help_101".
    /// </summary>
    Dictionary<Category, List<int>> contentDict;
    /// <summary>
    /// One live pooled row per category. DrawCategories fills it, ClearCategories empties it, and
    /// ProcessOpen indexes it directly.
    /// </summary>
    Dictionary<Category, HelpWindowCategoryRowUI> categoryRowDicts;

    public HelpWindow()
    {
        contentDict = new Dictionary<Category, List<int>>();
        contentDict.Add(Category.GettingStarted, new List<int>() { 0, 1, 2});
        contentDict.Add(Category.RoadsAndPaths, new List<int>() { 0, 1, 2, 3, 4, 5, 6, 7, 8, 101 });
        // List order is display order, so entry 5 is shown second here, right after entry 0.
        contentDict.Add(Category.UnderstandingEnergy, new List<int>() { 0, 5, 1, 2, 3, 4 });
        contentDict.Add(Category.TerritoryAndMap, new List<int>() { 0, 1, 2, 3, 4, 6 });
        contentDict.Add(Category.Research, new List<int>() { 0, 1, 2, 3 });

        categoryRowDicts = new Dictionary<Category, HelpWindowCategoryRowUI>();
    }

    /// <summary>
    /// DrawCategories must run before the dictionary lookup below, or GettingStarted would have no
    /// row and the lookup would throw.
    /// </summary>
    protected override IEnumerator ProcessOpen(WindowParams parameters)
    {
        DrawCategories();

        // Switching the toggle on fires its onValueChanged, which reaches RefreshContent through
        // the row's onToggle event, so the first category's content is drawn here without a direct
        // call.
        categoryRowDicts[Category.GettingStarted].mainTgl.isOn = true;

        return base.ProcessOpen(parameters);
    }

    /// <summary>
    /// Pooled rows are handed back before the base close runs, so the next open starts from an
    /// empty pool state for these row types.
    /// </summary>
    protected override IEnumerator ProcessClose()
    {
        ClearCategories();
        ClearContent();

        return base.ProcessClose();
    }

    void ClearCategories()
    {
        // Returns every pooled category row. The dictionary is cleared next so it holds no
        // references to rows the pool may hand out again.
        ResourceSingleton<AssetPoolManager>.Instance.ResetItems<HelpWindowCategoryRowUI>();
        categoryRowDicts.Clear();
    }

    void DrawCategories()
    {
        // Clearing first keeps a second open from adding a second set of rows.
        ClearCategories();

        foreach (var category in EnumUtil.GetValues<Category>())
        {
            var helpWindowCategoryRowUI = ResourceSingleton<AssetPoolManager>.Instance.Get<HelpWindowCategoryRowUI>();
            helpWindowCategoryRowUI.Init(category, categoryToggleGrp);
            // The row's Deactivate sets onToggle to null, so this subscription ends when the row
            // goes back to the pool.
            helpWindowCategoryRowUI.onToggle += RowUIOnonToggle;
            helpWindowCategoryRowUI.mainLbl.text = I2.Loc.LocalizationManager.GetTranslation(ReusableData.FormatString("Help_{0}_Title", (int)category));
            helpWindowCategoryRowUI.Activate(categoryHolderTfm);

            // The indexer overwrites any entry rather than throwing on a duplicate key.
            categoryRowDicts[category] = helpWindowCategoryRowUI;
        }
    }

    void RowUIOnonToggle(Category category)
    {
        RefreshContent(category);
    }

    void ClearContent()
    {
        // Returns all three content row types, since one category can mix headers, texts and
        // images.
        ResourceSingleton<AssetPoolManager>.Instance.ResetItems<HelpWindowContentsImageRowUI>();
        ResourceSingleton<AssetPoolManager>.Instance.ResetItems<HelpWindowContentsHeaderRowUI>();
        ResourceSingleton<AssetPoolManager>.Instance.ResetItems<HelpWindowContentsTextRowUI>();
    }

    /// <summary>
    /// Example: for RoadsAndPaths (1) with index 3, the keys are "Help_1_Header3" and
    /// "Help_1_Content3". For index 101, the texture path is "UI/Help/help_101" and no header or
    /// text row is made.
    /// </summary>
    void RefreshContent(Category category)
    {
        // Clearing first keeps switching categories from stacking the previous category's rows
        // under the new ones.
        ClearContent();

        titleLbl.text = I2.Loc.LocalizationManager.GetTranslation(ReusableData.FormatString("Help_{0}_Title", (int)category));

        var contentIndexList = contentDict[category];

        foreach (var contentIndex in contentIndexList)
        {
            // The threshold of 100 splits the indices into text items and image items.
            if (contentIndex < 100)
            {
                // Header

                var headerKey = ReusableData.FormatString("Help_{0}_Header{1}", (int)category, contentIndex);
                var headerValue = I2.Loc.LocalizationManager.GetTranslation(headerKey);

                // A header is optional: when the translation is null or empty, no header row is
                // made, but the text row below is still added.
                if(!string.IsNullOrEmpty(headerValue))
                {
                    var headerRowUI = ResourceSingleton<AssetPoolManager>.Instance.Get<HelpWindowContentsHeaderRowUI>();
                    headerRowUI.contentLbl.text = headerValue;
                    headerRowUI.Activate(contentHolderTfm);
                }

                // Text

                var contentRowUI = ResourceSingleton<AssetPoolManager>.Instance.Get<HelpWindowContentsTextRowUI>();
                var contentKey = ReusableData.FormatString("Help_{0}_Content{1}", (int)category, contentIndex);

                contentRowUI.contentLbl.text = I2.Loc.LocalizationManager.GetTranslation(contentKey);
                contentRowUI.Activate(contentHolderTfm);
            }
            else
            {
                // Image

                var contentRowUI = ResourceSingleton<AssetPoolManager>.Instance.Get<HelpWindowContentsImageRowUI>();

                // The texture is loaded by its content index, so an image file name must match an
                // index of 100 or more in contentDict.
                var texture = Resources.Load<Texture2D>(ReusableData.FormatString("UI/Help/help_{0}", contentIndex));
                contentRowUI.contentImg.texture = texture;

                // The LayoutElement's minimum size is set to the texture's pixel size, so a
                // 512×256 image reserves at least 512×256 in the layout.
                contentRowUI.contentImg.GetComponent<LayoutElement>().minWidth = texture.width;
                contentRowUI.contentImg.GetComponent<LayoutElement>().minHeight = texture.height;

                contentRowUI.Activate(contentHolderTfm);
            }
        }
    }

    /// <summary>
    /// The menu to return to depends on the mode: in a game it opens GameMenuWindow, in the
    /// scenario editor ScenarioMenuWindow, and otherwise MainMenuWindow.
    /// </summary>
    void DoClose()
    {
        if (CoreManager.instance.IsInGame())
        {
            WindowManager.instance.OpenWindow<GameMenuWindow>();
        }
        else if (CoreManager.instance.IsInScenarioEditor())
        {
            WindowManager.instance.OpenWindow<ScenarioMenuWindow>();
        }
        else
        {
            WindowManager.instance.OpenWindow<MainMenuWindow>();
        }
    }

    /// <summary>
    /// A right click and the close button both take the same DoClose path.
    /// </summary>
    protected override void OnRightClick()
    {
        DoClose();
    }

    public void ClickClose()
    {
        DoClose();
    }

    /// <summary>
    /// Redraws content directly, without changing which category toggle is on.
    /// </summary>
    public void ClickCategory(Category category)
    {
        RefreshContent(category);
    }
}
