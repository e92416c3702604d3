using UnityEngine;

/// <summary>
/// Network of the judging devices (head judge server and judge clients), a component of the main
/// scene handed to the app. No device network is available here: it has no peers.
/// </summary>
public class BSJudgingNetworkMgr : MonoBehaviour
{
}
