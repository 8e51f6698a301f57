/*
 * CloseTrigger hides the title's game object.
 */
using UnityEngine;

public class CGameTitle : MonoBehaviour
{
	#region Public Function
	public void CloseTrigger()
	{
		gameObject.SetActive(false);
	}
	#endregion Public Function
}
