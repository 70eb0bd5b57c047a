/*
 * Splits the monster and hunted roles between two players and keeps their sprites in step.
 * PlayerRole holds one player's role together with the sprites and danger zone that display it.
 * RoleManager picks a random split at Start and swaps the roles on switchRole.
 */
using UnityEngine;
using System;

[System.Serializable]
public class PlayerRole {
	public enum Role {MONSTER, HUNTED};
	public	SpriteRenderer	m_SpriteRenderer;
	public	Sprite			m_WolfSprite;
	public	Sprite			m_HumanSprite;
	public	SpriteRenderer	m_DangerZone;

	public	Role	m_CurrentRole;

	/// <summary>
	/// updateSprite does nothing until a renderer is set, so this must run first.
	/// </summary>
	public	void onStart(SpriteRenderer spriteRenderer)
	{
		m_SpriteRenderer = spriteRenderer;
		updateSprite ();
	}

	public	void	updateSprite()
	{
		if (m_SpriteRenderer != null)
		{
			if (m_CurrentRole == Role.MONSTER)
			{
				m_SpriteRenderer.sprite = m_WolfSprite;
				// The danger zone is shown only for the monster.
				m_DangerZone.enabled = true;
			}
			else
			{
				m_SpriteRenderer.sprite = m_HumanSprite;
				m_DangerZone.enabled = false;
			}
		}
	}
}

public class RoleManager : MonoBehaviour {

	public	Player	Player1;
	public	Player	Player2;
	static RoleManager sInstance;
	public		AudioSource	m_Audio;


	// Use this for initialization
	void Awake () {
		// Set in Awake so that the static switchRole works from any Start onward; switchRole does
		// nothing while no instance exists.
		sInstance = this;
	}

	void Start () {
		setRoleRandom ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void	setRoleRandom()
	{
		// The integer overload excludes 2, so random is 0 or 1 with equal chance.
		int random = UnityEngine.Random.Range (0, 2);
		if (random == 1){
			// This assigns through Player.INSTANCE and INSTANCE_P2, while switchRoleNotStatic uses
			// the Player1 and Player2 fields.
			Player.INSTANCE.Role.m_CurrentRole = PlayerRole.Role.MONSTER;
			Player.INSTANCE_P2.Role.m_CurrentRole = PlayerRole.Role.HUNTED;
		} else {
			Player.INSTANCE.Role.m_CurrentRole = PlayerRole.Role.HUNTED;
			Player.INSTANCE_P2.Role.m_CurrentRole = PlayerRole.Role.MONSTER;
		}
		Player.INSTANCE.Role.updateSprite();
		Player.INSTANCE_P2.Role.updateSprite();
	}

	public static	void switchRole()
	{
		if (sInstance != null)
		{
			sInstance.switchRoleNotStatic();
		}
	}


	public				void switchRoleNotStatic()
	{
		// A switch is ignored while either player is waiting.
		if (Player1.mWaiting || Player2.mWaiting)
			return;
		Debug.Log ("player1 role : " + Player1.Role.m_CurrentRole);
		Debug.Log ("player2 role : " + Player2.Role.m_CurrentRole);
		// Whoever was hunted becomes the monster and starts waiting, and the other becomes hunted;
		// any other role for Player1 takes the else branch.
		if (Player1.Role.m_CurrentRole == PlayerRole.Role.HUNTED)
		{
			Player1.Role.m_CurrentRole = PlayerRole.Role.MONSTER;
			Player1.startWaiting ();
			Debug.Log ("player1 wait");
			Player2.Role.m_CurrentRole = PlayerRole.Role.HUNTED;
		}
		else
		{
			Player2.Role.m_CurrentRole = PlayerRole.Role.MONSTER;
			Player2.startWaiting ();
			Debug.Log ("player2 wait");
			Player1.Role.m_CurrentRole = PlayerRole.Role.HUNTED;
		}
		
		Player1.Role.updateSprite ();
		Player2.Role.updateSprite ();
		m_Audio.Play ();
	}
}
