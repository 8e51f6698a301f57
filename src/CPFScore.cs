/*
 * Shows gained score as "+ N" and tweens the object down 20 local units over 0.3 seconds from
 * wherever it is when SetScore is called.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class CPFScore : MonoBehaviour
{
	public Text mpText;

	#region Public Function
	public void SetScore(int tScore)
	{
		mpText.text = "+ " + tScore.ToString();

		transform.DOLocalMoveY(this.transform.localPosition.y - 20.0f, 0.3f);
	}
	#endregion Public Function
}
