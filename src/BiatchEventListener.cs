using UnityEngine;

public class BiatchEventListener : AbstractEvent {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// This override currently does nothing, even for a matching event.
	/// </summary>
	public override void onEvent(EventManager.GameEvent anEvent) {
		if (anEvent == m_EventsToListen)
		{
		}
	}

}
