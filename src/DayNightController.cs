/*
 * Tracks whether it is day or night, tells every registered IDayNight listener about each switch,
 * then swaps the day and night HUD objects. Other scripts reach it through the static sInstance
 * set in Awake. They change phase with switchToDay and switchToNight, and restart a night with
 * resetNight. The first night also opens a tutorial panel and turns off player interaction.
 */
using UnityEngine;
using System.Collections.Generic;

public interface IDayNight
{
	void onDayToNight();
	void onNightToDay();
	void onNightReseted();
}

public class DayNightController : MonoBehaviour {

	public static DayNightController sInstance;
	
	[SerializeField]
	private bool m_IsDay = true;
	[SerializeField]
	private float m_NightTime = 30.0f;
	private float m_CurNightTime = 30.0f;
	private bool m_NightTimerOn = false;
	[SerializeField]
	private int m_NightCount;

	/// <summary>
	/// Listeners are called in the order they were added. Add accepts duplicates, so a listener
	/// added twice is called twice, and Remove drops only the first match. A listener must not add
	/// or remove listeners inside a callback, because changing a List&lt;T&gt; during foreach
	/// throws InvalidOperationException.
	/// </summary>
	private List<IDayNight> mDayNightLIsteners = new List<IDayNight>();

	[SerializeField]
	private GameObject m_PannelNightTuto;
	private bool m_NextTimeNightActivateTuto = true;

	[SerializeField]
	private GameObject m_NightHUD;
	[SerializeField]
	private GameObject m_DayHUD;
		
	
	// Use this for initialization
	void Awake () 
	{
		sInstance = this;
	}
	
	void Start ()
	{

	}
	// Update is called once per frame
	void Update () 
	{

	}

	public static DayNightController getInstance()
	{
		return sInstance;
	}

	#region DAY_NIGHT_LISTENER_CALL 
	public void switchToDay()
	{
		if (m_IsDay)
			return;

		// Listeners are called before m_IsDay changes, so isDay() still returns false while
		// onNightToDay runs.
		foreach (IDayNight aListener in mDayNightLIsteners)
		{
			if (aListener != null)
			{
                aListener.onNightToDay();
			}
		}
		m_IsDay = true;
		if(m_NightHUD != null)
		m_NightHUD.SetActive(false);
		if (m_DayHUD != null)
			m_DayHUD.SetActive(true);
	}

	public void switchToNight()
	{
		if (!m_IsDay)
			return;

		foreach (IDayNight aListener in mDayNightLIsteners)
		{
			if (aListener != null)
			{
				aListener.onDayToNight();
			}
		}

		m_IsDay = false;
		// The count goes up on each day-to-night switch, so it reads 1 during the first night.
		m_NightCount++;
		if(m_DayHUD != null)
		m_DayHUD.SetActive(false);
		if (m_NightHUD != null)
			m_NightHUD.SetActive(true);

		// Only the first night opens the tutorial and leaves interaction turned off. Every later
		// night turns interaction back on here.
		if (m_NextTimeNightActivateTuto)
		{
			Player.INSTANCE.SetCanInterract(false);
			m_PannelNightTuto.SetActive(true);
			m_NextTimeNightActivateTuto = false;
		}
		else
			Player.INSTANCE.SetCanInterract(true);

	}

	public void resetNight()
	{
		if (m_IsDay)
			return;

		// By day resetNight does nothing. At night it refills the timer before any listener is
		// told.
		m_CurNightTime = m_NightTime;

		foreach (IDayNight aListener in mDayNightLIsteners)
		{
			if (aListener != null)
			{
				aListener.onNightReseted();
			}
		}
	}
	#endregion

	#region GETTERS
	public void StartNightTimer()
	{
		m_NightTimerOn = true;
		m_CurNightTime = m_NightTime;
	}

	public float GetNightTimePercent()
	{
		// Remaining night time as a fraction of the full length, e.g. 15 of 30 gives 0.5.
		return m_CurNightTime / m_NightTime;
	}
	public int getNightCount()
	{
		return m_NightCount;
	}

	public bool isDay()
	{
		return m_IsDay;
	}
	#endregion

	public void addDayNightListener(IDayNight listener)
	{
		mDayNightLIsteners.Add(listener);
	}

	public void removeDayNightListener(IDayNight listener)
	{
		mDayNightLIsteners.Remove(listener);
	}
}
