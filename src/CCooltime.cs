using System.Collections.Generic;
using UnityEngine;

//구조체 List 활용에서 옮겨옴. obj.OnUpdate를 호출해줄 뿐임.
public class CCooltime : MonoBehaviour
{
    // <summary>
    // Manager having IUpdateable object from Update
    // <para> Non optimized version of Update. Not Recommended for Heavy logic </para> 
    // </summary>
    
    private float _timer;
    private float _updateFrequency = 1f;
    private List<IUpdateable> _updateable = new List<IUpdateable>();
 
    public void RegisterUpdateable(IUpdateable obj)
    {
        if (!_updateable.Contains(obj))
        {
            _updateable.Add(obj);
        }
    }
 
    public void DeregisterUpdateable(IUpdateable obj)
    {
        if (_updateable.Contains(obj))
        {
            _updateable.Remove(obj);
        }
    }
 
    void Update()
    {
        var t = Time.deltaTime;
        _timer += t;
        if (_timer > _updateFrequency)
        {
            _timer -= _updateFrequency;
            for (int i = 0; i < _updateable.Count; i++)
            {
                _updateable[i].OnUpdate(t);
            }
        }
    }
}
