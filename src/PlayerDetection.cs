/*
 * Reports when the player's layer enters, stays in or leaves this trigger, through a callback that
 * receives this detector's soft flag and the player's position. Nothing is reported until
 * setCallback has been called.
 */
using UnityEngine;

public class PlayerDetection : MonoBehaviour{

	/// <summary>
	/// Implemented by whatever owns the detector; softDetect lets one handler tell several
	/// detectors apart.
	/// </summary>
	public interface IPlayerDetectedCallback{
		void onPlayerEnter(bool softDetect, Vector3 position);
		void onPlayerLeave(bool softDetect, Vector3 position);
		void onPlayerStay(bool softDetect, Vector3 position);
	}

	public bool m_softDetection;

	private IPlayerDetectedCallback mCallback;

	private void OnTriggerEnter(Collider other) {
		// playerIn is set for any collider, before the layer check.
		playerIn = true;
		if (other.gameObject.layer == ConstantValues.LAYER_PLAYER && mCallback != null) {
			mCallback.onPlayerEnter (m_softDetection, other.transform.position);
		}

	}

	private void OnTriggerExit(Collider other) {
		playerIn = false;
		if (other.gameObject.layer == ConstantValues.LAYER_PLAYER && mCallback != null) {
			mCallback.onPlayerLeave (m_softDetection, other.transform.position);
		}
	}

	private bool playerIn = false;
	public bool m_checkWithRaycast;
	/// <summary>
	/// Runs every physics step while the player overlaps the trigger, so handlers can follow the
	/// position continuously.
	/// </summary>
	private void OnTriggerStay(Collider other) {

		if (other.gameObject.layer == ConstantValues.LAYER_PLAYER && mCallback != null) {
			mCallback.onPlayerStay (m_softDetection, other.transform.position);
		}
	}

	public void setCallback(IPlayerDetectedCallback callback){
		mCallback = callback;
	}
}
