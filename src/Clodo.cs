/*
 * Character whose interaction changes while the player carries "Doll". Without it, the character
 * behaves as a normal character, and finishing its dialog gives the player a target unless the
 * doll was already handed over. With it, Fire1 in talk range takes the doll and shows
 * m_DropdollText instead of the dialog. OnPlayerGotDoll and OnPlayerLoseDoll switch the special
 * dialog on and off.
 */
using UnityEngine;

public class Clodo : AbstractCharacter {

	private bool m_hasDoll = false;
	public DialogGroup m_DialogDoll;
	public string m_DropdollText;

	// Use this for initialization
	void Start () {
		init ();
	}
	
	// Update is called once per frame
	void Update () {
		// Holding the doll bypasses updatePnj completely, so neither dialogs nor eating run until
		// the doll is handed over.
		if (!Player.INSTANCE.Inventory.has ("Doll")) {
			updatePnj ();
		} else {
			if (m_ReadyToTalk && Input.GetButtonDown ("Fire1")) {
				Player.INSTANCE.Inventory.remove ("Doll");
				m_hasDoll = true;
				HUD.INSTANCE.SetItemFoundText (m_DropdollText);
			}
		}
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

	public void OnPlayerGotDoll(){
		if (m_DialogDoll != null) {
			m_SpecialDialog = m_DialogDoll;
		}
	}

	public void OnPlayerLoseDoll(){
		m_SpecialDialog = null;
	}

	/// <summary>
	/// Once the doll has been handed over, later dialog endings no longer set a target.
	/// </summary>
	public override void OnDialogEnds(){
		if (!m_hasDoll) {
			Player.INSTANCE.m_HasTarget = true;
		}
	}
}
