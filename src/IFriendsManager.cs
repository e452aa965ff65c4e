/*
 * Friends contract: the friend list and map positions arrive through string-keyed callbacks,
 * alongside a per-level leaderboard list and logout.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public interface IFriendsManager
{
    void GetFriends(Action<Dictionary<string, string>> Callback);
    void PlaceFriendsPositionsOnMap(Action<Dictionary<string, int>> Callback);
    void GetLeadboardOnLevel(int LevelNumber, Action<List<LeadboardPlayerData>> Callback);
    void Logout();
}
