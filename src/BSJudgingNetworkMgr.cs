using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Network of the judging devices (head judge server and judge clients), a component of the main
/// scene handed to the app. No device network is available here: the server hosts no peer and a
/// client finds no server, so what would be sent reaches nobody.
/// </summary>
public class BSJudgingNetworkMgr : MonoBehaviour
{
	public const int PORT = 7777;

	protected List<string> __crew = new List<string>();

	/// <summary>
	/// Hosts the judging session of this device (the head judge).
	/// </summary>
	public void startServer()
	{
	}

	/// <summary>
	/// Looks for the head judge's session as a crew device.
	/// </summary>
	public void startClient()
	{
	}

	/// <summary>
	/// True when this client has joined a head judge; never here.
	/// </summary>
	public bool isClientConnected() { return false; }

	/// <summary>
	/// The session's address for the crew devices.
	/// </summary>
	public string getAddress()
	{
		return System.Net.Dns.GetHostName() + ":" + PORT;
	}

	/// <summary>
	/// Names of the crew devices connected to the session.
	/// </summary>
	public List<string> getConnectedCrew() { return __crew; }

	/// <summary>
	/// Sends a message to the connected devices; answers how many got it.
	/// </summary>
	public int send(JSONObject _message)
	{
		return __crew.Count;
	}
}
