/*
 * Controls a player avatar for one of two players, chosen by m_IsP2. Each frame it handles a timed
 * freeze, a dash with a cooldown and a temporary speed boost, then lets PlayerMotion read input.
 * FixedUpdate applies that motion to the Rigidbody. Day/night callbacks reset the hunger text and
 * per-night flags, and apply suspicion. Eating requests succeed only while GameData does not
 * report a chase.
 */
using UnityEngine;
using UnityEngine.UI;

public class Player : SriptedGameObject
{
    /// <summary>
    /// Set in Awake, which runs before Start, so other scripts can read these from Start onward.
    /// </summary>
    public static Player INSTANCE;
    public static Player INSTANCE_P2;
    public PlayerMotion Motion;
    public PlayerLife Life;
	public PlayerInventory Inventory;
	public PlayerRole Role;
	public PLayerSpriteManager spriteManager;
	private Rigidbody Body;

	public Vector3 mCurrentNightStartPos;
	public Text m_HaveEatenIndicator;
	private Door m_DoorAwaitingConfirm;
	private bool m_DoorWaitingSecondary = false;
	public Transform m_MyBed;

	private bool m_HaveKilledSomeoneThisNight = false;
	[SerializeField]
	private bool m_gotCaughtAfterEat = false;
	public bool m_HasTarget = false;
	public bool m_IsP2 = false;

	public void TpToAwaitingDoorAndSwitchToNight()
	{
		TryTeleport (m_DoorAwaitingConfirm, m_DoorWaitingSecondary);
	}

	private bool m_CanInterract = true;

	public void SetCanInterract(bool interact)
	{
		m_CanInterract = interact;
	}

	private void Awake()
	{
		if (m_IsP2) {
			INSTANCE_P2 = this;
		} else {
			INSTANCE = this;
		}
	}

    private void Start()
    {
		Body = GetComponent<Rigidbody>();
        Life.resetLife();
		Life.resetSupicions ();
		Role.onStart (GetComponent<SpriteRenderer> ());
		Register ();
    }
		
	/// <summary>
	/// These counters are not read anywhere in the code shown.
	/// </summary>
	private int m_CurFrameCantInteract = 2;
	private int m_FrameCantInteract = 2;

	[SerializeField]
	float mWaitDuration;
	float mWaitStart;
	public bool mWaiting;

    void Update() {
		// While waiting, velocity is held at zero and the rest of Update is skipped. Example:
		// started at 10 s with a 2 s duration, the player moves again at 12 s.
		if (mWaiting) {
			Debug.Log ("wait is p2 " + m_IsP2);
			Body.velocity = Vector3.zero;
			if (mWaitStart + mWaitDuration <= Time.timeSinceLevelLoad) {
				mWaitStart = -1;
				mWaiting = false;
			}
			return;
		}

		spriteManager.onUpdate (transform, Motion.CurrentInputDir, Role.m_CurrentRole == PlayerRole.Role.MONSTER);
		// Keeps the last non-zero input, so a dash started while standing still goes in the last
		// direction moved.
		if (Motion.CurrentInputDir != Vector2.zero) {
			m_PreviousInputDir = Motion.CurrentInputDir;
		}
		// When the dash runs out, the cooldown timer is reloaded, and the block below counts it
		// down.
		if (m_IsDashing)
		{
			m_CurrentDashTime -= Time.deltaTime;
			if (m_CurrentDashTime <= 0)
			{
				m_IsDashing = false;
				m_CURDashReloadTime = m_DashReloadTime;
			}
		}
		if (!m_CanDash && !m_IsDashing && m_CURDashReloadTime > 0)
		{
			m_CURDashReloadTime -= Time.deltaTime;
			if (m_CURDashReloadTime <= 0)
			{
				m_CURDashReloadTime = 0f;
				m_CanDash = true;
			}
		}
		if (m_CanDash && !m_IsDashing && !mWaiting)
		{
			// Player 1 dashes on Fire1, or on Fire1_P1 when more than one joystick is connected.
			// Player 2 uses Fire1_P2, or Fire1_P1 when exactly one joystick is connected.
			int count = Input.GetJoystickNames().Length;
			bool joy1 = !m_IsP2 && (Input.GetButtonDown("Fire1")
				|| (Input.GetButtonDown("Fire1_P1") && count > 1));
			
			bool joy2 = (m_IsP2 && (Input.GetButtonDown("Fire1_P2")
				|| (Input.GetButtonDown("Fire1_P1") && count == 1)));
			
			if (joy1 || joy2)
			{
				m_IsDashing = true;
				m_CanDash = false;
				m_CurrentDashTime = m_DashTime;
				// velocity must be on 2d axis
				Body.velocity = new Vector3(m_PreviousInputDir.normalized.x * m_DashSpeed, 0f, m_PreviousInputDir.normalized.y * m_DashSpeed);
			}	
		}
		// While dashing, Motion.update is skipped, so input and facing freeze for the dash.
		if (!m_IsDashing && m_SuperVitesseTimeLeft > 0f)
		{
			Motion.update(false, m_IsP2, m_SuperVitesseMult);
		}
		else if (!m_IsDashing)
		{
			Motion.update(false, m_IsP2, 1f);

		}
		if (m_SuperVitesseTimeLeft > 0f)
		{
			m_SuperVitesseTimeLeft -= Time.deltaTime;
		}
	}
	private Vector2 m_PreviousInputDir = new Vector2(1, 0);
	public float m_DashTime = 0.1f;
	private float m_CurrentDashTime = 0.1f;
	public float m_DashSpeed = 30;
	public float m_DashReloadTime = 5;
	public float m_CURDashReloadTime = 5;
	/// <summary>
	/// Dashing starts disabled and m_CURDashReloadTime starts at 5, so the first dash becomes
	/// available after that cooldown.
	/// </summary>
	private bool m_CanDash = false;
	private bool m_IsDashing = false;

