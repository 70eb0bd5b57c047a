using UnityEngine;

public class DamagePlayer : MonoBehaviour {
	
	public	int	damageAmount;

	void OnTriggerEnter(Collider other) {
		Debug.Log ("damage player");
		// Damage always goes to the first player instance, whichever player entered.
		if (other.gameObject.layer == 8)//player layer
		{
			if (Player.INSTANCE != null)
				Player.INSTANCE.GetCaught(damageAmount);
		}
	}
}
