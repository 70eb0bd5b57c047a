/*
 * Trigger where any player-layer collider makes Player.INSTANCE get caught for damageAmount.
 */
using UnityEngine;

public class DamagePlayer : MonoBehaviour {
	
	public	int	damageAmount;

	void OnTriggerEnter(Collider other) {
		Debug.Log ("damage player");
		if (other.gameObject.layer == ConstantValues.LAYER_PLAYER)
		{
			if (Player.INSTANCE != null)
				Player.INSTANCE.GetCaught(damageAmount);
		}
	}
}