	private float m_SuperVitesseTime = 3.0f;
	private float m_SuperVitesseTimeLeft = 0;
	private float m_SuperVitesseMult = 1.5f;

	public void UseSuperVitesse()
	{
		m_SuperVitesseTimeLeft = m_SuperVitesseTime;
	}
	/// <summary>
	/// Skipped during a dash so the Lerp in applyMotion does not overwrite the dash velocity.
	/// </summary>
	void FixedUpdate()
	{
		if (!m_IsDashing && !mWaiting)
		{
			Motion.applyMotion(Body, Role.m_CurrentRole == PlayerRole.Role.MONSTER);
		}
	}

	/// <summary>
	/// Only the player-1 instance reacts, so one contact between the two players switches roles
	/// once rather than twice.
	/// </summary>
	private void OnTriggerEnter(Collider other) {
		if (other.gameObject.layer == ConstantValues.LAYER_PLAYER && !m_IsP2) {
			RoleManager.switchRole ();
		}
	}

	/// <summary>
	/// Teleports only while interaction is allowed and reports whether it happened.
	/// </summary>
	public bool TryTeleport(Door Target , bool useSecondaryPos = false)
	{
		if (m_CanInterract)
		{
			Target.Teleport(gameObject, useSecondaryPos);
			return true;
		}

		return false;
	}

	/// <summary>
	/// damageAmount is not used; being caught always ends the game.
	/// </summary>
	public void GetCaught(int damageAmount)
    {
		GameStateManager.getInstance ().changeGameState (GameStateManager.gameState.STATE_GAME_OVER);
	}

	public void ApplySuspicion(int supicionAmount)
	{
		Life.updateSuspicion (supicionAmount);
	}

	public void SetNightStartPos(Transform pos)
	{
		mCurrentNightStartPos = pos.position;
	}

	public override void onDayToNight()
	{
		m_gotCaughtAfterEat = false;
		m_HaveKilledSomeoneThisNight = false;
		m_HaveEatenIndicator.gameObject.SetActive (true);
		m_HaveEatenIndicator.text = "You are hungry, eat or you will starve !";
	}

	/// <summary>
	/// Night suspicion is applied only when m_gotCaughtAfterEat is false.
	/// </summary>
	public override void onNightToDay()
	{
		m_HaveEatenIndicator.gameObject.SetActive (false);
		m_HasTarget = false;
		if (!m_gotCaughtAfterEat) {
			Life.updateSupicionAfterNight ();
		} else {
			
		}
	}

	public override void onNightReseted()
	{
		transform.position = mCurrentNightStartPos;
	}

	/// <summary>
	/// Unlike TryEatPnj, this hides the target itself and returns nothing.
	/// </summary>
	public void TryEatPeon(Peon Target)
	{
		if (!GameData.INSTANCE.m_PlayerChased) {
			Debug.Log ("OMNOMNOM");
			Target.gameObject.SetActive (false);
			m_HaveKilledSomeoneThisNight = true;
			m_HaveEatenIndicator.text = "You are not hungry anymore. Return home !";
		}
	}

	/// <summary>
	/// Returns true only when the player is not chased; the caller then removes the character.
	/// </summary>
	public bool TryEatPnj(AbstractCharacter Target)
	{
		if (!GameData.INSTANCE.m_PlayerChased) {
			Debug.Log ("OMNOMNOM");
			m_HaveKilledSomeoneThisNight = true;
			m_HaveEatenIndicator.text = "You are not hungry anymore. Return home !";
			return true;
		}

		return false;
	}

    public override void onGameStateChange(GameStateManager.gameState currentState, GameStateManager.gameState previousState)
    {
        if (currentState == GameStateManager.gameState.STATE_GAME_OVER)
        {
            gameObject.SetActive(false);
        }
    }

	public void startWaiting()
	{
		mWaiting = true;
		mWaitStart = Time.timeSinceLevelLoad;
		Body.velocity = Vector3.zero;
	}
}
