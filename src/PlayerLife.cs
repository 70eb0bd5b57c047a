/*
 * Keeps the player's life and suspicion values within 0 and their maximums. At the end of a night,
 * it adds a hard or soft suspicion amount depending on what GuardManager reports.
 */
using System;
using UnityEngine;

[Serializable]
public class PlayerLife {
	public int m_currentLife ;
	public int m_maxLife ;

	public int m_currentSuspicions ;
	public int m_maxSupicions ;

	public int m_softSuspiAmount ;
	public int m_hardSuspiAmount ;

	/// <summary>
	/// Example: with life 3 and a maximum of 5, adding 4 gives 7, which is clamped to 5; adding -9
	/// clamps to 0.
	/// </summary>
	public void updateLife(int lifeAmount)
	{
		m_currentLife += lifeAmount;
		if (m_currentLife > m_maxLife)
		{
			m_currentLife = m_maxLife;
		} else if (m_currentLife <0)
		{
			m_currentLife = 0;
		}
	}

	public void updateSuspicion(int suspicionAmount)
	{
		Debug.Log ("suspicion ++ " + suspicionAmount);
		m_currentSuspicions += suspicionAmount;
		Debug.Log ("suspicion = " + m_currentSuspicions);
		if (m_currentSuspicions > m_maxSupicions)
		{
			m_currentSuspicions = m_maxSupicions;
		} else if (m_currentSuspicions <0)
		{
			m_currentSuspicions = 0;
		}
	}

	/// <summary>
	/// Hard detection takes precedence over soft; if neither occurred, suspicion is unchanged.
	/// </summary>
	public void updateSupicionAfterNight()
	{
		if (GuardManager.getInstance ().endNightWithHardDetect ()) {
			updateSuspicion (m_hardSuspiAmount);
		} else if (GuardManager.getInstance ().endNightWithSoftDetect ()) {
			updateSuspicion (m_softSuspiAmount);
		}
	}

	public void resetLife()
	{
		m_currentLife = m_maxLife;
	}

	public void resetSupicions()
	{
		m_currentSuspicions = 0;
	}
}
