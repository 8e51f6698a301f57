/*
 * Records the in-game object's rotation whenever a collider on layer 9 enters this trigger.
 */
using UnityEngine;

public class test2 : MonoBehaviour
{
	public CInGame mpInGame;
	public Quaternion mRot;
    private void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.layer ==9)
        {
			mRot = mpInGame.transform.rotation; 
        }
    }
}
