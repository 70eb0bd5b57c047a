/*
 * Pickup or readable object. While the player is inside its trigger, Fire1 either shows m_Text or,
 * once m_CanBeLoot is set, adds m_ItemName to the inventory and destroys the object. Leaving the
 * trigger hides the text.
 */
using UnityEngine;

public class Item : MonoBehaviour {

	public GameObject m_Text;
	private bool m_CanBeDisplayed = false;
	public bool m_CanBeLoot = false;
	public string m_ItemName;

	private void OnTriggerEnter(Collider other) {
		if (other.gameObject.layer == ConstantValues.LAYER_PLAYER) {
			m_CanBeDisplayed = true;
		}
	}

	private void OnTriggerExit(Collider other) {
		if (other.gameObject.layer == ConstantValues.LAYER_PLAYER) {
			m_CanBeDisplayed = false;
			// Leaving the trigger always hides the text, so a shown message does not linger after
			// the player walks away.
			m_Text.SetActive(false);
		}
	}

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if (m_CanBeDisplayed) {
			if (Input.GetButtonDown ("Fire1")) {
				if (!m_CanBeLoot) {
					m_Text.SetActive (true);	
				} else {
					Player.INSTANCE.Inventory.add (m_ItemName);
					Destroy (this.gameObject);
				}
			}
		}
	}
}
