/*
 * Signs in to Firebase with the Play Games ID token. Only on success is the Firebase user ID
 * stored in CPlayerDataMgr; a failed sign-in leaves it as it was. The continuation runs
 * synchronously on whichever thread completes the task.
 */
using System.Threading.Tasks;
using UnityEngine;
using Firebase.Auth;
using GooglePlayGames;

public class CFirebase_Login : MonoBehaviour
{
	#region Public Function
	public void GoogleLogin()
	{
		Credential tCredential = GoogleAuthProvider.GetCredential(PlayGamesPlatform.Instance.GetIdToken(), null);
		FirebaseAuth.DefaultInstance.SignInWithCredentialAsync(tCredential).ContinueWith(task =>
		{
			if (task.IsCompletedSuccessfully)
			{
				CPlayerDataMgr.GetInst().mUserID = task.Result.UserId;
			}
		}, TaskContinuationOptions.ExecuteSynchronously);
	}
	#endregion Public Function
}
