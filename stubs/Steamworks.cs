// Stand-in for Facepunch.Steamworks: lobbies and other players live in this process; no Steam client.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Steamworks.Data;

namespace Steamworks {
public struct SteamId { public ulong Value; }
public enum Result { OK, Fail }

public struct Friend {
    internal static ulong last;
    public SteamId Id;
    public string Name;
    public Friend(string name) => (Name, Id) = (name, new SteamId { Value = ++last });
}

public static class SteamMatchmaking {
    internal static readonly Friend Me = new("Me");
    public static Action<Result, Lobby> OnLobbyCreated;
    public static Action<Lobby> OnLobbyEntered;
    public static Action<Lobby, Friend> OnLobbyMemberJoined, OnLobbyMemberLeave;
    public static Action<Friend, Lobby> OnLobbyInvite;
    public static Action<Lobby, Friend, string> OnChatMessage;
    /// <summary>
    /// maxMembers is ignored and both callbacks fire before an already finished task returns; in
    /// Facepunch.Steamworks the lobby is created by Steam and the call completes later.
    /// </summary>
    public static Task<Lobby?> CreateLobbyAsync(int maxMembers) {
        var lobby = new Lobby(Me);
        OnLobbyCreated?.Invoke(Result.OK, lobby);
        OnLobbyEntered?.Invoke(lobby);
        return Task.FromResult<Lobby?>(lobby);
    }
}

public static class SteamFriends {
    public static Action<Lobby, SteamId> OnGameLobbyJoinRequested;
    static readonly Dictionary<string, Lobby> invites = new();
    public static void FriendInvites(string name) { var friend = new Friend(name); SteamMatchmaking.OnLobbyInvite?.Invoke(friend, invites[name] = new Lobby(friend)); }
    public static void AcceptInvite(string name) { if (invites.Remove(name, out var lobby)) OnGameLobbyJoinRequested?.Invoke(lobby, lobby.members[0].Id); }
}
}

namespace Steamworks.Data {
public struct Lobby {
    internal readonly List<Friend> members;
    internal Lobby(Friend owner) => members = new() { owner };
    public int MemberCount => members.Count;
    public void SendChatString(string text) => SteamMatchmaking.OnChatMessage?.Invoke(this, SteamMatchmaking.Me, text);
    public void Leave() => members.Remove(SteamMatchmaking.Me);
    public void FriendJoins(string name) {
        members.Add(new Friend(name));
        SteamMatchmaking.OnLobbyMemberJoined?.Invoke(this, members[^1]);
    }
    public void FriendLeaves(string name) {
        if (members.Find(f => f.Name == name) is { Name: not null } friend && members.Remove(friend)) SteamMatchmaking.OnLobbyMemberLeave?.Invoke(this, friend);
    }
    public void FriendSays(string name, string text) {
        if (members.Find(f => f.Name == name) is { Name: not null } friend) SteamMatchmaking.OnChatMessage?.Invoke(this, friend, text);
    }
}
}
