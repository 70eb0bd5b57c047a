/*
 * Speed pickup: the first player entering its trigger gets super speed, SpawnsBonus may spawn
 * again, and the pickup is destroyed.
 */
using UnityEngine;

public class BonusSpeed : MonoBehaviour {

	private bool m_AlreadyUsed;

	void OnTriggerEnter(Collider col)
	{
		Debug.Log ("enter");
		if (!m_AlreadyUsed && col.gameObject.layer == ConstantValues.LAYER_PLAYER)
		{
			m_AlreadyUsed = true;
			col.gameObject.GetComponent<Player>().UseSuperVitesse ();
			SpawnsBonus.INSTANCE.m_BonusActif = false;
			Destroy (gameObject);
		}
	}
}
