/*
 * Spawns one bonus at a random spawn point after each 10-second countdown while none is active.
 * The bonus clears m_BonusActif when it is picked up, which restarts the countdown.
 */
using UnityEngine;

public class SpawnsBonus : MonoBehaviour {

	public	static	SpawnsBonus	INSTANCE;
	public	Transform[]	m_SpawnPoints;
	public	GameObject	m_Bonus;
	private	float	m_TimeBetweenSpawns = 10.0f;
	private	float	m_CURTimeBetweenSpawns = 10.0f;
	public	bool	m_BonusActif;

	void	Awake()
	{
		INSTANCE = this;
	}

	// Use this for initialization
	void Start () {
	
	}

	void	SpawnBonus()
	{
		GameObject go = (GameObject)Instantiate (m_Bonus);
		// The integer Range excludes its upper bound, so each index from 0 to Length − 1 can be
		// picked.
		go.transform.position = m_SpawnPoints [Random.Range (0, m_SpawnPoints.Length)].position;
	}

	// Update is called once per frame
	void Update () {
		if (m_BonusActif == false)
		{
			m_CURTimeBetweenSpawns -= Time.deltaTime;
			if (m_CURTimeBetweenSpawns <= 0)
			{
				m_CURTimeBetweenSpawns = m_TimeBetweenSpawns;
				m_BonusActif = true;
				SpawnBonus();
			}
		}
	}
}
