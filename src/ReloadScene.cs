/*
 * Reloads the currently loaded scene when ReloadSceneFunc is called.
 */
using UnityEngine;

public class ReloadScene : SriptedGameObject {



	public void ReloadSceneFunc(){
		Application.LoadLevel (Application.loadedLevel);		
	}

	void Awake(){
		Debug.Log ("awake");
	}

	void Update () {
	}
}
