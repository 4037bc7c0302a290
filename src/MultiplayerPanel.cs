/*
 * Subscribes to the user's registration event while the panel is enabled and unsubscribes when it
 * is disabled, calling Refresh on enable and on each registration.
 */
using UnityEngine;
using UnityEngine.UI;

public class MultiplayerPanel : CorePanelUI
{
    public MultiplayerDebugPanel debugPanel;
    
    private enum Mode
    {
        DEBUG, CHAT, 
    }

    private void OnEnable()
    {
        ProjectRomeUser.me.onRegister += Me_onRegister;
        Refresh();
    }

    private void OnDisable()
    {
        ProjectRomeUser.me.onRegister -= Me_onRegister;
    }

    private void Me_onRegister()
    {
        Refresh();
    }

    void Refresh()
    {
      
    }
}
