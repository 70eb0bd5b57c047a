/*
 * Character whose story runs in two visits. The first dialog ending marks her as met and launches
 * NEED_FLOWER. Entering her trigger later while carrying "Flowers" advances her dialog and gives
 * the player a target. The ending of that dialog takes the flowers and disables m_DoorToDisable.
 */
using UnityEngine;

public class PrettyGirl : AbstractCharacter {

	public bool m_hasMetPlayer = false;
	public GameObject m_DoorToDisable;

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
			// Advancing the dialog happens before OnPlayerEnter, so the talk prompt opens the
			// flower dialog rather than the first one.
			if (m_hasMetPlayer) {
				if (Player.INSTANCE.Inventory.has ("Flowers")) {
					goToNextDialog ();
					Player.INSTANCE.m_HasTarget = true;
				}
			}
			OnPlayerEnter (other);
		}
	}

	private void OnTriggerExit(Collider other) {
		if (other.gameObject.layer == ConstantValues.LAYER_PLAYER) {
			OnPlayerExit (other);
		}
	}

	public override void OnDialogEnds(){
		if (!m_hasMetPlayer) {
			m_hasMetPlayer = true;
			EventManager.getInstance ().lunch (EventManager.GameEvent.NEED_FLOWER);
		} else {
			if (Player.INSTANCE.Inventory.has ("Flowers")) {
				Player.INSTANCE.Inventory.remove ("Flowers");
				if (m_DoorToDisable != null) {
					m_DoorToDisable.SetActive (false);
				}
			}
		}
	}
}
