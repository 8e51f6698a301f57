/*
 * Holds a list of circles and a counter. Create allocates the list only while it is null, so
 * entries already in it survive repeated calls.
 */
using System.Collections.Generic;
using UnityEngine;

public class CCirclePull : MonoBehaviour
{
	public int mCurrentCnt;
	public List<CCircle> mpCircleList;

	#region override Function

	#endregion override Function

	#region Public Function
	public void Create()
	{
		if(mpCircleList == null)
		{
			mpCircleList = new List<CCircle>();
		}
	}
	#endregion Public Function
}
