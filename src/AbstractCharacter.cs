/*
 * Runs the shared behaviour of non-player characters that belong either to the day or to the
 * night. init registers the character and hides it when it is unavailable or belongs to the other
 * phase. The day/night callbacks reset the eat and talk prompts and show or hide the character
 * again. Trigger entry and exit set the m_ReadyToEat and m_ReadyToTalk flags, which updatePnj
 * reads each frame. At night, Fire1 asks the Player to eat the character; by day, Fire1 opens or
 * advances a dialog group and calls OnDialogEnds when the group has no next step.
 */
using UnityEngine;

public abstract class AbstractCharacter : SriptedGameObject{
	public enum PnjState{
		AVAILABLE,
		UNAVAILABLE
	}

	public bool isDayPnj = true;
	public bool gotEaten;

	[SerializeField]
	private PnjState m_CurrentState;
	public DialogGroup[] m_DayDialogs;
	/// <summary>
	/// Index into m_DayDialogs; init resets it to 0 when it is out of range, and goToNextDialog
	/// never lets it pass the last entry.
	/// </summary>
	public int m_CurrentActiveDialog; 
	/// <summary>
	/// When non-null, this group is used instead of the day dialogs by updatePnj and is hidden on
	/// exit; only subclasses assign it.
	/// </summary>
	protected DialogGroup m_SpecialDialog;
	[SerializeField]
	private bool m_TryToEscape;
	[SerializeField]
	private GameObject m_EatIcon;
	[SerializeField]
	private GameObject m_TalkIcon;

	protected bool m_ReadyToEat;
	protected bool m_ReadyToTalk;

	/// <summary>
	/// Eating this character also makes this linked character unavailable, so its counterpart in
	/// the other phase stops appearing.
	/// </summary>
	[SerializeField]
	private AbstractCharacter m_LinkedDayPnj;

	// Use this for initialization
	private void Start () {
		
	}
	
	// Update is called once per frame
	private void Update () {
		
	}

	private void OnDestroy() {
		Unregister ();
	}

	public bool isAvailable(){
		return m_CurrentState == PnjState.AVAILABLE;
	}

	public void setAvailable(){
		m_CurrentState = PnjState.AVAILABLE;
	}

	/// <summary>
	/// Deactivating here matters because the phase callbacks only reactivate available characters,
	/// so an unavailable one stays hidden from then on.
	/// </summary>
	public void setUnavailable(){
		gameObject.SetActive (false);
		m_CurrentState = PnjState.UNAVAILABLE;
	}

	public void init(){
		Register ();
		// Both checks below can deactivate the object, so a character that is available and
		// belongs to the current phase is the only one left active.
		if (m_CurrentState == PnjState.UNAVAILABLE) {
			gameObject.SetActive (false);
		}

		if (DayNightController.getInstance () != null) {
			if (DayNightController.getInstance().isDay() && !isDayPnj) {
				gameObject.SetActive (false);
			} else if (!DayNightController.getInstance ().isDay () && isDayPnj) {
				gameObject.SetActive (false);
			}
		}

		if (m_DayDialogs != null) {
			// Example: with 3 dialogs, an index of 5 or -1 becomes 0, which keeps the unchecked
			// indexing in onDayToNight, OnPlayerExit and updatePnj within range.
			if (m_CurrentActiveDialog >= m_DayDialogs.Length || m_CurrentActiveDialog < 0) {
				m_CurrentActiveDialog = 0;
			}
		}
	}

	public override void onNightToDay(){
		m_ReadyToEat = false;
		if (m_EatIcon != null) {
			m_EatIcon.SetActive (false);
		}

		if (isAvailable ()) {
			if (isDayPnj) {
				gameObject.SetActive (true);
			} else {
				gameObject.SetActive (false);
			}
		}
	}

