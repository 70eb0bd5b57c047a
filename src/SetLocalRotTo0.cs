using UnityEngine;

/// <summary>
/// Overrides the world rotation every frame, despite the name, so the object ignores its parent's
/// rotation.
/// </summary>
public class SetLocalRotTo0 : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		transform.rotation = Quaternion.Euler (new Vector3 ());
	}
}
