/*
 * Starts Unity Ads initialization as soon as the object wakes, then deactivates this object three
 * seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class CStartScene : MonoBehaviour {

	AsyncOperation async;
	private bool canOpen = true;

	[SerializeField]
	public CUnityAds mpUnityAds;

	  void Awake()
	{
		// The coroutine is started by name, so the method must keep the name Load.
		StartCoroutine("Load");
	}

	public void SetCanOpen()
	{
		canOpen = true;
	}

	 IEnumerator Load()
	{					
		mpUnityAds.Initialize();
		yield return new WaitForSeconds(3f);
		gameObject.SetActive(false);
	}
}
