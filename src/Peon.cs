/*
 * NPC the player can eat at night or talk to by day. Entering its trigger arms one of the two
 * actions from DayNightController.isDay and shows the matching icon. Fire1 then either asks Player
 * to eat it or steps through its DialogGroup. Leaving the trigger or a day/night change hides the
 * icons and dialog. Start calls the inherited Register and OnDestroy calls Unregister.
 */
using UnityEngine;

public class Peon : SriptedGameObject {

	[SerializeField]
	bool		m_TryToEscape;
	[SerializeField]
	GameObject	m_EatIcon;
	[SerializeField]
	GameObject	m_TalkIcon;

	public	DialogGroup	m_DayDialog;

	bool		m_ReadyToEat;
	bool		m_ReadyToTalk;


	void OnTriggerEnter(Collider other) {
		if (other.gameObject.layer == ConstantValues.LAYER_PLAYER)
		{
			// The phase is read once, on entry, so the armed action stays as set until the player
			// leaves and enters again.
			if (DayNightController.sInstance.isDay() == false)
			{
				m_ReadyToEat = true;
				if (m_EatIcon != null)
					m_EatIcon.SetActive(true);
				m_ReadyToTalk = false;
			}
			if (DayNightController.sInstance.isDay() == true)
			{
				m_ReadyToEat = false;
				if (m_TalkIcon != null)
					m_TalkIcon.SetActive(true);
				m_ReadyToTalk = true;
			}
		}
	}

	void OnTriggerExit(Collider other) {
		if (other.gameObject.layer == ConstantValues.LAYER_PLAYER)
		{
			m_ReadyToEat = false;
			m_ReadyToTalk = false;

			// Only the icon for the current phase is hidden; by day the open dialog is closed as
			// well.
			if (DayNightController.sInstance.isDay() == false)
			{
				if (m_EatIcon != null)
					m_EatIcon.SetActive(false);
			}
			if (DayNightController.sInstance.isDay() == true)
			{
				if (m_TalkIcon != null)
					m_TalkIcon.SetActive(false);
				if (m_DayDialog != null)
					m_DayDialog.gameObject.SetActive(false);
			}
		}
	}

	public override void	onNightToDay(){
		if (m_EatIcon != null)
			m_EatIcon.SetActive(false);
	}

	public override void	onDayToNight(){
		if (m_DayDialog != null)
			m_DayDialog.gameObject.SetActive(false);
		if (m_TalkIcon != null)
			m_TalkIcon.SetActive(false);
	}

	// Use this for initialization
	new void Start () {
		Register ();
	}

	void OnDestroy () {
		Unregister ();
	}

	// Update is called once per frame
	void Update () {
		if (m_ReadyToEat)
		{
			if (Input.GetButtonDown("Fire1"))
			{
				Player.INSTANCE.TryEatPeon(this);
			}
		}
		else if (m_ReadyToTalk && m_DayDialog != null)
		{
			if (Input.GetButtonDown("Fire1"))
			{
					// The first press opens the dialog group, and later presses advance it; the
					// last dialog stays until the player leaves or night falls.
					if (m_DayDialog.gameObject.activeSelf)
					{
						m_DayDialog.GoToNext();
					}
					else
					{
						m_DayDialog.gameObject.SetActive(true);
					}

			}
		}
	}
}
