/*
 * Button and box sounds, each one playing a fixed effect index through CEffectMgr.
 */
using UnityEngine;

public class UISound : MonoBehaviour {

	public void BtnSound_0() {
		CEffectMgr.GetInst ().Play (2);
	}
	public void GemBoxSound() {
		CEffectMgr.GetInst ().Play (7);
	}
	public void GoldBoxSound() {
		CEffectMgr.GetInst ().Play (6);
	}
}
