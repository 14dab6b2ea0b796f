// Stand-in for the Android Play services Java bindings (Com.Google.Android.Gms): the API client, pending results,
// the status and the player-stats result types. (The Result interfaces themselves are in the game's files, which
// the stand-ins cannot see, so nothing here implements them.)
namespace Com.Google.Android.Gms.Common.Api
{
	public interface GoogleApiClient { }

	public interface PendingResult<R> { }

	public class Status { }
}

namespace Com.Google.Android.Gms.Games.Stats
{
	public interface PlayerStats { }

	public class Stats_LoadPlayerStatsResultObject
	{
		readonly Common.Api.Status m_Status;
		readonly PlayerStats m_Stats;

		public Stats_LoadPlayerStatsResultObject(Common.Api.Status status, PlayerStats stats)
		{
			m_Status = status;
			m_Stats = stats;
		}

		public Common.Api.Status getStatus()
		{
			return m_Status;
		}

		public PlayerStats getPlayerStats()
		{
			return m_Stats;
		}
	}
}
