/*
 * On the first enable of any instance, loads the named scene once for the whole application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneInitJumper : MonoBehaviour {

	private static bool onceJumped;

	public string SceneName;
	
	// Use this for initialization
	void OnEnable () {
		if( !onceJumped && !System.String.IsNullOrEmpty( SceneName ) ){
			
			SceneManager.LoadScene( SceneName );
		}
		// Set even when no scene was named, so later instances never jump.
		onceJumped = true;
	}
}
