/*
 * Reacts to the listened event after Timmy's story: if Timmy was eaten, it hides the night Clodo
 * and advances the day Clodo to its next dialog. In every case it then makes both Timmy and his
 * mother unavailable, so they disappear whatever happened.
 */
using UnityEngine;

public class FirstDeathEvent : AbstractEvent {

	public TimmysMother m_TimmysMother;
	public Timmy m_Timmy;
	public Clodo m_ClodoNight;
	public Clodo m_ClodoDay;


	// Use this for initialization
	void Start () {
		Register ();
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public override void onEvent(EventManager.GameEvent anEvent){
		if (m_EventsToListen == anEvent) {
			if (m_Timmy.gotEaten) {
				Debug.Log ("timmy dead");
				if (m_ClodoNight != null) {
					m_ClodoNight.setUnavailable ();
				}
				if (m_ClodoDay != null) {
					m_ClodoDay.goToNextDialog ();
				}
			}
			m_TimmysMother.setUnavailable ();
			m_Timmy.setUnavailable ();
		}
	}
}
