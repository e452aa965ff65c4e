/*
 * Declares a stats interface and a result type. The interface's loadPlayerStats takes an API
 * client and a bool and returns a pending result. The result type's getPlayerStats exposes player
 * stats.
 */
using Com.Google.Android.Gms.Games.Stats;
using Com.Google.Android.Gms.Common.Api;
namespace Com.Google.Android.Gms.Games.Stats {
public interface Stats
{
Com.Google.Android.Gms.Common.Api.PendingResult<Stats_LoadPlayerStatsResultObject> loadPlayerStats(Com.Google.Android.Gms.Common.Api.GoogleApiClient arg_GoogleApiClient_1, bool arg_bool_2);
}
}
namespace Com.Google.Android.Gms.Games.Stats {
public interface Stats_LoadPlayerStatsResult : Com.Google.Android.Gms.Common.Api.Result
{
Com.Google.Android.Gms.Games.Stats.PlayerStats getPlayerStats();
}
}
