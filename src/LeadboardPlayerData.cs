/// <summary>
/// One row of a level's leaderboard, as IFriendsManager hands it back.
/// </summary>
public class LeadboardPlayerData
{
}
