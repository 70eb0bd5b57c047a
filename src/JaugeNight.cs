/*
 * Fills a UI bar with the target player's dash reload progress and colours it m_ColorFull when
 * ready.
 */
using UnityEngine;

public class JaugeNight : MonoBehaviour {

	public	Player	m_Target;

	public	Color	m_ColorFull = new Color(0.0f, 0.75f, 0.25f);
	public	Color	m_ColorFilling = new Color(0.75f, 0.175f, 0.175f);

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 newScale = GetComponent<RectTransform>().localScale;
		// With no reload time left the bar is full; with 1 of 4 seconds left the scale is 0.75.
		newScale.x = 1 - m_Target.m_CURDashReloadTime / m_Target.m_DashReloadTime;
		GetComponent<RectTransform>().localScale = newScale;
		if (newScale.x >= 1)
		{
			GetComponent<UnityEngine.UI.Image>().color = m_ColorFull;
		}
		else
		{
			GetComponent<UnityEngine.UI.Image>().color = m_ColorFilling;
		}
	}
}
