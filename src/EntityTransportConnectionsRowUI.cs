/*
 * A pooled row that shows a transport connection's ToString text. Init only stores the connection,
 * so the label changes only when Refresh is called.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class EntityTransportConnectionsRowUI : AssetPoolItem {
    public TextMeshProUGUI nameLabel;
	public int maxWidth;
    private TransportConnection transportConnection;

    //=========================================================

    public void Init(TransportConnection transportConnection){
        this.transportConnection = transportConnection;
    }

    //========================================================

    public override void Deactivate(){
        // Clears the connection so a pooled row holds no reference to it.
        transportConnection = null;
        base.Deactivate();
    }

    //========================================================

    public void Refresh(){
        // Does nothing after Deactivate, or before Init sets a connection.
        if (transportConnection == null) return;
        nameLabel.text = transportConnection.ToString();
    }

    //=========================================================
}