	public override void onDayToNight(){
		if (m_DayDialogs != null && m_DayDialogs.Length > 0) {
			m_DayDialogs [m_CurrentActiveDialog].gameObject.SetActive (false);
		}

		m_ReadyToTalk = false;
		if (m_TalkIcon != null) {
			m_TalkIcon.SetActive (false);
		}

		if (isAvailable ()) {
			if (!isDayPnj) {
				gameObject.SetActive (true);
			} else {
				gameObject.SetActive (false);
			}
		}
	}

	public void OnPlayerEnter(Collider other) {
		if (!isDayPnj) {
			m_ReadyToEat = true;

			if (m_EatIcon != null) {
				m_EatIcon.SetActive (true);
			}

			m_ReadyToTalk = false;
		} else if (isDayPnj) {
			m_ReadyToEat = false;

			if (m_TalkIcon != null) {
				m_TalkIcon.SetActive (true);
			}

			m_ReadyToTalk = true;
		}
	}

	public void OnPlayerExit(Collider other) {
		m_ReadyToEat = false;
		m_ReadyToTalk = false;

		if (!isDayPnj) {

			if (m_EatIcon != null) {
				m_EatIcon.SetActive (false);
			}

		}else if (isDayPnj) {

			if (m_TalkIcon != null) {
				m_TalkIcon.SetActive (false);
			}

			if (m_DayDialogs != null && m_DayDialogs.Length > 0) {
				m_DayDialogs [m_CurrentActiveDialog].gameObject.SetActive (false);
			}

			if (m_SpecialDialog != null) {
				m_SpecialDialog.gameObject.SetActive (false);
			}

			// Leaving a day character while the player holds a target ends the day at once.
			if (Player.INSTANCE.m_HasTarget) {
				DayNightController.getInstance ().switchToNight ();
			}
		}
	}

	public void updatePnj(){
		if (m_ReadyToEat) {
			if (Input.GetButtonDown ("Fire1")) {
				// TryEatPnj returns false while the player is chased, so nothing below happens and
				// the character stays.
				if (Player.INSTANCE.TryEatPnj (this)) {
					if (m_LinkedDayPnj != null) {
						m_LinkedDayPnj.setUnavailable ();
					}

					gotEaten = true;
					// Marking the character unavailable comes before OnEaten, so subclass
					// reactions see it already removed.
					setUnavailable ();
					OnEaten ();
					GameData.INSTANCE.incrementDeadCount ();
				}
			}
		} else if (m_ReadyToTalk) {
			if (m_DayDialogs != null && m_DayDialogs.Length > 0) {
				if (Input.GetButtonDown ("Fire1")) {
					if (m_SpecialDialog == null) {
						// The first Fire1 only shows the dialog; each later press advances it, and
						// OnDialogEnds runs once GoToNext reports no next step.
						if (m_DayDialogs [m_CurrentActiveDialog].gameObject.activeSelf) {
							if (!m_DayDialogs [m_CurrentActiveDialog].GoToNext ()) {
								OnDialogEnds ();
							}
						} else {
							m_DayDialogs [m_CurrentActiveDialog].gameObject.SetActive (true);
						}
					} else {
						if (m_SpecialDialog.gameObject.activeSelf) {
							if (!m_SpecialDialog.GoToNext ()) {
								Debug.Log ("dialog ends");
								OnDialogEnds ();
							}
						} else {
							m_SpecialDialog.gameObject.SetActive (true);
						}
					}

				}
			}
		}
	}

	public abstract void OnDialogEnds ();

	public virtual void OnEaten(){}

	/// <summary>
	/// Example: with 3 dialogs and index 2, the increment gives 3, which is capped back to 2, so
	/// the last dialog repeats.
	/// </summary>
	public void goToNextDialog(){
		++m_CurrentActiveDialog;
		if (m_CurrentActiveDialog >= m_DayDialogs.Length) {
			m_CurrentActiveDialog = m_DayDialogs.Length - 1;
		}
	}
}
