// Stand-in for Google Play Games (GooglePlayGames): the social platform with a local player, achievements and
// leaderboards recorded, and a saved-game client keeping each named save in a file under the engine's data folder.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;

namespace GooglePlayGames
{
	public interface TokenClient { }

	public class PlayGamesPlatform : ISocialPlatform
	{
		static PlayGamesPlatform s_Instance;
		readonly PlayGamesClientConfiguration m_Config;
		/// <summary>
		/// The player has a fixed id and name here, unlike the real platform, which takes both from
		/// the signed-in Google account.
		/// </summary>
		readonly LocalUser m_User = new LocalUser { id = "local-player", userName = "Player" };
		readonly SavedGameClient m_SavedGames;

		/// <summary>Every report and screen asked for, in order ("progress ID 100", "increment ID 1", "score BOARD 10", "show achievements", "show leaderboard [ID]").</summary>
		public readonly List<string> Calls = new List<string>();

		/// <summary>
		/// Nothing in this stub reads it, so it turns on no logging, unlike the real platform,
		/// which writes debug logs when it is true.
		/// </summary>
		public static bool DebugLogEnabled { get; set; }

		static PlayGamesPlatform()
		{
			EngineHost.Resetting += () => s_Instance = null;
		}

		PlayGamesPlatform(PlayGamesClientConfiguration config)
		{
			m_Config = config;
			m_SavedGames = new SavedGameClient(this);
		}

		public static PlayGamesPlatform Instance
		{
			get { return s_Instance ?? (s_Instance = new PlayGamesPlatform(PlayGamesClientConfiguration.DefaultConfiguration)); }
		}

		/// <summary>Sets the configuration for the platform; once created, the platform keeps it (as the real one does).</summary>
		public static void InitializeInstance(PlayGamesClientConfiguration configuration)
		{
			if (s_Instance == null) s_Instance = new PlayGamesPlatform(configuration);
		}

		/// <summary>Makes this platform the one Social uses.</summary>
		public static PlayGamesPlatform Activate()
		{
			Social.Active = Instance;
			return Instance;
		}

		public ILocalUser localUser { get { return m_User; } }

		public ISavedGameClient SavedGame
		{
			get
			{
				if (!m_Config.EnableSavedGames) throw new InvalidOperationException("Saved games were not enabled in the client configuration.");
				return m_SavedGames;
			}
		}

		internal bool Authenticated { get { return m_User.authenticated; } }

		public void SignOut()
		{
			m_User.authenticated = false;
		}

		public void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			if (Authenticated)
			{
				// Only records the report, where the real platform sends it to the Play Games
				// service.
				Calls.Add("progress " + achievementID + " " + progress);
			}
			if (callback != null) callback(Authenticated);
		}

		public void IncrementAchievement(string achievementID, int steps, Action<bool> callback)
		{
			if (Authenticated)
			{
				Calls.Add("increment " + achievementID + " " + steps);
			}
			if (callback != null) callback(Authenticated);
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			if (Authenticated)
			{
				Calls.Add("score " + board + " " + score);
			}
			if (callback != null) callback(Authenticated);
		}

		/// <summary>
		/// Opens no screen and only records the request, where the real platform shows the
		/// achievements UI.
		/// </summary>
		public void ShowAchievementsUI()
		{
			if (Authenticated) Calls.Add("show achievements");
		}

		public void ShowLeaderboardUI()
		{
			if (Authenticated) Calls.Add("show leaderboard");
		}

