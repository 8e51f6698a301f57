/*
 * Shows the combo counter. Open and Close toggle the object and track the state that GetOpen
 * reports. SetCnt writes the count while a DOTween sequence stretches mpComboObj to double height
 * over 0.1 seconds and back over another 0.1 seconds.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class CPFCombo : MonoBehaviour
{
	public Text mpComboText;
	public Transform mpComboObj;

	public GameObject mpCombo_Fx;
	/// <summary>
	/// Changes only through Open and Close, so other SetActive calls on this object are not
	/// reflected here.
	/// </summary>
	bool mIsOpen;

	#region override Function

	#endregion override Function

	#region Public Function
	public void Init()
	{
		this.transform.localScale = new Vector3(1, 1, 1);
	}

	public void SetCnt(int tCnt)
	{
		var mySequence = DOTween.Sequence();
		mySequence.Append(mpComboObj.transform.DOScale(new Vector3(1.0f, 2.0f, 1.0f), 0.1f));
		mySequence.Append(mpComboObj.transform.DOScale(new Vector3(1.0f, 1.0f, 1.0f), 0.1f));

		mpComboText.text = tCnt.ToString();
	}

	public void Open()
	{
		this.gameObject.SetActive(true);
		mIsOpen = true;
	}

	public void Close()
	{
		this.gameObject.SetActive(false);
		mIsOpen = false;
	}

	public bool GetOpen()
	{
		return mIsOpen;
	}
	#endregion Public Function
}
