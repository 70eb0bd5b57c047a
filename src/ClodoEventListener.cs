using UnityEngine;

public class ClodoEventListener : AbstractEvent {

	public Clodo m_ClodoDay;
	public string m_MethodToInvoke;
	
	// Use this for initialization
	void Start () {
		Register ();
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public override void onEvent(EventManager.GameEvent anEvent){
		if (anEvent == m_EventsToListen && m_MethodToInvoke != null) {
			// Calls the method by name, so m_MethodToInvoke must exactly match a method on Clodo.
			m_ClodoDay.Invoke (m_MethodToInvoke, 0f);
		}
	}
}
