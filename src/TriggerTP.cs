/*
 * Paired teleporter: a player entering this trigger is moved to m_Target's position. The target
 * marks that player as just teleported, so arriving inside it does not send them straight back.
 * Each player's mark, kept separately for P1 and P2, clears when they leave the trigger.
 */
using UnityEngine;

public class TriggerTP : MonoBehaviour {

	bool m_P1JustTP;
	bool m_P2JustTP;
	bool m_P1Col;
	bool m_P2Col;
	public TriggerTP     m_Target;

	void OnTriggerEnter(Collider col)
	{
		Debug.Log ("enter");
		if (col.gameObject.layer == ConstantValues.LAYER_PLAYER)
		{
			if (col.gameObject.GetComponent<Player> ().m_IsP2 && !m_P2JustTP)
			{
				m_Target.TP(col.gameObject.GetComponent<Player>());
			}
			if (!col.gameObject.GetComponent<Player> ().m_IsP2 && !m_P1JustTP)
			{
				m_Target.TP(col.gameObject.GetComponent<Player>());
			}
		}
	}

	void OnTriggerExit(Collider col)
	{
		Debug.Log ("exit");
		if (col.gameObject.layer == ConstantValues.LAYER_PLAYER)
		{
			if (col.gameObject.GetComponent<Player> ().m_IsP2)
			{
				m_P2JustTP = false;
			}
			if (!col.gameObject.GetComponent<Player> ().m_IsP2)
			{
				m_P1JustTP = false;
			}
		}
	}

	/// <summary>
	/// Runs on the destination; setting the flag here is what blocks the immediate return trip.
	/// </summary>
	void TP(Player pl){
		pl.transform.position = transform.position;
		
		if (pl.m_IsP2)
		{
			m_P2JustTP = true;
		}
		else
		{
			m_P1JustTP = true;
		}
	}

	void FixedUpdate () {
		
	}

	void	Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