		public void ShowLeaderboardUI(string leaderboardId)
		{
			if (Authenticated) Calls.Add("show leaderboard " + leaderboardId);
		}
	}

	/// <summary>Saves are files "NAME.sav" (with "NAME.txt": description and seconds played) in EngineHost.DataFolder/SavedGames.</summary>
	class SavedGameClient : ISavedGameClient
	{
		readonly PlayGamesPlatform m_Platform;

		internal SavedGameClient(PlayGamesPlatform platform)
		{
			m_Platform = platform;
		}

		static string PathOf(string filename, string ext)
		{
			foreach (char c in Path.GetInvalidFileNameChars()) filename = filename.Replace(c, '_');
			return Path.Combine(EngineHost.DataFolder, "SavedGames", filename + ext);
		}

		/// <summary>
		/// The data source and conflict strategy are ignored and nothing can conflict, unlike the
		/// real client, which reads from the network or cache and resolves conflicting saves by the
		/// strategy given.
		/// </summary>
		public void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy resolutionStrategy, Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
		{
			if (!m_Platform.Authenticated)
			{
				callback(SavedGameRequestStatus.AuthenticationError, null);
				return;
			}
			if (string.IsNullOrEmpty(filename))
			{
				callback(SavedGameRequestStatus.BadInputError, null);
				return;
			}
			var meta = new Metadata { Filename = filename, IsOpen = true };
			string info = PathOf(filename, ".txt");
			if (File.Exists(info))
			{
				string[] lines = File.ReadAllLines(info);
				meta.Description = lines.Length > 0 ? lines[0] : "";
				meta.TotalTimePlayed = TimeSpan.FromSeconds(lines.Length > 1 ? double.Parse(lines[1], System.Globalization.CultureInfo.InvariantCulture) : 0);
				meta.LastModifiedTimestamp = File.GetLastWriteTime(info);
			}
			callback(SavedGameRequestStatus.Success, meta);
		}

		public void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback)
		{
			if (!m_Platform.Authenticated || metadata == null || !metadata.IsOpen)
			{
				completedCallback(m_Platform.Authenticated ? SavedGameRequestStatus.BadInputError : SavedGameRequestStatus.AuthenticationError, null);
				return;
			}
			string data = PathOf(metadata.Filename, ".sav");
			completedCallback(SavedGameRequestStatus.Success, File.Exists(data) ? File.ReadAllBytes(data) : new byte[0]);
		}

		/// <summary>Writes the bytes and the changed metadata; the metadata handed in is closed afterwards.</summary>
		public void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData, Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
		{
			var meta = metadata as Metadata;
			if (!m_Platform.Authenticated)
			{
				callback(SavedGameRequestStatus.AuthenticationError, null);
				return;
			}
			if (meta == null || !meta.IsOpen || updatedBinaryData == null)
			{
				callback(SavedGameRequestStatus.BadInputError, null);
				return;
			}
			// Writes to local files rather than to the player's cloud save as the real client
			// does.
			Directory.CreateDirectory(Path.GetDirectoryName(PathOf(meta.Filename, ".sav")));
			File.WriteAllBytes(PathOf(meta.Filename, ".sav"), updatedBinaryData);
			var saved = new Metadata
			{
				Filename = meta.Filename,
				Description = updateForMetadata.UpdatedDescription ?? meta.Description,
				TotalTimePlayed = updateForMetadata.UpdatedPlayedTime ?? meta.TotalTimePlayed,
				LastModifiedTimestamp = DateTime.Now,
			};
			File.WriteAllLines(PathOf(meta.Filename, ".txt"), new[] { saved.Description ?? "", saved.TotalTimePlayed.TotalSeconds.ToString(System.Globalization.CultureInfo.InvariantCulture) });
			meta.IsOpen = false;
			callback(SavedGameRequestStatus.Success, saved);
		}

		class Metadata : ISavedGameMetadata
		{
			public bool IsOpen { get; set; }
			public string Filename { get; set; }
			public string Description { get; set; }
			public TimeSpan TotalTimePlayed { get; set; }
			public DateTime LastModifiedTimestamp { get; set; }
		}
	}
}

namespace GooglePlayGames.BasicApi
{
	public enum DataSource { ReadCacheOrNetwork, ReadNetworkOnly }
	public enum CommonStatusCodes { Success = 0, SignInRequired = 4, NetworkError = 7, InternalError = 8, Timeout = 15 }
	public enum Gravity { TOP = 48, BOTTOM = 80, LEFT = 3, RIGHT = 5, CENTER_HORIZONTAL = 1 }

	public class PlayerStats { }

	public struct PlayGamesClientConfiguration
	{
		public static readonly PlayGamesClientConfiguration DefaultConfiguration = new Builder().Build();

		public bool EnableSavedGames { get; private set; }

		public class Builder
		{
			bool m_SavedGames;

			public Builder EnableSavedGames()
			{
				m_SavedGames = true;
				return this;
			}

			public PlayGamesClientConfiguration Build()
			{
				return new PlayGamesClientConfiguration { EnableSavedGames = m_SavedGames };
			}
		}
	}
}

namespace GooglePlayGames.BasicApi.SavedGame
{
	public enum ConflictResolutionStrategy { UseLongestPlaytime, UseOriginal, UseUnmerged, UseManual, UseLastKnownGood, UseMostRecentlySaved }
	public enum SavedGameRequestStatus { Success = 1, TimeoutError = -1, InternalError = -2, AuthenticationError = -3, BadInputError = -4 }

	public interface ISavedGameMetadata
	{
		bool IsOpen { get; }
		string Filename { get; }
		string Description { get; }
		TimeSpan TotalTimePlayed { get; }
		DateTime LastModifiedTimestamp { get; }
	}

	public interface ISavedGameClient
	{
		void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy resolutionStrategy, Action<SavedGameRequestStatus, ISavedGameMetadata> callback);
		void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback);
		void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData, Action<SavedGameRequestStatus, ISavedGameMetadata> callback);
	}

	public struct SavedGameMetadataUpdate
	{
		public string UpdatedDescription { get; private set; }
		public TimeSpan? UpdatedPlayedTime { get; private set; }

		public struct Builder
		{
			string m_Description;
			TimeSpan? m_PlayedTime;

			public Builder WithUpdatedDescription(string description)
			{
				m_Description = description;
				return this;
			}

			public Builder WithUpdatedPlayedTime(TimeSpan newPlayedTime)
			{
				m_PlayedTime = newPlayedTime;
				return this;
			}

			public SavedGameMetadataUpdate Build()
			{
				return new SavedGameMetadataUpdate { UpdatedDescription = m_Description, UpdatedPlayedTime = m_PlayedTime };
			}
		}
	}
}

namespace GooglePlayGames.Native.PInvoke
{
	public class PlatformConfiguration { }
}
