using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Hands out copies of its own object and takes them back for reuse.
/// </summary>
public class PoolBehavior : MonoBehaviour
{
    private Stack<GameObject> released = new Stack<GameObject>();

    /// <summary>
    /// A copy under the same parent, inactive as the template may be; a released one when there is.
    /// </summary>
    public GameObject Create()
    {
        while (released.Count > 0)
        {
            GameObject reused = released.Pop();
            if (reused != null)
            {
                return reused;
            }
        }
        var obj = (GameObject)Instantiate(gameObject, transform.parent);
        Destroy(obj.GetComponent<PoolBehavior>());
        return obj;
    }

    public void Release(GameObject obj)
    {
        obj.SetActive(false);
        released.Push(obj);
    }
}
