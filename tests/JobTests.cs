/*
 * Drives the example through Example.Run and checks chat texts and colors, avatars, player motion
 * and bullets. Engine, lobby and chat state is static, so the constructor first quits to destroy
 * every object left by an earlier test, clears the saver singleton and the axes, captures console
 * output and loads the main menu again.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class JobTests {
    readonly System.IO.StringWriter log = new();

    public JobTests() {
        Application.Quit();
        LobbySaver.instance = null;
        Input.Axes.Clear();
        System.Console.SetOut(log);
        Example.Load();
    }

    static void Run(params string[] lines) { foreach (var line in lines) Example.Run(line); }
    static TextMeshProUGUI[] Chat() => Object.FindObjectsOfType<TextMeshProUGUI>();
    static Rigidbody[] Bullets() => Object.FindObjectsOfType<Rigidbody>();

    [Fact]
    public void LobbyNotices() {
        Run("lobby", "join Bob", "leave Bob", "invite Dave", "accept Dave");
        // The expected notices must match exactly, including the two trailing spaces and the
        // leading space.
        Assert.Equal(new[] { "Lobby has been created", "You joined the lobby", "Bob joined the lobby", "Bob Left the lobby",
            "Dave invited you to their lobby  ", " You are trying to connect to a lobby." }, Chat().Select(t => t.text));
        Assert.All(Chat(), t => Assert.Equal(Example.SystemColor, t.color));
    }

    [Fact]
    public void MessagesAndWritingWithAnEmptyEnter() {
        Run("lobby", "join Bob", "say Bob hey", "enter", "enter", "enter", "type hi", "enter", "enter");
        // Skip(3) passes the created, joined and Bob joined notices; the empty enters add no line.
        Assert.Equal(new[] { "Bob: hey", "Me: hi" }, Chat().Skip(3).Select(t => t.text));
        Assert.All(Chat().Skip(3), t => Assert.Equal(Example.PlayerColor, t.color));
        Assert.Equal("", EventSystem.current.currentSelectedGameObject.GetComponent<TMP_InputField>().text);
    }

    [Fact]
    public void AvatarsFollowTheLobbyThatIsKeptAcrossScenesAndLeftOnQuit() {
        Run("lobby", "join Bob", "join Carol", "leave Carol");
        // After Carol leaves, two avatars remain; x = 2 is the second spot, 2 * 1.
        Assert.Equal((2, 2f), (Example.Avatars.transform.childCount, Example.Avatars.transform.GetChild(1).position.x));
        var saver = LobbySaver.instance;
        Run("play", "fire", "menu");
        Assert.Empty(Object.FindObjectsOfType<PlayerScript>().Concat<Object>(Bullets()));
        Assert.Same(saver, Assert.Single(Object.FindObjectsOfType<LobbySaver>()));
        Assert.Equal(2, Example.Avatars.transform.childCount);
        Run("quit");
        Assert.Equal(1, Example.Lobby.Value.MemberCount);
    }

    [Fact]
    public void PlayerMovement() {
        Run("play", "look 90", "move 0 1");
        var player = Example.Player.transform;
        Assert.Equal(100, Object.FindObjectsOfType<Cinemachine.CinemachineFreeLook>()[0].Priority);
        Assert.InRange(player.eulerAngles.y, 1, 80);
        Run("wait 1");
        // Yaw 90 turns forward (0, 0, 1) into +x, so forward input moves along x, and the floor
        // keeps y at 0.
        Assert.Equal((90, 10, 0), (System.MathF.Round(player.eulerAngles.y), System.MathF.Round(player.position.x), player.position.y));
    }

    [Fact]
    public void HostStartsThenShootsAndBulletsGo() {
        Run("play", "fire", "wait 4.9");
        Assert.Contains("Server connected \nMe in network", log.ToString());
        Assert.Equal(20, Assert.Single(Bullets()).velocity.z);
        // The bullet is still flying after the 245 frames of wait 4.9 and must be gone within the
        // 10 frames of wait 0.2.
        Run("wait 0.2");
        Assert.Empty(Bullets());
    }
}
