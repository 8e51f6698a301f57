/*
 * A candidate enemy slot on a circle. RayCastFire casts short upward rays. If any ray hits a
 * Circle-layer collider, it adds this point's index to the owning circle's exception list, which
 * CreateEnemy skips. It needs mIndex, mpCircle and a non-null list, all of which PointActive
 * provides.
 */
using UnityEngine;

public class CPoint : MonoBehaviour
{
	public int mIndex;
	public CCircle mpCircle;

	#region override Function

	#endregion override Function

	#region Public Function
	public void RayCastFire()
	{
		// Three rays are offset along z by -0.3, 0 and +0.3 times the local x scale, so a scale of
		// 2 gives offsets of -0.6, 0 and 0.6. Each ray reaches 0.8 upward.
		for (int i = -1; i < 2; i++)
		{
			Vector3 tVec3 = new Vector3(this.transform.position.x, this.transform.position.y, this.transform.position.z + (this.transform.localScale.x * 0.3f * i));
			Vector3 Dir = Vector3.up * 0.8f;
			RaycastHit[] Hits = Physics.RaycastAll(tVec3, Dir, 0.8f);
			foreach (RaycastHit Hit in Hits)
			{
				if (Hit.transform.gameObject.layer == (int)CInGame.COLLIDER_LAYER.Circle)
				{
					mpCircle.mExceptionIndex.Add(mIndex);
					// Returning after the first hit adds the index at most once per call.
					return;
				}
			}
		}

		// The same three-ray check is repeated with the offsets along x.
		for (int i = -1; i < 2; i++)
		{
			Vector3 tVec3 = new Vector3(this.transform.position.x + (this.transform.localScale.x * 0.3f * i), this.transform.position.y, this.transform.position.z);
			Vector3 Dir = Vector3.up * 0.8f;
			RaycastHit[] Hits = Physics.RaycastAll(tVec3, Dir, 0.8f);
			foreach (RaycastHit Hit in Hits)
			{
				if (Hit.transform.gameObject.layer == (int)CInGame.COLLIDER_LAYER.Circle)
				{
					mpCircle.mExceptionIndex.Add(mIndex);
					return;
				}
			}
		}
	}
	#endregion Public Function
}
