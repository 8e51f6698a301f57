/*
 * Initialize starts Unity Ads with the game ID string shown and test mode off.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class CUnityAds : MonoBehaviour
{
	#region Public Function
	public void Initialize()
	{
		Advertisement.Initialize("YOUR_GAME_ID", false);
	}
	#endregion Public Function
}
