using UnityEngine;

public class GoToArena : MonoBehaviour {
	public	string	m_sceneName;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown(KeyCode.Return) || Input.GetButtonDown ("start") || Input.GetButtonDown ("start_P2"))
			Application.LoadLevel(m_sceneName);
	}
}
