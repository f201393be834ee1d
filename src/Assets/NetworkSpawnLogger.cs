/*
 * Logs a message when this object is spawned on the network.
 */
using Unity.Netcode;
using UnityEngine;

public class NetworkSpawnLogger : NetworkBehaviour
{
    public override void OnNetworkSpawn()
    {
        Debug.Log("Me in network");
    }
}
