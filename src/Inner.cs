using UnityEngine;

/// <summary>
/// Character that can be switched into a mode where it uses m_DialogAlcohol and, once that dialog
/// ends, adds m_objectToGive to the inventory. setMustGiveAlcohol and setBackToNormal turn this
/// mode on and off.
/// </summary>
public class Inner : AbstractCharacter {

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
		// The item is added only when the mode is on, a special dialog is set and the player lacks
		// the item, so repeating the dialog never adds duplicates.
		if (m_mustGiveAlcohol && m_SpecialDialog != null && !Player.INSTANCE.Inventory.has(m_objectToGive)) {
			Player.INSTANCE.Inventory.add (m_objectToGive);
		}
	}

	/// <summary>
	/// When the mode is off, the special dialog is cleared so updatePnj falls back to the day
	/// dialogs.
	/// </summary>
	private void setGiveAlcohol(bool value){
		m_mustGiveAlcohol = value;

		if (!m_mustGiveAlcohol) {
			m_SpecialDialog = null;
		} else {
			m_SpecialDialog = m_DialogAlcohol;
		}
	}

	public void setMustGiveAlcohol(){
		setGiveAlcohol (true);
	}

	public void setBackToNormal(){
		setGiveAlcohol (false);
	}

	private bool m_mustGiveAlcohol = false;
	public DialogGroup m_DialogAlcohol;
	public string m_objectToGive = "Wine";
}
