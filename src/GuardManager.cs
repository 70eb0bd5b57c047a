/*
 * Coordinates every guard across day, night and activation phases, keeping them in a static list.
 * At start all guards are disabled, and they are enabled again when night falls or is reset.
 * upgradePhase raises the phase and wakes guards that have just become eligible. When night turns
 * to day it stores the strongest detection left by the guards, which endNightWithHardDetect and
 * endNightWithSoftDetect report.
 */
using UnityEngine;
using System.Collections.Generic;

public class GuardManager : SriptedGameObject {

    public enum detectionState {
		DETECT_NONE,
        SOFT_DETECT,
        HARD_DETECT
	};

    [SerializeField]
	private detectionState m_RegisteredDetection = detectionState.DETECT_NONE;

	public interface GuardActivationListener
	{
		void onEnable(int phase,bool force = true);
		void onDisable(int phase);
		bool isFallowing();
		detectionState getDetectState();
	}

	public static GuardManager sInstance;
	
	[SerializeField]
	private int mCurrentPhase = 0;

	/// <summary>
	/// Static, so guards can add themselves from their own Awake, whether or not this manager has
	/// its instance yet.
	/// </summary>
	private static List<GuardActivationListener> mGuards = new List<GuardActivationListener>();
	
	void Awake()
	{
		sInstance = this;
	}
	
	void Start () 
	{
		// Disabling first means the night branch below is the only thing that brings guards back,
		// and only when the scene starts at night.
		disableAllGuard();

		if (!DayNightController.sInstance.isDay())
		{
			onDayToNight();
		}

		Register();
	}
	
	void Update () 
	{
	
	}
	
	public static GuardManager getInstance()
	{
		return sInstance;
	}
	
	public void upgradePhase()
	{
		// Not forced: a guard resets only if the new phase reaches its activation phase and it is
		// inactive, so active guards keep what they are doing. Example: going from phase 1 to 2
		// wakes inactive guards whose activation phase is 2.
		mCurrentPhase +=1;
		foreach (GuardActivationListener aListener in mGuards)
		{
			aListener.onEnable(mCurrentPhase,false);
		}
	}
	
	public void disableAllGuard()
	{
		foreach (GuardActivationListener aListener in mGuards)
		{
			// Passing phase 1000 to onDisable deactivates every guard whose activation phase is
			// 1000 or lower.
			aListener.onDisable(1000);
		}
	}
	
	public override void onDayToNight()
	{
		foreach (GuardActivationListener aListener in mGuards)
		{
			// Forced enable: every eligible guard is reactivated and sent back to its start pose,
			// even one that is already active.
			aListener.onEnable(mCurrentPhase);
		}
	}
	
	public override void onNightToDay()
	{
        registerGuardDetection();
	}
	
	public override void onNightReseted()
	{
		foreach (GuardActivationListener aListener in mGuards)
		{
			aListener.onEnable(mCurrentPhase);	
		}
		
	}
	
	public static void addGuard(GuardActivationListener listener)
	{
		mGuards.Add(listener);	
	}
	
	public static void removeGuard(GuardActivationListener listener)
	{
		mGuards.Remove(listener);	
	}

    public int getFallowingGuardCount()
    {
        int result = 0;

        foreach (GuardActivationListener aListener in mGuards)
        {
            if (aListener.isFallowing())
                result++;
        }

        return result;
    }

    private void registerGuardDetection()
    {
        m_RegisteredDetection = detectionState.DETECT_NONE;

        detectionState guardDetect = m_RegisteredDetection;
        // Keeps the last state that isn't DETECT_NONE and stops at the first HARD_DETECT. SOFT,
        // NONE, HARD gives HARD, and NONE, SOFT gives SOFT.
        foreach (GuardActivationListener aListener in mGuards)
        {
            guardDetect = aListener.getDetectState();
            if (guardDetect != detectionState.DETECT_NONE)
            {
                m_RegisteredDetection = guardDetect;
                if (m_RegisteredDetection == detectionState.HARD_DETECT)
                    break;
            }
        }
    }

    public bool endNightWithHardDetect()
    {
        return (m_RegisteredDetection == detectionState.HARD_DETECT);
    }
    public bool endNightWithSoftDetect()
    {
        return (m_RegisteredDetection == detectionState.SOFT_DETECT);
    }
}
