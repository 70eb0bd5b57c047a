/*
 * Sign whose text appears when a player inside its trigger presses Fire1.
 */
using UnityEngine;

public class Panneau : MonoBehaviour {
	public	GameObject	m_Text;
	bool	m_CanBeDisplayed = false;

	void OnTriggerEnter(Collider other) {
		if (other.gameObject.layer == ConstantValues.LAYER_PLAYER)
		{	
			m_CanBeDisplayed = true;
		}
	}

	void OnTriggerExit(Collider other) {
		if (other.gameObject.layer == ConstantValues.LAYER_PLAYER)
		{	
			m_CanBeDisplayed = false;
			m_Text.SetActive(false);
		}
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// The text stays shown while the player remains inside; only leaving hides it.
		if (m_CanBeDisplayed)
		{
			if (Input.GetButtonDown("Fire1"))
			{
				m_Text.SetActive(true);
			}
		}
	}
}
