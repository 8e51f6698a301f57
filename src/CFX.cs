/*
 * Close hides the effect and puts it back under mpParent so it can be reused.
 */
using UnityEngine;

public class CFX : MonoBehaviour
{
	public Transform mpParent;

	#region Public Function
	public void Close()
	{
		gameObject.SetActive(false);
		transform.SetParent(mpParent);
	}
	#endregion Public Function
}
