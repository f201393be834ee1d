/*
 * On the server, each newly connected client id triggers a client RPC routed only to that client
 * through a single-entry TargetClientIds array; the RPC takes no arguments besides the routing
 * parameters.
 */
using Unity.Netcode;
using UnityEngine;

public class ConnectedClients : NetworkBehaviour
{
    private void OnEnable() {
        NetworkManager.Singleton.OnClientConnectedCallback += ClientConnected;
    }

    private void OnDisable() {
        NetworkManager.Singleton.OnClientConnectedCallback -= ClientConnected;
    }

    private void ClientConnected(ulong clientId) {
        if (IsServer) {
            Debug.Log("Server connected ");
            ClientRpcParams clientRpcParams = new ClientRpcParams { Send = new ClientRpcSendParams { TargetClientIds = new ulong[] { clientId } } };
            SendDataClientRpc(clientRpcParams);
        }
    }

    [ClientRpc]
    void SendDataClientRpc(ClientRpcParams clientRpcParams = default) {
    }
}
