using UnityEngine;

public class CDestroy : MonoBehaviour
{
	public float mTime;
    // Start is called before the first frame update
    void Start()
    {
		Invoke("Destroy", mTime);
	}

	void Destroy()
    {
		Destroy(gameObject);
    }
}
