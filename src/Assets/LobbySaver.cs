/*
 * Keeps one persistent instance that records the last lobby entered, so other scenes can read it
 * through the static instance, and leaves that lobby when the application quits.
 */
using UnityEngine;

public class LobbySaver : MonoBehaviour {

    public static LobbySaver instance;
    /// <summary>
    /// Null until OnLobbyEntered first fires.
    /// </summary>
    public Steamworks.Data.Lobby? CurrentLobby;

    private void Awake() {
        if (instance == null) {
            instance = this;
        } else {
            Destroy(gameObject);
        }
        DontDestroyOnLoad(gameObject);
    }

    private void OnEnable() {
        Steamworks.SteamMatchmaking.OnLobbyEntered += OnLobbyEntered;
    }

    private void OnDisable() {
        Steamworks.SteamMatchmaking.OnLobbyEntered -= OnLobbyEntered;
    }

    void OnLobbyEntered(Steamworks.Data.Lobby lobby) {
        CurrentLobby = lobby;
    }

    private void OnApplicationQuit() {
        Disconnect();
    }

    void Disconnect() {
        CurrentLobby?.Leave();
    }

}
