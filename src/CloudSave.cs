/*
 * Reads and writes one Play Games saved game named "save". Each call first opens it, reading from
 * cache or network and resolving conflicts by the longest playtime; if opening fails, nothing
 * further happens. SaveToCloud stamps the local save with the current time, saves locally, then
 * commits the given text as UTF-8 with an empty metadata update. LoadFromCloud calls back only on
 * a successful read with at least one byte.
 */
using System;
using System.Text;
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;

public class CloudSave : MonoBehaviour
{
	public static CloudSave Instance;
	public CMainScene mpMainScene;

	const string mFileName = "save";

	void Awake()
	{
		// The last CloudSave to wake becomes Instance.
		Instance = this;
	}

	#region Public Function
	public void SaveToCloud(string tData)
	{
		// Local time in a fixed year-month-day hour:minute format.
		CPlayerDataMgr.GetInst().mPlayerSaveData.mSaveDay = DateTime.Now.ToString("yyyy-MM-dd HH:mm");
		CPlayerDataMgr.GetInst().Player_Save();
		OpenSave((tSavedGame) =>
		{
			PlayGamesPlatform.Instance.SavedGame.CommitUpdate(tSavedGame, new SavedGameMetadataUpdate.Builder().Build(), Encoding.UTF8.GetBytes(tData), (tStatus, tGame) =>
			{
				// Only the status is logged; the save's outcome is not reported to the caller.
				Debug.Log("SaveToCloud : " + tStatus);
			});
		});
	}

	public void LoadFromCloud(Action<string> tOnLoad)
	{
		OpenSave((tSavedGame) =>
		{
			PlayGamesPlatform.Instance.SavedGame.ReadBinaryData(tSavedGame, (tStatus, tBytes) =>
			{
				if (tStatus == SavedGameRequestStatus.Success && tBytes.Length > 0)
				{
					tOnLoad(Encoding.UTF8.GetString(tBytes));
				}
			});
		});
	}
	#endregion Public Function

	void OpenSave(Action<ISavedGameMetadata> tOnOpen)
	{
		PlayGamesPlatform.Instance.SavedGame.OpenWithAutomaticConflictResolution(mFileName, DataSource.ReadCacheOrNetwork, ConflictResolutionStrategy.UseLongestPlaytime, (tStatus, tSavedGame) =>
		{
			if (tStatus == SavedGameRequestStatus.Success)
			{
				tOnOpen(tSavedGame);
			}
		});
	}
}
