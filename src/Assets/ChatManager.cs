/*
 * Shows lobby events and chat as text lines in a UI list and sends typed text to the current
 * lobby's chat. Steam callbacks are hooked while the component is enabled, and each event or
 * received chat message becomes a line by cloning the message prefab into the container. Return
 * opens the input field, and a second press sends any typed text through the lobby that LobbySaver
 * holds.
 */
using Steamworks;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ChatManager : MonoBehaviour {

    [SerializeField] private Scrollbar Scrollbar;
    [SerializeField] private GameObject _messagesContainer;
    [SerializeField] private TMP_InputField _messageInputField;
    [SerializeField] private Color32 _systemTextcolor;
    [SerializeField] private Color32 _playerTextcolor;
    [SerializeField] private GameObject _messagePrefab;

    /// <summary>
    /// Handlers are added here and removed in OnDisable, so a disabled component gets no lobby
    /// events.
    /// </summary>
    private void OnEnable() {
        SteamMatchmaking.OnLobbyCreated += OnLobbyCreated;
        SteamMatchmaking.OnLobbyEntered += OnLobbyEntered;
        SteamMatchmaking.OnLobbyMemberJoined += OnLobbyMemberJoined;
        SteamMatchmaking.OnLobbyMemberLeave += OnLobbyMemberLeave;
        SteamMatchmaking.OnLobbyInvite += OnLobbyInvite;
        SteamMatchmaking.OnChatMessage += OnGameMessageReceived;
        SteamFriends.OnGameLobbyJoinRequested += OnGameLobbyJoinRequested;
    }

    private void OnDisable() {
        SteamMatchmaking.OnLobbyCreated -= OnLobbyCreated;
        SteamMatchmaking.OnLobbyEntered -= OnLobbyEntered;
        SteamMatchmaking.OnLobbyMemberJoined -= OnLobbyMemberJoined;
        SteamMatchmaking.OnLobbyMemberLeave -= OnLobbyMemberLeave;
        SteamMatchmaking.OnLobbyInvite -= OnLobbyInvite;
        SteamMatchmaking.OnChatMessage -= OnGameMessageReceived;
        SteamFriends.OnGameLobbyJoinRequested -= OnGameLobbyJoinRequested;
    }

    private void Start() {
        // Clears the prefab's text, which later clones start from, and hides the input field until
        // Return is pressed.
        _messagePrefab.GetComponent<TextMeshProUGUI>().text = "";
        _messageInputField.gameObject.SetActive(false);
    }

    /// <summary>
    /// Each call adds one new line object under the container in the system colour; nothing in this
    /// class removes lines.
    /// </summary>
    void SendSystemMessage(string msg) {
        GameObject newMessage = Instantiate(_messagePrefab, _messagesContainer.transform);
        newMessage.GetComponent<TextMeshProUGUI>().text = msg;
        newMessage.GetComponent<TextMeshProUGUI>().color = _systemTextcolor;
    }

    void SendPlayerMessage(string msg, Friend friend) {
        GameObject newMessage = Instantiate(_messagePrefab, _messagesContainer.transform);
        // A member's line reads as their Steam name, a colon and the text, e.g. name "P1" sending
        // "hi" gives "P1: hi".
        newMessage.GetComponent<TextMeshProUGUI>().text = friend.Name + ": " + msg;
        newMessage.GetComponent<TextMeshProUGUI>().color = _playerTextcolor;
    }

    private void OnGameLobbyJoinRequested(Steamworks.Data.Lobby lobby, SteamId id) {
        SendSystemMessage(" You are trying to connect to a lobby.");
    }

    private void OnGameMessageReceived(Steamworks.Data.Lobby lobby, Friend friend, string msg) {
        SendPlayerMessage(msg, friend);
    }

    private void OnLobbyInvite(Friend friend, Steamworks.Data.Lobby lobby) {
        SendSystemMessage(friend.Name + " invited you to their lobby  ");
    }

    private void OnLobbyMemberLeave(Steamworks.Data.Lobby lobby, Friend friend) {
        SendSystemMessage(friend.Name + " Left the lobby");
    }

    private void OnLobbyMemberJoined(Steamworks.Data.Lobby lobby, Friend friend) {
        SendSystemMessage(friend.Name + " joined the lobby");
    }

    private void OnLobbyEntered(Steamworks.Data.Lobby lobby) {
        SendSystemMessage("You joined the lobby");
    }

    private void OnLobbyCreated(Result result, Steamworks.Data.Lobby lobby) {
        // A failed creation result adds no line.
        if (result != Result.OK) { return; }
        SendSystemMessage("Lobby has been created");
    }

    private void Update() {
        if (Input.GetKeyDown(KeyCode.Return)) {
            ToggleChatMessages();
        }
    }

    /// <summary>
    /// When shown, non-empty text is sent and cleared, then the field hides and focus is released;
    /// when hidden, it is shown and focused so typing goes straight into it.
    /// </summary>
    void ToggleChatMessages() {
        Debug.Log("Enter pressed");
        if (_messageInputField.gameObject.activeSelf) {
            if (!string.IsNullOrEmpty(_messageInputField.text)) {
                // With no lobby entered, CurrentLobby is null and nothing is sent, yet the field
                // is still cleared.
                LobbySaver.instance.CurrentLobby?.SendChatString(_messageInputField.text);
                _messageInputField.text = "";
            }
            _messageInputField.gameObject.SetActive(false);
            EventSystem.current.SetSelectedGameObject(null);
        } else {
            _messageInputField.gameObject.SetActive(true);
            EventSystem.current.SetSelectedGameObject(_messageInputField.gameObject);
        }
    }



}
