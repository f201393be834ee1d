// Stand-in for Unity Netcode: this process is the host, so an RPC runs where it is called; no transport.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Unity.Netcode {
public class ServerRpcAttribute : Attribute { public bool RequireOwnership; }
public class ClientRpcAttribute : Attribute {}
public struct ClientRpcParams { public ClientRpcSendParams Send; }
public struct ClientRpcSendParams { public ulong[] TargetClientIds; }

public class NetworkManager : MonoBehaviour {
    public static NetworkManager Singleton;
    public event Action<ulong> OnClientConnectedCallback;
    public readonly NetworkSceneManager SceneManager = new();
    public bool IsServer { get; private set; }
    void Awake() { Singleton = this; DontDestroyOnLoad(gameObject); }
    public void StartHost() { IsServer = true; OnClientConnectedCallback?.Invoke(0); }
}

public class NetworkSceneManager {
    public void LoadScene(string sceneName, LoadSceneMode mode) => UnityEngine.SceneManagement.SceneManager.LoadScene(sceneName, mode);
}

public class NetworkObject : MonoBehaviour {
    public bool IsSpawned { get; private set; }
    public void Spawn() { IsSpawned = true; foreach (var b in gameObject.GetComponents<NetworkBehaviour>()) b.OnNetworkSpawn(); }
    public void Despawn() { IsSpawned = false; Destroy(gameObject); }
}

public class NetworkBehaviour : MonoBehaviour {
    public bool IsServer => NetworkManager.Singleton.IsServer;
    /// <summary>
    /// Ownership here is just server and spawned, unlike Unity Netcode, which compares the object's
    /// owner client id with the local client's.
    /// </summary>
    public bool IsOwner => IsServer && GetComponent<NetworkObject>().IsSpawned;
    public virtual void OnNetworkSpawn() {}
}
}
