/*
 * NavMesh-driven guard that walks a waypoint route, reacts to callbacks from its two
 * PlayerDetection sensors and reports its state to GuardManager. A soft detection makes it pause,
 * then move to the last point where it saw the player. A hard detection makes it run at the
 * player. Each chase or search ends in a timed wait, after which it returns to the destination it
 * had when first disturbed. GuardManager turns it on through onEnable, which resets it to the pose
 * recorded in Awake, and turns it off through onDisable and at daybreak.
 */
using UnityEngine;
 
[RequireComponent(typeof(PlayerDetection))]
[RequireComponent(typeof(Transform))]
public class GuardPatrol : SriptedGameObject
				, GuardManager.GuardActivationListener
				, PlayerDetection.IPlayerDetectedCallback // prendre le player en target
{
	public interface OnWaitDoneCallback
	{
		void onWaitDone();
	};


	/// <summary>
	/// Values of mCurrentState, which Update switches on. STATE_WAIT and STATE_WAIT_HUM both use
	/// updateWait, but afterWait does different things for each.
	/// </summary>
	public const int STATE_PATROL = 0;
	public const int STATE_WAIT = 1;
	public const int STATE_TARGET_PLAYER = 2;
	public const int STATE_TARGET_HUM = 3;
	public const int STATE_WAIT_HUM = 4;
	public const float WAIT_DURATION = 4.0f; // fine it's just 4 sec

	public Transform mObjecTransform;
	// tp to first point during init
	
	public bool m_TPToPoint = false;
	
	public PlayerDetection m_PlayerDetector;
	public PlayerDetection m_PLayerSoftDetector;

	public LayerMask m_raycastLayerMask;
	public float m_raycastLenght = 5.0f;

	private Transform m_Target;
	public NavMeshAgent m_NavMesh;

	[SerializeField]
	private int mCurrentState = STATE_PATROL;
	[SerializeField]
	private float mWaitDuration;
	private float mWaitStart;

	private OnWaitDoneCallback mCurrentWaitCallBack;

	private int mPreviousState = STATE_PATROL;
	/// <summary>
	/// Wait after reaching a hard-detected position. WAIT_JUST_DETECTED is the pause on a first
	/// soft detection.
	/// </summary>
	public float WAIT_DURATION_DETECTED = 8.0f;
	public float WAIT_JUST_DETECTED = 3.0f;

	/// <summary>
	/// When true, mLastDestination holds the patrol target saved when a detection interrupted the
	/// patrol.
	/// </summary>
	private bool mLastDestSet = false;
	private Vector3 mLastDestination;

	public float mMinWaypointDist = 0.25f;
	public WaipointGroup mWaipointGroup;
	
	public bool mLoop;
	public Vector3 mCurrentDest;
	public int mCurrentWaipoint = 0;
	public bool mReversePatrol = false;
	
	public float m_walkSpeed;
	public float m_preRunSpeed;
	public float m_runSpeed;
	private Vector3 m_startPoint;
	private Vector3 m_startDir;
	private bool m_wasInit = false;

	public int m_ActivationPhase;

	public GameObject m_TextOnAlerted;
	public GameObject m_TextOnSeePlayer;
	#region PlayerDetectionCallback

	
	void PlayerDetection.IPlayerDetectedCallback.onPlayerEnter(bool softDetect, Vector3 position)
	{
        // The sensor is ignored when something other than the player blocks the ray within
        // m_raycastLenght.
        if (!canReachPosition(position))
        {
            return;
        }

		transform.forward = (position - transform.position).normalized;

		// The target is saved only once, and only from patrol, so afterWait resumes the
		// interrupted leg and not a search point.
		if (!mLastDestSet && mCurrentState == STATE_PATROL)
		{
			mLastDestination = mCurrentDest;
			mLastDestSet = true;
		}

		if (softDetect)
		{
			if (m_TextOnAlerted != null)
				m_TextOnAlerted.SetActive(true);

			// From patrol, wait or a soft search, a soft hit starts a WAIT_JUST_DETECTED pause and
			// stores the point with speed 0, so the agent stands still. During a hard chase it
			// falls through and keeps running toward the new position.
			if (mCurrentState != STATE_TARGET_PLAYER && mCurrentState != STATE_WAIT_HUM)
			{
				wait(WAIT_JUST_DETECTED, STATE_WAIT_HUM);
				setDestination(position, 0);
				return;
			}

			// While pausing, only the investigation point is updated, as in onPlayerStay.
			if (mCurrentState == STATE_WAIT_HUM)
			{
				mCurrentDest = position;
				return;
			}
		}
		else
		{
			if (m_TextOnAlerted != null)
				m_TextOnAlerted.SetActive(false);
			if (m_TextOnSeePlayer != null)
				m_TextOnSeePlayer.SetActive(true);

			// A hard hit switches to the chase from any state.
			mCurrentState = STATE_TARGET_PLAYER;      
		}

		setDestination(position, m_runSpeed);
	}
	
	
	void PlayerDetection.IPlayerDetectedCallback.onPlayerLeave(bool softDetect, Vector3 position)
	{
    }
	
	void PlayerDetection.IPlayerDetectedCallback.onPlayerStay(bool softDetect, Vector3 position)
	{
        if (!canReachPosition(position))
        {
            return;
        }
		transform.forward = (position - transform.position).normalized;

		// During the pause only the point is updated, so afterWait walks to the latest sighting.
		if (mCurrentState == STATE_WAIT_HUM)
		{
			mCurrentDest = position;
			return;
		}
		
		// The chase holds: once in STATE_TARGET_PLAYER, a soft stay keeps running. Otherwise a
		// soft stay starts a search at m_preRunSpeed.
		if (softDetect && mCurrentState != STATE_TARGET_PLAYER)
			mCurrentState = STATE_TARGET_HUM;
		else
			mCurrentState = STATE_TARGET_PLAYER;

		if (mCurrentState == STATE_TARGET_PLAYER)
			setDestination(position, m_runSpeed);
		else
			setDestination(position, m_preRunSpeed);
	}

	void GuardManager.GuardActivationListener.onEnable(int phase,bool force = true)
	{
		// Example: with m_ActivationPhase 2, phase 1 does nothing. At phase 2 a forced call resets
		// even an active guard, while a call that isn't forced resets only an inactive one.
		if (phase >= m_ActivationPhase)
		{
			if (force)
				reset();
			else if(!gameObject.activeSelf)
				reset();
		}
	}
	
	void GuardManager.GuardActivationListener.onDisable(int phase)
	{
		if (phase >= m_ActivationPhase)
		{
			gameObject.SetActive(false);
		}
	}
	
	bool GuardManager.GuardActivationListener.isFallowing()
	{
		// Every state except patrol and plain wait counts as following, including the soft pause
		// STATE_WAIT_HUM.
		return (mCurrentState != STATE_PATROL && mCurrentState != STATE_WAIT);
	}

    GuardManager.detectionState GuardManager.GuardActivationListener.getDetectState()
	{
		if (mCurrentState == STATE_PATROL || mCurrentState == STATE_WAIT)
            return GuardManager.detectionState.DETECT_NONE;
		if (mCurrentState == STATE_TARGET_PLAYER)
			return GuardManager.detectionState.HARD_DETECT;
		
		// Returned for STATE_TARGET_HUM and STATE_WAIT_HUM.
		return GuardManager.detectionState.SOFT_DETECT;
	}
	
	#endregion


	#region BASIC_MONO_BEHAVIOUR
	void Awake()
	{
		// Registration happens in Awake so the guard is already in the list when
		// GuardManager.Start disables all guards for objects loaded with the scene.
		RegisterToGuardManager();
		
		mObjecTransform = GetComponent<Transform>();

		if (m_TPToPoint && mWaipointGroup != null)
		{
			mObjecTransform.position = mWaipointGroup.mWaypoints[0].position;
		}

		m_NavMesh = GetComponent<NavMeshAgent>();
		
		// capteur 
		if (m_PlayerDetector != null)
			m_PlayerDetector.setCallback(this);
        
		if (m_PLayerSoftDetector != null)
			m_PLayerSoftDetector.setCallback(this);


		// Recorded after the optional snap to the first waypoint, so reset sends the guard back
		// there.
		m_startPoint = mObjecTransform.position;
		m_startDir = mObjecTransform.forward;

		m_wasInit = true;
	}
	
	
	void Start () 
	{        
		if (mObjecTransform == null)
		{
			// we got a problem
			this.enabled = false;
		}
		
		Register();
		
		mCurrentState = STATE_PATROL;
		mCurrentDest = transform.position;
		
		if (mWaipointGroup != null && mWaipointGroup.mWaypoints.Length > 0)
		{
			// An index outside the array falls back to 0, e.g. 5 with three waypoints.
			if (mCurrentWaipoint < 0 || mCurrentWaipoint > mWaipointGroup.mWaypoints.Length  -1)
            {
                mCurrentWaipoint = 0;
            }
			
			setDestination(mWaipointGroup.mWaypoints[mCurrentWaipoint].position, m_walkSpeed);
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (mCurrentState == STATE_PATROL)
		{
			// target reached so loop/change/paly anim
			updatePatrol();
		}
		else if (mCurrentState == STATE_WAIT || mCurrentState == STATE_WAIT_HUM)
		{
			updateWait();
		}
		// going get player
		else if (mCurrentState == STATE_TARGET_PLAYER)
		{
			updateTargetPlayer();
		}
		else if (mCurrentState == STATE_TARGET_HUM)
		{
			updateTargetHum();
		}
	}

	void OnDestroy()
	{
		UnregisterToGuardManager();
	}
	
	#endregion
	
	#region WAIT_FUNCTIONS
	/// <summary>
	/// <para> put waiting state</para>
	/// </summary>
	/// <param name="waitDuration"></param>
	/// <param name="state"></param>
	public void wait(float waitDuration = WAIT_DURATION, int state = STATE_WAIT)
	{
		// The wait is timed against level time, and the state passed in decides what afterWait
		// does.
		mPreviousState = mCurrentState;
		mCurrentState = state;
		mWaitDuration = waitDuration;
		mWaitStart = Time.timeSinceLevelLoad;
	}
	
	private void updateWait()
	{
		if (mWaitStart + mWaitDuration <= Time.timeSinceLevelLoad)
		{
			// -1 only marks the wait as finished. The next call to wait overwrites it.
			mWaitStart = -1.0f;
			afterWait();
		}
		// otherwise the wait is not done yet...
	}
	#endregion

	#region PATROL_FUNCTIONS
	private bool targetReached()
	{
		Vector2 curPos = new Vector2(mObjecTransform.position.x, mObjecTransform.position.z);
		Vector2 pointPos = new Vector2(mCurrentDest.x, mCurrentDest.z);
		pointPos -= curPos;
		// Compares the squared XZ distance with mMinWaypointDist, so the default 0.25 means within
		// 0.5 units. Height is ignored.
		if (pointPos.sqrMagnitude < mMinWaypointDist)
		{
			return true;
		}
		return false;
	}
	
	private void updatePatrol()
	{
		// check pos
		// check state
		
		if (mWaipointGroup == null || mWaipointGroup.mWaypoints.Length == 0)
			return;
		
		if (targetReached())
		{
			goToNext();
		}
	}
	
	private void goToNext()
	{
	    if(!mReversePatrol)
		{
			mCurrentWaipoint++;
			// Without mLoop the route goes back and forth. Past the last index the direction flips
			// and the recursive call steps back, so three waypoints give 0,1,2,2,1,0,0,1. The
			// repeated endpoint is already reached and is passed on the next check.
			if (mCurrentWaipoint >= mWaipointGroup.mWaypoints.Length)
			{
				if (mLoop)
					mCurrentWaipoint = 0;
				else
				{
					mReversePatrol = !mReversePatrol;
					goToNext();
                    return;
				}
			}
		}
		else
		{
			mCurrentWaipoint--;
			if (mCurrentWaipoint < 0)
			{
				if (mLoop)
					mCurrentWaipoint = mWaipointGroup.mWaypoints.Length - 1;
				else
				{
					mReversePatrol = !mReversePatrol;
					goToNext();
                    return;
				}
			}
		}
		
		setDestination(mWaipointGroup.mWaypoints[mCurrentWaipoint].position, m_walkSpeed);
	}

	private void updateTargetPlayer()
	{
		if (targetReached())
		{
			// Reaching a hard-detected point starts the longer wait, which ends in patrol.
			wait(WAIT_DURATION_DETECTED, STATE_WAIT);
        }
	}

	private void updateTargetHum()
	{
		if (targetReached())
		{
			wait(WAIT_DURATION, STATE_WAIT);
		}
	}
    #endregion

	private void afterWait()
	{
		if (mCurrentState == STATE_WAIT_HUM)
		{
			// After the soft pause the guard walks to the last stored sighting to search there.
			mCurrentState = STATE_TARGET_HUM;
			setDestination(mCurrentDest, m_walkSpeed);
		}
		else
		{
			mCurrentState = STATE_PATROL;

			// Resumes the leg that detection interrupted if one was saved, otherwise heads for the
			// current waypoint. The flag is cleared so the next detection saves a target again.
			if (mLastDestSet)
			{
				setDestination(mLastDestination, m_walkSpeed);
				
			}
			else if (mWaipointGroup != null && mWaipointGroup.mWaypoints.Length > 0)
				setDestination(mWaipointGroup.mWaypoints[mCurrentWaipoint].position, m_walkSpeed);

			mLastDestSet = false;
		}
    }

    #region GETTERS_SETTERS

    private void setDestination(Vector3 dest, float speed)
    {
        // mCurrentDest is set even without an agent, because targetReached measures against it.
        mCurrentDest = dest;
        if (m_NavMesh != null)
        {
            m_NavMesh.SetDestination(dest);
            m_NavMesh.speed = speed;
        }
    }

    private bool canReachPosition(Vector3 position)
    {
        Vector3 direction = position - transform.position;
        RaycastHit hit;
        Physics.Raycast(transform.position, direction, out hit, m_raycastLenght, m_raycastLayerMask);

        // A default RaycastHit has a null collider, so no hit within m_raycastLenght counts as
        // reachable, including when the player is farther away than that.
        if (hit.collider == null || hit.collider.gameObject.layer == ConstantValues.LAYER_PLAYER)
            return true;

        return false;
    }


    #endregion



    public override void onNightToDay () 
	{
		mCurrentState = STATE_PATROL;
		// Turned off at daybreak. A night enable from GuardManager calls reset to bring it back.
		gameObject.SetActive(false);
	}
	
	private void reset()
	{
		gameObject.SetActive(true);
		if (m_wasInit)
		{
			transform.forward = m_startDir;
			transform.position = m_startPoint;
		}
		mCurrentState = STATE_PATROL;
		mCurrentDest = transform.position;
		// The destination is the current position, so the next updatePatrol finds it reached and
		// goToNext picks the next waypoint.
		setDestination(mCurrentDest, 0);
	}
	
	protected void UnregisterToGuardManager()
	{
		GuardManager.removeGuard(this);
	}
	
	protected void RegisterToGuardManager()
	{
		GuardManager.addGuard(this);
	}
}
