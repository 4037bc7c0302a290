/*
 * Starting a host runs a coroutine that initialises the network, waits frame by frame until the
 * manager is no longer busy and is in a lobby, then hosts a game named with a fresh GUID.
 */
using System.Collections;
using System.Collections.Generic;
using MiroRix.Network;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Debug panel: host connects and hosts a private room; disconnect leaves it.
/// </summary>
public class MultiplayerDebugPanel : DraggablePanel
{
    public void ClickStartHost()
    {
        StartCoroutine(StartHostCo());
    }

    IEnumerator StartHostCo()
    {
        GameNetworkManager.instance.InitialiseNetwork("");
        while (GameNetworkManager.instance.IsBusy() || !GameNetworkManager.instance.IsInLobby()) yield return null;
        // The "N" format writes the GUID as 32 hex digits with no hyphens.
        GameNetworkManager.instance.HostGame(System.Guid.NewGuid().ToString("N"), 2, 8, true, new Dictionary<string, string>());
    }

    public void ClickDisconnect()
    {
        GameNetworkManager.instance.Disconnect();
    }
}
