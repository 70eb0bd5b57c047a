/*
 * Plain character that calls init in Start and updatePnj in Update, and forwards player-layer
 * trigger events to the base enter and exit handlers; a dialog ending or being eaten adds nothing
 * extra.
 */
using UnityEngine;

public class BasePnj : AbstractCharacter {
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

	public override void OnEaten(){
		
	}
}
