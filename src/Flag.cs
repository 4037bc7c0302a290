using System.Collections.Generic;

/// <summary>
/// A flag on a road: where roads meet and buildings connect to them.
/// </summary>
public class Flag : Structure
{
	public enum State
	{
	}

	public List<TransportConnection> incomingTransportConnections = new List<TransportConnection>();
	public List<TransportConnection> outgoingTransportConnections = new List<TransportConnection>();

	public void AddIncomingTransportConnection(TransportConnection transportConnection)
	{
		incomingTransportConnections.Add(transportConnection);
	}

	public void AddOutgoingTransportConnection(TransportConnection transportConnection)
	{
		outgoingTransportConnections.Add(transportConnection);
	}
}
