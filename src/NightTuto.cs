using UnityEngine;

/// <summary>
/// Fire1 closes the tutorial, lets the player interact and starts the night timer.
/// </summary>
public class NightTuto : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetButtonDown("Fire1"))
		{
			Player.INSTANCE.SetCanInterract(true);
			gameObject.SetActive(false);
			DayNightController.sInstance.StartNightTimer();
		}
	}
}
