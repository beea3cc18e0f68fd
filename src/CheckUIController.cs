/*
 * Each frame, matches the pickup image's active state to the UI controller's own active state.
 */
using UnityEngine;

public class CheckUIController : MonoBehaviour
{
    public GameObject _uiController;
    public GameObject _imagePickup;
	
	void Start () {
        
    }
	
	
	void Update () {
        _imagePickup.SetActive(_uiController.activeSelf);
    }
}
