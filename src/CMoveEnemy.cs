/*
 * Moves mpGobj in a horizontal circle of radius fr (0.4) around this object's position, at 50
 * degrees per second, while keeping mpGobj's own height.
 */
using UnityEngine;

public class CMoveEnemy : MonoBehaviour
{
	public bool mIsActive;
	public GameObject mpGobj;

	float tl;
	float deRad;
	float sinValue;
	float cosValue;
	float z;
	float x;
	float fr = 0.4f;

	#region override Function
	private void Start()
	{
		Create();
	}

	private void Update()
	{
		if(mIsActive == true)
			Event();
	}
	#endregion override Function

	#region Public Function

	public void Event()
	{
		// tl is an angle in degrees that grows without wrapping, and sine and cosine keep the
		// motion periodic. After 1.8 seconds, tl = 90, so the offset is x 0, z 0.4.
		tl += Time.deltaTime * 50;
		deRad = tl * Mathf.Deg2Rad;
		sinValue = Mathf.Sin(deRad);
		cosValue = Mathf.Cos(deRad);
		z = 0;
		x = 0;
		z = sinValue * fr;
		x = cosValue * fr;

		mpGobj.transform.position = new Vector3(x, mpGobj.transform.position.y, z) + this.transform.position;
	}

	public void Create()
	{
		mIsActive = true;
	}
	#endregion Public Function
}
