using Unity.Netcode;
using UnityEngine;

public class networrrrrrk : NetworkBehaviour
{
    public override void OnNetworkSpawn()
    {
        Debug.Log("Me in network");
    }
}
