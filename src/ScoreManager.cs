/*
 * Runs a timed two-player round. Each frame the hunted player gains score, doubled when the
 * players are within 1.55 units. When m_GlobalTimer counts down to zero, the round ends and the
 * end panel shows both scores and the winner.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreManager : MonoBehaviour {
	/// <summary>
	/// Starts true, so a round runs as soon as the scene loads; unless m_GlobalTimer is set above 0
	/// the round ends on the first frame.
	/// </summary>
	public	bool	m_GameStarted = true;
	public	Player	m_P1;
	public	Player	m_P2;
	public	float	m_GlobalTimer = 0;
	public	float	m_P1Score = 0;
	public	float	m_P2Score = 0;

	public	GameObject	m_EndPanel;

	public Text	m_P1ScoreDispEndPanel;
	public Text	m_P2ScoreDispEndPanel;
	public Text	m_WinnerDisp;

	public Text	m_P1ScoreDisp;
	public Text	m_P2ScoreDisp;
	public Text m_GlobalTimerDisp;
	public Text m_P1MultDisp;
	public Text m_P2MultDisp;
	float	m_ProximityMult = 1;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		float dist = Vector3.Distance (m_P1.transform.position, m_P2.transform.position);
		if (dist <= 1.55f)
		{
			m_ProximityMult = 2;
		}
		else
		{
			m_ProximityMult = 1;
		}


		if (m_GameStarted)
		{


			// Only P1's role is checked, so any other role credits P2. Score grows 42 per second,
			// or 84 with the multiplier; 0.5 s near the other player adds 42.
			if (m_P1.Role.m_CurrentRole == PlayerRole.Role.HUNTED)
			{
				m_P1MultDisp.enabled = true;
				m_P2MultDisp.enabled = false;
				m_P1MultDisp.text = "Proximity mult : x" + (int)m_ProximityMult;
				m_P1Score += Time.deltaTime * 42 * m_ProximityMult;
				m_P1ScoreDisp.text = "P1 : " + ((int)m_P1Score).ToString();
			}
			else
			{
				m_P2MultDisp.enabled = true;
				m_P1MultDisp.enabled = false;
				m_P2MultDisp.text = "Proximity mult : x" + (int)m_ProximityMult;
				m_P2Score += Time.deltaTime * 42 * m_ProximityMult;
				m_P2ScoreDisp.text = "P2 : " + ((int)m_P2Score).ToString();
			}
			m_GlobalTimer -= Time.deltaTime;
			if (m_GlobalTimer <= 0)
			{
				Debug.Log ("game over");
				m_GlobalTimer = 0;
				m_EndPanel.SetActive(true);
				m_P1ScoreDispEndPanel.text = "P1 : " + ((int)m_P1Score).ToString();
				m_P2ScoreDispEndPanel.text = "P2 : " + ((int)m_P2Score).ToString();
				// The winner is decided on truncated scores to match the displayed integers, so
				// 100.7 against 100.2 is a draw.
				if ((int)m_P1Score > (int)m_P2Score)
				{
					m_WinnerDisp.text = "P1 WIN !";
				}
				else if ((int)m_P1Score < (int)m_P2Score)
				{
					m_WinnerDisp.text = "P2 WIN !";
				}
				else
				{
					m_WinnerDisp.text = "DRAW !";
				}
				// Clearing this stops scoring and the timer, so the end panel is filled only once.
				m_GameStarted = false;
			}
				m_GlobalTimerDisp.text = m_GlobalTimer.ToString("0.0");
		}
	}
}
