using UnityEngine;

/// <summary>
/// This component currently has no behaviour.
/// </summary>
public class TimeBetweenSpawns : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
