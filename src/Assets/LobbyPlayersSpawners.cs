/*
 * Shows one player model per lobby member at fixed slot positions. Entering the lobby, a member
 * joining or leaving, and Start (when LobbySaver already holds a lobby) all rebuild the set: old
 * models under the container are destroyed and one prefab copy is placed per member.
 */
using UnityEngine;

public class LobbyPlayersSpawners : MonoBehaviour {

    [SerializeField] GameObject playerPrefab;
    [SerializeField] GameObject PlayersObjects;
    [SerializeField] Transform[] PlayersPositions;

    private void OnEnable() {
        Steamworks.SteamMatchmaking.OnLobbyEntered += OnLobbyEntered;
        Steamworks.SteamMatchmaking.OnLobbyMemberLeave += OnLobbyMemberLeave;
        Steamworks.SteamMatchmaking.OnLobbyMemberJoined += OnLobbyMemberJoined;
    }

    private void OnDisable() {
        Steamworks.SteamMatchmaking.OnLobbyEntered -= OnLobbyEntered;
        Steamworks.SteamMatchmaking.OnLobbyMemberLeave -= OnLobbyMemberLeave;
        Steamworks.SteamMatchmaking.OnLobbyMemberJoined -= OnLobbyMemberJoined;

    }

    void OnLobbyMemberJoined(Steamworks.Data.Lobby lobby, Steamworks.Friend friend) {
        UpdateLobbyMembers(lobby);
    }
    void OnLobbyMemberLeave(Steamworks.Data.Lobby lobby, Steamworks.Friend friend) {
        UpdateLobbyMembers(lobby);
    }

    void OnLobbyEntered(Steamworks.Data.Lobby lobby) {
        UpdateLobbyMembers(lobby);
    }

    private void Start() {
        if (LobbySaver.instance.CurrentLobby is null) { return; }
        UpdateLobbyMembers(LobbySaver.instance.CurrentLobby.Value);
    }

    void UpdateLobbyMembers(Steamworks.Data.Lobby lobby) {
        for (int i = 0; i < PlayersObjects.transform.childCount; i++) {
            // Destroy takes effect at the end of the frame, so childCount stays the same during
            // the loop and every old child is reached.
            Destroy(PlayersObjects.transform.GetChild(i).gameObject);
        }
        for (int i = 0; i < lobby.MemberCount; i++) {
            // Member i takes slot i's position; the model reflects only the member count, not who
            // each member is.
            Instantiate(playerPrefab, PlayersPositions[i].position, transform.rotation, PlayersObjects.transform);
        }
    }

}
