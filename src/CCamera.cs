/*
 * Eases the camera toward the target's height plus 5.69 each physics step, with x at 0 and a fixed
 * depth; Init snaps the camera to the start position.
 */
using UnityEngine;

public class CCamera : MonoBehaviour
{
	public Transform target;

	private float CameraZ = -15.73f;

	void FixedUpdate()
	{
		if (target != null)
		{
			Vector3 tPoint = new Vector3(0, target.transform.position.y + 5.69f, CameraZ);
			transform.position = Vector3.Lerp(transform.position, tPoint, Time.deltaTime * 10);
		}
	}

	public void Init()
	{
		transform.position = new Vector3(0, 5.69f, -15.73f);
	}
}
