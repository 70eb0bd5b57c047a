/*
 * Shared game state: each frame records whether any guard is following, and each death advances
 * the guard phase, firing FIRST_DEATH only on the first.
 */
using UnityEngine;

public class GameData : MonoBehaviour {

	public	static GameData	INSTANCE;
	public	bool	m_PlayerChased;
	public	int		m_DeadCount = 0;

	// Use this for initialization
	void Start () {
		INSTANCE = this;
	}
	
	// Update is called once per frame
	void Update () {
		m_PlayerChased = GuardManager.getInstance().getFallowingGuardCount() > 0;
	}

	public void incrementDeadCount(){
		this.m_DeadCount ++;
		GuardManager.getInstance().upgradePhase();

		if (this.m_DeadCount == 1) {
			EventManager.getInstance().lunch(EventManager.GameEvent.FIRST_DEATH);
		}
	}
}
