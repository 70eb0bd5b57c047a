/*
 * Door trigger that shows a prompt while the player stands inside it and, on Fire1, moves the
 * player to the linked door through Player.TryTeleport. Ordinary doors can lock by day or by
 * night, and a door with m_NeedKey opens if the inventory holds the named key. The player-house
 * door ends the night, and the bed door starts it after storing where the night begins. Teleport
 * puts an object at this door's exit point and points the camera at m_CamTarget.
 */
using UnityEngine;

public class Door : MonoBehaviour {
	[SerializeField]
	private Transform m_TpPos;
	[SerializeField]
	private Transform m_SecondaryPos;
	[SerializeField]
	private Door m_DoorLinked;
	public Directions m_ExitDir;
	public Transform m_CamTarget;
    
	[SerializeField]
	private GameObject m_PlayerProxDisplay;
	
	public bool m_Locked = false;
	private bool m_PlayerProximity = false;
	private bool m_PreviouslyChasedWhenActivated = false;

	public bool m_IsPlayerHouse = false;
	public bool m_IsPlayerBed = false;

	public bool m_LockOnNight = false;
	public bool m_LockOnDay = false;

	public bool m_NeedKey = false;
	public string m_KeyName;

	public bool m_InstantCamTP = true;
	
	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.layer == ConstantValues.LAYER_PLAYER)
		{
			m_PlayerProximity = true;
			// Records whether a chase was on when the player entered. If so the prompt stays
			// hidden until Update sees the chase end while the player is still inside.
			m_PreviouslyChasedWhenActivated = GameData.INSTANCE.m_PlayerChased;
			if(!m_PreviouslyChasedWhenActivated)
				m_PlayerProxDisplay.SetActive(true);
		}
	}
	
	
	void OnTriggerExit(Collider other)
	{
		if (other.gameObject.layer == ConstantValues.LAYER_PLAYER)
		{
			m_PlayerProxDisplay.SetActive(false);
			m_PlayerProximity = false;
		}
	}

	void Start()
	{
		m_PlayerProxDisplay.SetActive(false);
	}
	
	
	void Update () 
	{
		// m_Locked blocks every kind of door outright and shows no message. The day and night
		// locks below apply only to ordinary doors.
		if (m_PlayerProximity && !m_Locked && !GameData.INSTANCE.m_PlayerChased)
		{
			if (m_PreviouslyChasedWhenActivated)
			{
				m_PreviouslyChasedWhenActivated = false;
				m_PlayerProxDisplay.SetActive(true);
			}
		
			if (Input.GetButtonDown("Fire1") )
			{
				if (!m_IsPlayerHouse && !m_IsPlayerBed) {
					// Example: with m_LockOnNight set, at night a door with m_NeedKey opens only
					// if the inventory has m_KeyName. Without m_NeedKey it never opens during that
					// phase.
					if ( (m_LockOnNight && !DayNightController.sInstance.isDay()) || (m_LockOnDay && DayNightController.sInstance.isDay()))
					{
						if (!m_NeedKey)
						{
							HUD.INSTANCE.SetItemFoundText("The door is locked");
							return;
                        }
						else if (!Player.INSTANCE.Inventory.has(m_KeyName))
						{
							HUD.INSTANCE.SetItemFoundText("The door is locked, I need the " + m_KeyName);
							return;
						}
					}

					if (Player.INSTANCE.TryTeleport(m_DoorLinked))
					{
						m_PlayerProxDisplay.SetActive(false);
						m_PlayerProximity = false;
					}

				} else if (m_IsPlayerHouse)
				{
					// At night the house door first tries the secondary position and, if that
					// works, switches to day. By day, or if that attempt fails, a plain teleport
					// is tried.
					if (!DayNightController.sInstance.isDay() && Player.INSTANCE.TryTeleport(m_DoorLinked, true))
					{
						DayNightController.sInstance.switchToDay();
					}
                    else
						Player.INSTANCE.TryTeleport(m_DoorLinked);
				} else if (m_IsPlayerBed && DayNightController.sInstance.isDay())
				{

					// The bed only responds by day. The linked door's own exit point is stored as
					// the night start position before the player moves and night begins.
					Player.INSTANCE.SetNightStartPos(m_DoorLinked.m_TpPos);

					Player.INSTANCE.TryTeleport(m_DoorLinked);
					DayNightController.sInstance.switchToNight();

					
				}
			}
		}
	}

    public void Teleport(GameObject ItemToTp, bool SecondaryPos = false)
    {
		ItemToTp.transform.position = m_TpPos.transform.position;
		// When asked, the secondary position replaces the main one just set.
		if (SecondaryPos)
			ItemToTp.transform.position = m_SecondaryPos.transform.position;

	
		Player aPlayerToTP = ItemToTp.GetComponent<Player>();
		if(aPlayerToTP != null)
			aPlayerToTP.Motion.SetDir(m_ExitDir);
		
		if (m_InstantCamTP)
			Camera.main.transform.position = m_CamTarget.transform.position;	
		// The follow target is always set. m_InstantCamTP only decides whether the camera also
		// jumps there this frame.
		Camera.main.GetComponent<CamFollowPlayer>().m_Target = m_CamTarget;
	}


}
