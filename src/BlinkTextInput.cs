/*
 * Toggles a UI Text on and off every m_BlinkDelay seconds while m_BlinkEnabled is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class BlinkTextInput : MonoBehaviour {
	
	float m_CurDelayBeforeBlink = 0f;
	public	float	m_BlinkDelay = 0f;
	bool	m_SpriteBlinkOn = false;
	float	m_CurrentBlinkDuration = 0;
	public	float	m_BlinkDuration = 0f;
	public	bool	m_BlinkEnabled = false;
	public	Text	Text;
	// Use this for initialization
	void Start () {
	
		
	}
	
	// Update is called once per frame
	void Update () {
		
		if (m_BlinkEnabled)
		{
			m_CurDelayBeforeBlink -= Time.deltaTime;
			m_CurrentBlinkDuration += Time.deltaTime;
			
			if (m_CurDelayBeforeBlink <= 0)
			{
				m_CurDelayBeforeBlink = m_BlinkDelay;
				// The first toggle shows the text, since m_SpriteBlinkOn starts false; clearing
				// m_BlinkEnabled leaves the text in its last state.
				m_SpriteBlinkOn = !m_SpriteBlinkOn;
				Text.enabled = m_SpriteBlinkOn;
			}
		}
	}
}
