using UnityEngine;

public class CCharacter_info : MonoBehaviour
{
    public int mID;                     //ID

    public Material mpMaterial;         //기본 필요 정보
    public Vector3 mLocalScale;
    public Vector3 mLocalPosition;
    public Quaternion mLocalRotation;

    public GameObject mpBody;           //스킬에 필요할 수도 있는 정보
}
