// Stand-in for the Google Play Games plugin: sign-in answers as a local player, the leaderboard
// prints what it gets, saved games keep their bytes in files under the data folder.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform
	{
		public static bool DebugLogEnabled;
		static PlayGamesPlatform sInstance;
		readonly LocalUser mUser = new LocalUser();
		readonly FileSavedGameClient mSavedGame = new FileSavedGameClient();

		public static PlayGamesPlatform Instance
		{
			get { return sInstance ?? (sInstance = new PlayGamesPlatform()); }
		}

		public static void InitializeInstance(PlayGamesClientConfiguration config)
		{
			sInstance = new PlayGamesPlatform();
		}

		public static PlayGamesPlatform Activate()
		{
			Social.Active = Instance;
			return Instance;
		}

		public ILocalUser localUser { get { return mUser; } }

		public ISavedGameClient SavedGame { get { return mSavedGame; } }

		public string GetIdToken()
		{
			return mUser.authenticated ? "idtoken:" + mUser.id : null;
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			Console.WriteLine("Leaderboard " + board + ": report " + score + " by " + mUser.id);
			callback(mUser.authenticated);
		}

		public void ShowLeaderboardUI()
		{
			Console.WriteLine("Leaderboard UI shown for " + mUser.id);
		}

		class LocalUser : ILocalUser
		{
			public bool authenticated { get; private set; }
			public string id { get { return "local_" + Environment.UserName; } }
			public string userName { get { return Environment.UserName; } }

			public void Authenticate(Action<bool> callback)
			{
				authenticated = true;
				callback(true);
			}
		}

		class Metadata : ISavedGameMetadata
		{
			public string Filename { get; set; }
		}

		class FileSavedGameClient : ISavedGameClient
		{
			static string PathOf(ISavedGameMetadata game)
			{
				string dir = Path.Combine(Application.persistentDataPath, "savedgames");
				Directory.CreateDirectory(dir);
				return Path.Combine(dir, game.Filename);
			}

			public void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy strategy, Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
			{
				callback(Instance.mUser.authenticated ? SavedGameRequestStatus.Success : SavedGameRequestStatus.AuthenticationError, new Metadata { Filename = filename });
			}

			public void CommitUpdate(ISavedGameMetadata game, SavedGameMetadataUpdate update, byte[] data, Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
			{
				File.WriteAllBytes(PathOf(game), data);
				callback(SavedGameRequestStatus.Success, game);
			}

			public void ReadBinaryData(ISavedGameMetadata game, Action<SavedGameRequestStatus, byte[]> callback)
			{
				string path = PathOf(game);
				callback(SavedGameRequestStatus.Success, File.Exists(path) ? File.ReadAllBytes(path) : new byte[0]);
			}
		}
	}
}

namespace GooglePlayGames.BasicApi
{
	public enum DataSource { ReadCacheOrNetwork, ReadNetworkOnly }

	public enum ConflictResolutionStrategy { UseLongestPlaytime, UseOriginal, UseUnmerged }

	public class PlayGamesClientConfiguration
	{
		public class Builder
		{
			public Builder EnableSavedGames() { return this; }
			public Builder RequestIdToken() { return this; }
			public PlayGamesClientConfiguration Build() { return new PlayGamesClientConfiguration(); }
		}
	}
}

namespace GooglePlayGames.BasicApi.SavedGame
{
	public enum SavedGameRequestStatus { Success, AuthenticationError, InternalError }

	public interface ISavedGameMetadata
	{
		string Filename { get; }
	}

	public interface ISavedGameClient
	{
		void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy strategy, Action<SavedGameRequestStatus, ISavedGameMetadata> callback);
		void CommitUpdate(ISavedGameMetadata game, SavedGameMetadataUpdate update, byte[] data, Action<SavedGameRequestStatus, ISavedGameMetadata> callback);
		void ReadBinaryData(ISavedGameMetadata game, Action<SavedGameRequestStatus, byte[]> callback);
	}

	public struct SavedGameMetadataUpdate
	{
		public class Builder
		{
			public SavedGameMetadataUpdate Build() { return new SavedGameMetadataUpdate(); }
		}
	}
}
