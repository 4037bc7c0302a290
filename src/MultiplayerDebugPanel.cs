using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Debug panel whose host and disconnect buttons run no actions.
/// </summary>
public class MultiplayerDebugPanel : DraggablePanel
{
    public void ClickStartHost()
    {
      
    }

    public void ClickDisconnect()
    {
      
    }
}
