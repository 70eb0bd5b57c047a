/*
 * Character whose dialog ending gives the player a target and makes the linked Timmy available, so
 * Timmy's availability depends on this conversation.
 */
using UnityEngine;

public class TimmysMother : AbstractCharacter {
	
	// Use this for initialization
	void Start () {
		init ();
	}
	
	// Update is called once per frame
	void Update () {
		updatePnj ();
	}

	private void OnTriggerEnter(Collider other) {
		if (other.gameObject.layer == ConstantValues.LAYER_PLAYER) {
			OnPlayerEnter (other);
		}
	}

	private void OnTriggerExit(Collider other) {
		if (other.gameObject.layer == ConstantValues.LAYER_PLAYER) {
			OnPlayerExit (other);
		}
	}

	public override void OnDialogEnds(){
		Player.INSTANCE.m_HasTarget = true;
		m_Timmy.setAvailable ();
	}

	public Timmy m_Timmy;
}
