/*
 * Sets up one circle object and places pooled items and enemies on it. Create links every disabled
 * and enabled piece back to this circle and initializes each one. PointActive rebuilds the
 * exception list: each CPoint raycasts upward and records the slots that are blocked. CreateItem
 * and CreateEnemy take objects from the shared CInGame lists, growing those lists when they are
 * short, and parent them to this circle. CreateEnemy reads mExceptionIndex, and Create sets it to
 * null, so PointActive must run between Create and CreateEnemy.
 */
using System.Collections.Generic;
using UnityEngine;

public class CCircle : MonoBehaviour
{
	public CInGame mpInGame;
	public int mIndex;
	public int mType;
	public int mTypeIndex;
	public int mAngel;
	public bool mIsActive;

	public CCircle_Piece[] mDisable_Piece;
	public CCircle_Piece[] mEnable_Piece;
	public CPoint[] mPointArray;
	public Transform[] mGoalPointArray;
	public Transform[] mComboPoint;
	public GameObject mpPoint;

	/// <summary>
	/// Indices into mPointArray that must not receive an enemy. CPoint.RayCastFire adds the blocked
	/// ones, and CreateEnemy adds each slot it fills.
	/// </summary>
	public List<int> mExceptionIndex;

	public Transform mpEnemyPos;
	public int mEnemyCnt;

	public GameObject mpTouch_Fx;
	#region override Function

	#endregion override Function

	#region Public Function
	public void Create()
	{
		mExceptionIndex = null;
		// A touch effect left over from a previous use is destroyed before the pieces are set up
		// again.
		if (mpTouch_Fx != null)
		{
			Destroy(mpTouch_Fx);
			mpTouch_Fx = null;
		}

		for (int i = 0; i < mDisable_Piece.Length; i++)
		{
			mDisable_Piece[i].mpCircle = this;
			mDisable_Piece[i].Create();
		}

		for (int i = 0; i < mEnable_Piece.Length; i++)
		{
			mEnable_Piece[i].mpCircle = this;
			mEnable_Piece[i].Create();
		}
	}

	public void PointActive()
	{
		if(mExceptionIndex == null)
		{
			mExceptionIndex = new List<int>();
		}
		else
		{
			// Replacing the list drops every index from an earlier pass, so only the current
			// raycasts and spawns count.
			mExceptionIndex.Clear();
			mExceptionIndex = null;
			mExceptionIndex = new List<int>();
		}
		for(int i = 0; i < mPointArray.Length; i++)
		{
			// Index and back-reference must be set before RayCastFire, which uses both to append
			// to this circle's list.
			mPointArray[i].mIndex = i;
			mPointArray[i].mpCircle = this;
			mPointArray[i].RayCastFire();
		}
	}

	/// <summary>
	/// Pads the shared item pool to one item per combo point, then reuses items from the front of
	/// the pool. For example, with 3 combo points and 1 pooled item, 2 items are instantiated and
	/// items 0 to 2 are placed.
	/// </summary>
	public void CreateItem()
	{
		for (int i = mpInGame.mpItemList.Count; i < mComboPoint.Length; i++)
		{
			var tObj = Instantiate(CPfMgr.GetInst().mpBoosterItem);
			tObj.transform.SetParent(this.transform);
			tObj.transform.rotation = Quaternion.identity;
			tObj.transform.localPosition = Vector3.zero;

			mpInGame.mpItemList.Add(tObj);
		}

		for (int i = 0; i < mComboPoint.Length; i++)
		{
			mpInGame.mpItemList[i].transform.SetParent(this.transform);
			mpInGame.mpItemList[i].transform.rotation = Quaternion.identity;
			mpInGame.mpItemList[i].transform.localPosition = Vector3.zero;
			mpInGame.mpItemList[i].transform.position = mComboPoint[i].transform.position;

			// Lowers the item below the combo point in local space. The local y becomes minus
			// (combo scale y + 0.7 × item scale y), so a combo scale of 1 and an item scale of 0.5
			// give -1.35, while x and z are kept.
			var tPos = new Vector3(mpInGame.mpItemList[i].transform.localPosition.x,
				-(mComboPoint[i].transform.localScale.y +
				(mpInGame.mpItemList[i].transform.localScale.y * 0.7f)),
				mpInGame.mpItemList[i].transform.localPosition.z);

			mpInGame.mpItemList[i].transform.localPosition = tPos;

			mpInGame.ItemOn(i);
		}
		// Only the first enabled piece is moved to the Item collider layer.
		mEnable_Piece[0].gameObject.layer = (int)CInGame.COLLIDER_LAYER.Item;
	}

	public void CreateEnemy()
	{
		// The integer Random.Range excludes its upper bound, so the pattern row is 0 to 7.
		int tRandomCnt = Random.Range(0, 8);

		// Column "0" of the row holds the enemy count. Columns "1" to "n" hold one type per point,
		// and type 0 means the point stays empty.
		mEnemyCnt = (int)mpInGame.Pattern_data[tRandomCnt]["0"];

		int _Childcnt = 0;
		for (int i = 0; i < mPointArray.Length; i++)
		{
			int Index = i + 1;
			int type = (int)mpInGame.Pattern_data[tRandomCnt][Index + ""];
			
			// Stops once the count is reached. Skipped points are not counted, so fewer enemies
			// appear if too many slots are excluded.
			if(mEnemyCnt <= _Childcnt)
			{
				return;
			}

			if (type != 0)
			{
				bool isAbnormal = false;
				for(int j = 0; j < mExceptionIndex.Count; j++)
				{
					if(mExceptionIndex[j] == Index - 1)
					{
						isAbnormal = true;
						break;
					}
				}

				if (isAbnormal)
					continue;

				// Pool reuse: slot _Childcnt gets a new enemy only if the list does not have that
				// many entries yet.
				if (mpInGame.mpEnemyList.Count <= _Childcnt)
				{
					var tObj = Instantiate(mpInGame.mPFEnemy);
					tObj.mpInGame = mpInGame;
					tObj.transform.SetParent(this.transform);
					tObj.transform.rotation = new Quaternion(0, 0, 0, 0);
					tObj.transform.localPosition = Vector3.zero;

					mpInGame.mpEnemyList.Add(tObj);
				}
				else
				{
					mpInGame.mpEnemyList[_Childcnt].transform.SetParent(this.transform);
					mpInGame.mpEnemyList[_Childcnt].transform.rotation = new Quaternion(0, 0, 0, 0);
					mpInGame.mpEnemyList[_Childcnt].transform.localPosition = Vector3.zero;
				}

				// Type 2 sets moving, 3 sets jumping and 4 sets both. This method only ever sets
				// these flags to true.
				switch (type)
				{
					case 2:
						mpInGame.mpEnemyList[_Childcnt].mIsMove = true;
						break;
					case 3:
						mpInGame.mpEnemyList[_Childcnt].mIsJump = true;
						break;

					case 4:
						mpInGame.mpEnemyList[_Childcnt].mIsMove = true;
						mpInGame.mpEnemyList[_Childcnt].mIsJump = true;
						break;
				}
				mpInGame.mpEnemyList[_Childcnt].mpCircle = this.transform;
				// Passes the point's local position; CEnemy.Create scales it by 10.
				mpInGame.mpEnemyList[_Childcnt].Create(mPointArray[Index - 1].transform.localPosition, type);
				mpInGame.EnemyOn(_Childcnt);

				_Childcnt++;


				// Recording the slot keeps any later pass from reusing it.
				mExceptionIndex.Add(Index - 1);
			}
		}
	}

	#endregion Public Function
}
