/*
 * Builds frontier header rows from CoreManager's current frontiers, then either its archived
 * frontiers or a button to load them, hiding any whose start month lies after the present UTC
 * month. Opening draws the list, asks HighScoreManager for each current frontier's board and
 * subscribes to the archive-loaded event. That event redraws and fetches boards for the archived
 * frontiers, and FinaliseDestroy unsubscribes. Every board response rebuilds the whole list, and
 * each build registers one frontier as seen.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MiroRix.UI;

public class FrontiersWindow : ProjectRomeWindow
{
    [Header("Rows")] 
    public Transform rowHolder;

    private void ClearFrontiers()
    {
        AssetPoolManager.Instance.ResetItems<FrontiersWindowFrontierHeaderRowUI>();
        AssetPoolManager.Instance.ResetItems<FrontiersWindowLoadArchiveRowUI>();
    }
    
    private void DrawFrontiers()
    {
        ClearFrontiers();

        // Only the first frontier that passes the month filter, in list order, is registered as
        // seen. The flag carries into the archive loop, so an archived frontier is registered only
        // when no current one was shown.
        bool hasRegisteredSeenNewestFrontier = false;
        
        // Logs how many current frontiers CoreManager holds, each time the list is built.
        Debug.LogFormat( "CoreManager.instance.GetFrontiers(): {0}", CoreManager.instance.GetFrontiers().Count );
        
        foreach ( CoreManager.ServerFrontier serverFrontier in CoreManager.instance.GetFrontiers() )
        {
            // Compared by year and month only, in UTC. With the present in month 5 of year Y, a
            // start in month 5 or earlier of Y shows, month 6 of Y is hidden, and any month of an
            // earlier year shows.
            System.DateTime nowTime = System.DateTime.UtcNow;
            System.DateTime frontierTime = serverFrontier.id.ToFrontierStartDateTime();
            // Don't show any future frontiers
            if ( frontierTime.Year < nowTime.Year || (frontierTime.Year == nowTime.Year && frontierTime.Month <= nowTime.Month) )
            {
                if ( !hasRegisteredSeenNewestFrontier )
                {
                    hasRegisteredSeenNewestFrontier = true;
                    
                    ProjectRomeUser.me.RegisterSeenFrontier( serverFrontier.id );
                }
                
                // Header
                FrontiersWindowFrontierHeaderRowUI rowUI = AssetPoolManager.Instance.Get<FrontiersWindowFrontierHeaderRowUI>();
                rowUI.Init( serverFrontier );
                rowUI.Activate( rowHolder );
            }
        }

        // Archived frontiers
        if ( CoreManager.instance.GetArchivedFrontiers().Count == 0 )
        {
            // Load archive button
            FrontiersWindowLoadArchiveRowUI loadArchive = AssetPoolManager.Instance.Get<FrontiersWindowLoadArchiveRowUI>();
            // With no archived frontiers a load-archive row is drawn instead. When
            // onArchiveFrontiersLoaded fires, the list is rebuilt, and archived rows replace the
            // button if the archive is no longer empty.
            loadArchive.Init();
            loadArchive.Activate( rowHolder );
        }
        else
        {
            foreach ( CoreManager.ServerFrontier serverFrontier in CoreManager.instance.GetArchivedFrontiers() )
            {
                System.DateTime nowTime = System.DateTime.UtcNow;
                System.DateTime frontierTime = serverFrontier.id.ToFrontierStartDateTime();
                // Don't show any future frontiers
                if ( frontierTime.Year < nowTime.Year || (frontierTime.Year == nowTime.Year && frontierTime.Month <= nowTime.Month) )
                {
                    if ( !hasRegisteredSeenNewestFrontier )
                    {
                        hasRegisteredSeenNewestFrontier = true;
                    
                        ProjectRomeUser.me.RegisterSeenFrontier( serverFrontier.id );
                    }
                
                    // Header
                    FrontiersWindowFrontierHeaderRowUI rowUI = AssetPoolManager.Instance.Get<FrontiersWindowFrontierHeaderRowUI>();
                    rowUI.Init( serverFrontier );
                    rowUI.Activate( rowHolder );
                }
            }
        }
    }

    public override void FinaliseDestroy()
    {
        ClearFrontiers();

        CoreManager.instance.onArchiveFrontiersLoaded -= InstanceOnonArchiveFrontiersLoaded;
        
        base.FinaliseDestroy();
    }

    protected override IEnumerator ProcessOpen( WindowParams parameters )
    {
        DrawFrontiers();
        FetchBoards( CoreManager.instance.GetFrontiers() );
        // Subscribed after the first draw; FinaliseDestroy removes the same handler, so a
        // destroyed window is not redrawn by a later load.
        CoreManager.instance.onArchiveFrontiersLoaded += InstanceOnonArchiveFrontiersLoaded;
        return base.ProcessOpen( parameters );
    }

    private void InstanceOnonArchiveFrontiersLoaded()
    {
        DrawFrontiers();
        FetchBoards( CoreManager.instance.GetArchivedFrontiers() );
    }

    /// <summary>
    /// Asks the server for each frontier's board; each answer draws the cards again with it.
    /// </summary>
    private void FetchBoards( List<CoreManager.ServerFrontier> serverFrontiers )
    {
        foreach ( CoreManager.ServerFrontier serverFrontier in serverFrontiers )
        {
            // The response is not read here. The callback just rebuilds every row, so N requests
            // cause up to N full redraws, each clearing the pooled rows first and registering the
            // seen frontier again.
            ResourceSingleton<HighScoreManager>.Instance.FetchScores( serverFrontier.id.ToFrontierRankingsId(), response => DrawFrontiers() ).Send();
        }
    }
    
    protected override void OnRightClick()
    {
        DoBack();
    }

    private void DoBack()
    {
        // Goes back by opening MainMenuWindow rather than calling CloseSelf.
        WindowManager.instance.OpenWindow<MainMenuWindow>();
    }
    
    public void ClickBack()
    {
        DoBack();     
    }
}
