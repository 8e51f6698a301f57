/*
 * Base for popups: Open and Close show or hide the object, and subclasses may override either.
 */
using UnityEngine;

public class CMold : MonoBehaviour
{
	#region Public Function
	public virtual void Open()
	{
		gameObject.SetActive(true);
	}

	public virtual void Close()
	{
		gameObject.SetActive(false);
	}
	#endregion Public Function
}
