/*
 * Feedback screen that records an analytics event on opening and on each contact button, then
 * opens that button's link. Back returns to where the player came from: it closes itself in game,
 * opens ScenarioMenuWindow in the scenario editor, and opens OptionsWindow otherwise.
 */
using System.Collections;
using System.Collections.Generic;
using MiroRix.UI;
using UnityEngine;
using Analytics = UnityEngine.Analytics.Analytics;

public class FeedbackWindow : ProjectRomeWindow
{
    public void ClickDoBack()
    {
        if ( CoreManager.instance.IsInGame() )
        {
            CloseSelf();
        }
        else if( CoreManager.instance.IsInScenarioEditor() )
        {
            WindowManager.instance.OpenWindow<ScenarioMenuWindow>();
        }
        else
        {
            WindowManager.instance.OpenWindow<OptionsWindow>();
        }
    }
    
    public void ClickDoCommunity()
    {
        Analytics.CustomEvent( "Click_Community" );

        // Taken together, the two tests pass only when platformType is ITCHIO; on other platforms
        // the click just records the event.
        if ( ResourceSingleton<ProjectRomeSettings>.Instance.platformType != ProjectRomeSettings.PlatformType.STEAM &&
             ResourceSingleton<ProjectRomeSettings>.Instance.platformType == ProjectRomeSettings.PlatformType.ITCHIO )
        {
            Application.OpenURL( "https://studio.example/community" );
        }
    }
    
    public void ClickEmail()
    {
        Analytics.CustomEvent( "Click_Email" );
        Application.OpenURL( "mailto:info@studio.example" );
    }
    
    public void ClickTwitter()
    {
        Analytics.CustomEvent( "Click_Twitter" );
        Application.OpenURL( "http://twitter.com/examplestudio" );
    }

    protected override IEnumerator ProcessOpen( WindowParams parameters )
    {
        Analytics.CustomEvent( "Open_Feedback" );
        return base.ProcessOpen( parameters );
    }
}
