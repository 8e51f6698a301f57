/*
 * Middle area of the main UI. InstScore spawns a score prefab under it, sets its value and
 * destroys it after 0.5 seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class CMiddleUI : MonoBehaviour
{
	public CMainUI mpMainUI;
	public CCharacters_Select mpCharSelect;
	public Button mpClose;

	#region Public Function
	public void InstScore(int tScore)
	{
		CPFScore tPFScore = Instantiate(CPfMgr.GetInst().mpPFScore, transform);
		tPFScore.SetScore(tScore);
		Destroy(tPFScore.gameObject, 0.5f);
	}
	#endregion Public Function
}
