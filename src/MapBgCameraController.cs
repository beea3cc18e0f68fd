/// <summary>
/// カメラコンポーネントにスクリプト
/// マップのスクロールに背景もスクロールさせる
/// </summary>
using UnityEngine;

public class MapBGCameraController : MonoBehaviour
{

	public GameObject _mapRoot;
    
	void Start ()
	{
		
	}

	void LateUpdate ()
	{
        // Example: a map root at (120, -40) puts this object at (-120, 40, -1000), so the
        // background follows the scrolling map.
        if (transform.localPosition.x != -_mapRoot.transform.localPosition.x || transform.localPosition.y != -_mapRoot.transform.localPosition.y)
	        transform.localPosition = new Vector3(-_mapRoot.transform.localPosition.x, -_mapRoot.transform.localPosition.y, -1000);
	}
}
