/*
 * Mirrors the player's life and suspicion onto heart icons and a gauge each frame. It also shows
 * an item-found message that hides itself after m_ItemFoundTextTimeStay seconds. Awake publishes
 * INSTANCE for callers of SetItemFoundText.
 */
using UnityEngine;
using UnityEngine.UI;

public class HUD : MonoBehaviour {

	int	m_CurLife = 3;
	public	GameObject[]	m_Hearts;
	public	RectTransform   m_JaugeSuspitionFill;
	int	m_PreviousSuspition;
	public	static HUD		INSTANCE;
	public Text	m_ItemFoundTExt;
	public	float	m_ItemFoundTextTimeStay = 4f;
	float	m_CURItemFoundTextTimeStay = 4f;

	void Awake()
	{
		INSTANCE = this;
	}


	public	void	SetItemFoundText(string text){
		m_ItemFoundTExt.gameObject.SetActive(true);
		m_CURItemFoundTextTimeStay = m_ItemFoundTextTimeStay;
		m_ItemFoundTExt.text = text;
	}



	// Update is called once per frame
	void Update () {
		

		if (m_CURItemFoundTextTimeStay > 0) {
			m_CURItemFoundTextTimeStay -= Time.deltaTime;
			if (m_CURItemFoundTextTimeStay <= 0)
			{
				m_ItemFoundTExt.gameObject.SetActive(false);
			}
		}


		if (m_CurLife != Player.INSTANCE.Life.m_currentLife) {

			// Hides each heart from the current life up to max life; for example, life 1 of 3
			// hides hearts 1 and 2. No heart is shown again here.
			for (int i = Player.INSTANCE.Life.m_currentLife ; i < Player.INSTANCE.Life.m_maxLife; ++i)
			{
				m_Hearts[i].SetActive(false);
			}
			m_CurLife = Player.INSTANCE.Life.m_currentLife;
		}

		if (Player.INSTANCE.Life.m_currentSuspicions != m_PreviousSuspition) {
			m_PreviousSuspition = Player.INSTANCE.Life.m_currentSuspicions;
			// Suspicion is read as 0 to 100; a value of 50 scales the fill to half width.
			Vector3 newScale = new Vector3(m_PreviousSuspition/ 100.0f, 1.0f, 1.0f);
			m_JaugeSuspitionFill.localScale = newScale;
		}
	}
}
