// The start: plays Unity's and Steam's part, one command a line.
using System;
using System.Linq;
using System.Reflection;
using Cinemachine;
using Steamworks;
using TMPro;
using Unity.Netcode;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

/// <summary>
/// Keeps the scene's containers, the lobby and a count of printed chat lines in static fields, so
/// Main, Run and the scene hook Build all work on the same state.
/// </summary>
public static class Example {
    /// <summary>
    /// Tests compare chat text colors against these two values; blue is left at 0 in SystemColor.
    /// </summary>
    public static readonly Color32 SystemColor = new() { r = 255, g = 200, a = 255 }, PlayerColor = new() { r = 255, g = 255, b = 255, a = 255 };
    public static Steamworks.Data.Lobby? Lobby;
    /// <summary>
    /// Build makes these again whenever MainMenu loads; Player stays null outside the Game scene,
    /// and Main uses that to pick its status line.
    /// </summary>
    public static GameObject Messages, Avatars, Player;
    /// <summary>
    /// Chat lines under Messages already echoed; reset to 0 with each new Messages container.
    /// </summary>
    static int shown;

    public static void Main() {
        Load();
        // Stops at end of input or on a bare quit line; a failing command is only printed.
        for (string line; (line = Console.ReadLine()) != null && line != "quit";) {
            try { Run(line); } catch (Exception e) { Console.WriteLine("error: " + e.Message); }
            for (; shown < Messages.transform.childCount; shown++) Console.WriteLine("chat: " + Messages.transform.GetChild(shown).GetComponent<TextMeshProUGUI>().text);
            Console.WriteLine(Player == null ? $"avatars: {Avatars.transform.childCount}; members: {Lobby?.MemberCount}"
                : $"player {Player.transform.position} yaw {Player.transform.eulerAngles.y:0.#}; bullets: {string.Join(" ", UnityEngine.Object.FindObjectsOfType<Rigidbody>().Select(b => b.velocity))}");
        }
        // Runs OnApplicationQuit on every component and destroys all objects before the member
        // count is read.
        Run("quit");
        Console.WriteLine($"members left: {Lobby?.MemberCount}");
    }

    public static void Load() {
        // Assigned rather than added, so Build is the only scene hook, and set before loading so
        // later scene changes are built too.
        SceneManager.sceneLoaded = Build;
        SceneManager.LoadScene("MainMenu", LoadSceneMode.Single);
    }

    public static void Run(string line) {
        // At most three parts, so "say Bob hey there" gives Bob and "hey there"; arg is everything
        // after the first space.
        string[] words = line.Split(' ', 3);
        string arg = line.Split(' ', 2).ElementAtOrDefault(1);
        switch (words[0]) {
            case "lobby": Lobby = SteamMatchmaking.CreateLobbyAsync(4).Result; break;
            case "join": Lobby?.FriendJoins(arg); break;
            case "leave": Lobby?.FriendLeaves(arg); break;
            case "say": Lobby?.FriendSays(words[1], words[2]); break;
            case "invite": SteamFriends.FriendInvites(arg); break;
            case "accept": SteamFriends.AcceptInvite(arg); break;
            // Pressed is cleared at the end of the frame run below, so the key counts for one
            // frame only.
            case "enter": Input.Pressed.Add(KeyCode.Return); break;
            case "type": EventSystem.current.currentSelectedGameObject.GetComponent<TMP_InputField>().text += arg; break;
            case "play": SceneManager.LoadScene("Game", LoadSceneMode.Single); break;
            case "look": GameObject.FindGameObjectWithTag("MainCamera").transform.rotation = Quaternion.Euler(0, float.Parse(arg), 0); break;
            case "move": Input.Axes["Horizontal"] = float.Parse(words[1]); Input.Axes["Vertical"] = float.Parse(words[2]); break;
            // Runs round(seconds / 0.02) frames in all with the frame at the end of Run: wait 1
            // gives 49 here plus 1, so 50.
            case "wait": for (int i = 1; i < Math.Round(float.Parse(arg) / Time.deltaTime); i++) Application.Frame(); break;
            case "fire": Input.Pressed.Add(1); break;
            case "menu": Player.GetComponent<BacktoMainMenu>().LoadMainMenu(); break;
            case "quit": Application.Quit(); return;
        }
        // Every command advances one frame, so Start and Update see its effect.
        Application.Frame();
    }

    static void Build(string scene) {
        if (scene == "MainMenu") {
            Make<LobbySaver>();
            Make<EventSystem>();
            (Messages, Avatars, Player, shown) = (new GameObject(), new GameObject(), null, 0);
            // The fields are private, so Set writes them by reflection after the component's Awake
            // and OnEnable but before its first Start.
            Make<ChatManager>(("_messagesContainer", Messages), ("_messageInputField", Make<TMP_InputField>()), ("_messagePrefab", Prefab<TextMeshProUGUI>()),
                ("_systemTextcolor", SystemColor), ("_playerTextcolor", PlayerColor));
            Make<LobbyPlayersSpawners>(("playerPrefab", Prefab<MonoBehaviour>()), ("PlayersObjects", Avatars),
                ("PlayersPositions", Enumerable.Range(0, 4).Select(i => At(2 * i, 0)).ToArray()));
        } else if (scene == "Game") {
            Make<NetworkManager>();
            new GameObject { tag = "MainCamera" };
            Make<ConnectedClients>().gameObject.AddComponent<NetworkObject>();
            // Comes after ConnectedClients is added, since the stub fires the connect callback
            // once, inside StartHost.
            NetworkManager.Singleton.StartHost();
            // Inactive, so FindObjectsOfType skips it: it gets no updates and is not counted as a
            // bullet, while its copies start active.
            var bullet = Prefab<BulletScript>();
            bullet.AddComponent<NetworkObject>();
            bullet.AddComponent<Rigidbody>();
            Player = At(0, 1).gameObject;
            Player.AddComponent<CharacterController>();
            Set(Player.AddComponent<PlayerScript>(), ("myCamera", Make<CinemachineFreeLook>()));
            Set(Player.AddComponent<BulletsSpawner>(), ("BullerPrefab", bullet), ("speed", 20f));
            Player.AddComponent<NetworkSpawnLogger>();
            Player.AddComponent<BacktoMainMenu>();
            // Spawned last, so OnNetworkSpawn reaches every NetworkBehaviour once all of the
            // player's components are in place.
            Player.AddComponent<NetworkObject>().Spawn();
        }
    }

    static T Make<T>(params (string, object)[] fields) where T : Component, new() => Set(new GameObject().AddComponent<T>(), fields);

    static GameObject Prefab<T>() where T : Component, new() {
        var prefab = Make<T>().gameObject;
        prefab.SetActive(false);
        return prefab;
    }

    static Transform At(float x, float y) {
        var spot = new GameObject().transform;
        spot.position = new Vector3(x, y, 0);
        return spot;
    }

    static T Set<T>(T script, params (string, object)[] fields) {
        // Looks up private instance fields on the static type T; a wrong name makes GetField
        // return null and SetValue throw, and each boxed value must fit its field, as 20f does for
        // speed.
        foreach (var (name, value) in fields) typeof(T).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(script, value);
        return script;
    }
}
