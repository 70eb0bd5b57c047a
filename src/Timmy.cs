using UnityEngine;

public class Timmy : AbstractCharacter {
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

	}

	/// <summary>
	/// Eating Timmy grants the Doll once; the list inventory would otherwise hold duplicates.
	/// </summary>
	public override void OnEaten(){
		/// add doll to inventory

		if (!Player.INSTANCE.Inventory.has ("Doll")) {
			Player.INSTANCE.Inventory.add ("Doll");
			EventManager.getInstance ().lunch (EventManager.GameEvent.PLAYER_GOT_DOLL);
		}
	}
}
