using UnityEngine;

public class InnerEventListener : AbstractEvent {

	public Inner m_Inner;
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
			// Calls the method by name, so m_MethodToInvoke must exactly match a method on Inner.
			m_Inner.Invoke (m_MethodToInvoke, 0f);
		}
	}
}
