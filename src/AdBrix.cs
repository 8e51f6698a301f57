/*
 * Connects the AdBrixRm Android plugin to the Unity lifecycle. Awake loads the plugin and
 * subscribes to deeplink callbacks, and Start initializes the SDK and sets one-minute event
 * uploads. Pausing ends a session and resuming starts one.
 */
using UnityEngine;

public class AdBrix : MonoBehaviour {

	void Awake()
	{
		AdBrixRmAOS.AdBrixRm.InitPlugin ();
		AdBrixRmAOS.AdBrixRm.didReceiveDeeplink += new AdBrixRmAOS.AdBrixRm.DeeplinkDelegate (HandleDidReceiveDeeplink);
	}
	void OnApplicationPause(bool pauseStatus){
		if (pauseStatus == true) {
			Debug.Log ("go to Background");	
			AdBrixRmAOS.AdBrixRm.endSession ();
		} else {
			Debug.Log ("go to Foreground");	
			AdBrixRmAOS.AdBrixRm.startSession ();
		}
	}

	// Use this for initialization
	void Start () {
		// init AdBrixRm
		AdBrixRmAOS.AdBrixRm.initializeSdk( "YOUR_APP_KEY", "YOUR_SECRET_KEY" );
		AdBrixRmAOS.AdBrixRm.setEventUploadTimeInterval ( AdBrixRmAOS.AdBrixRm.AdBrixEventUploadTimeInterval.INTERVAL_1MIN );
		AdBrixRmAOS.AdBrixRm.SetCallbackHandler("AdBrix");
	}

	void OnDestroy()
	{
		// A newly built delegate still removes the handler added in Awake, because delegate
		// equality compares the target and the method.
		AdBrixRmAOS.AdBrixRm.didReceiveDeeplink -= new AdBrixRmAOS.AdBrixRm.DeeplinkDelegate(HandleDidReceiveDeeplink);
	}

	// DeeplinkHandle implements
	public void HandleDidReceiveDeeplink(string deepLinkValue){
		Debug.Log ("HandleDidReceiveDeeplink : " + deepLinkValue);
	}
}
