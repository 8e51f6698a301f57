/*
 * When Destroy_Event fires, it vibrates for 55 if the save data allows it. It then spawns the
 * selected hero's touch effect and an explosion effect, and asks CInGame to destroy the owning
 * circle by its index.
 */
using UnityEngine;

public class CCircle_Piece : MonoBehaviour
{
	public CCircle mpCircle;
	public MeshRenderer mpMeshRenderer;
	#region override Function

	#endregion override Function

	#region Public Function
	public void Create()
	{
		mpMeshRenderer = this.GetComponent<MeshRenderer>();
	}

	public void Destroy_Event()
	{
		if(CPlayerDataMgr.GetInst().mPlayerSaveData.mIsVibration)
			Vibration.Vibrate(55);
		// The effect prefab index comes from the hero table's EffectID column for the currently
		// selected character.
		var tObj = Instantiate(CPfMgr.GetInst().mpTouch_Fx[(int)CTable_LoadMgr.GetInst().mpHeroDic[CPlayerDataMgr.GetInst().mPlayerSaveData.mSelectCharNum]["EffectID"]], mpCircle.mpInGame.mpCircleListObj.transform);
		mpCircle.mpInGame.Fx_Active(mpCircle.mpInGame.mpBlock_explosionPullList, mpCircle.mpInGame.transform, mpCircle.transform.position);
		tObj.transform.position = this.transform.localPosition + new Vector3(0, mpCircle.transform.position.y - 0.5f, 0);
		mpCircle.mpInGame.Destroy_Circle(mpCircle.mIndex);
	}
	#endregion Public Function
}
