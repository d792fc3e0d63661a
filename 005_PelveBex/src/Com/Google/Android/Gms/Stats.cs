/*
 * Declares two interfaces: one whose loadPlayerStats returns a PendingResult of a stats result
 * object, and a Result subtype that exposes PlayerStats.
 */
using Com.Google.Android.Gms.Common;
using Com.Google.Android.Gms.Common.Api;

namespace Com.Google.Android.Gms
{
	namespace Games
	{
		namespace Stats
		{
			public interface Stats
			{
				Com.Google.Android.Gms.Common.Api.PendingResult<Stats_LoadPlayerStatsResultObject> loadPlayerStats(Com.Google.Android.Gms.Common.Api.GoogleApiClient arg_GoogleApiClient_1, bool arg_bool_2);
			}

			public interface Stats_LoadPlayerStatsResult : Result
			{
				PlayerStats getPlayerStats();
			}
		}
	}

}
