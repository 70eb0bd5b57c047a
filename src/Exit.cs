using UnityEngine;

/// <summary>
/// Escape quits the application. In the editor, Application.Quit has no effect.
/// </summary>
public class Exit : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown(KeyCode.Escape))
			Application.Quit();
	}
}
