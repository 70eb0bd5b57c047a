/*
 * Swaps a SpriteRenderer between a base sprite and a blink sprite every m_BlinkDelay seconds once
 * startBlink is called, and stops after m_BlinkDuration seconds, optionally clearing the sprite.
 * Start takes the renderer from m_ObjectToBlink, or from this object when none is set, and
 * disables the component if there is no renderer.
 */
using UnityEngine;

public class BlinkMessage : MonoBehaviour {
	
	float m_CurDelayBeforeBlink = 0f;
	public	float	m_BlinkDelay = 0f;
	bool	m_SpriteBlinkOn = false;
	SpriteRenderer	m_SpriteRenderer;
	public	Sprite	m_BlinkSprite;
	public	Sprite	m_BaseSprite;
	float	m_CurrentBlinkDuration = 0;
	public	float	m_BlinkDuration = 0f;
	public	bool	m_BlinkEnabled = false;
	public	GameObject	m_ObjectToBlink = null;

	public	bool	m_RemoveSpriteAtEnd = false;

	// Use this for initialization
	void Start () {

		if (m_ObjectToBlink == null) {
			m_ObjectToBlink = gameObject;
		}
		m_SpriteRenderer = m_ObjectToBlink.GetComponent<SpriteRenderer> ();
		if (m_SpriteRenderer == null)
		{
			enabled = false;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
		if (m_BlinkEnabled)
		{
			m_CurDelayBeforeBlink -= Time.deltaTime;
			m_CurrentBlinkDuration += Time.deltaTime;

			// startBlink does not reset this countdown, so the first swap comes when the leftover
			// countdown runs out; on the very first run that is the first frame, since it starts
			// at 0.
			if (m_CurDelayBeforeBlink <= 0)
			{
				m_CurDelayBeforeBlink = m_BlinkDelay;
				if (m_SpriteBlinkOn == false)
				{
					m_SpriteRenderer.sprite = m_BlinkSprite;
				}
				else
				{
					m_SpriteRenderer.sprite = m_BaseSprite;
				}
				m_SpriteBlinkOn = !m_SpriteBlinkOn;
			}

			// Unless m_RemoveSpriteAtEnd is set, whichever sprite was shown last stays in place.
			if (m_CurrentBlinkDuration >= m_BlinkDuration)
			{
				m_BlinkEnabled = false;

				if (m_RemoveSpriteAtEnd)
				{
					m_SpriteRenderer.sprite = null;
				}
			}
		}
	}

	public void startBlink()
	{
		// A call during a running blink is ignored, so the duration is not restarted.
		if (m_BlinkEnabled)
			return ;
		m_BlinkEnabled = true;
		m_CurrentBlinkDuration = 0;
	}
}
