using UnityEngine;

public class FlowerEventListener : AbstractEvent {

	public Item m_ItemToActivate;
	
	// Use this for initialization
	void Start () {
		Register ();
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public override void onEvent(EventManager.GameEvent anEvent){
		if (m_EventsToListen == anEvent) {
			// Only makes the item lootable; the player still has to pick it up.
			m_ItemToActivate.m_CanBeLoot = true;
		}
	}
}
