/*
 * Base behaviour for objects that receive EventManager game events: subclasses implement onEvent,
 * and Register and Unregister do nothing when no EventManager instance exists.
 */
using UnityEngine;

public  abstract class  AbstractEvent : MonoBehaviour , EventManager.IEventListener{

	public		EventManager.GameEvent	m_EventsToListen;

	public abstract void onEvent(EventManager.GameEvent anEvent) ;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	 void Update () {
	
	}

	void OnDestroy () {
		Unregister ();
	}

	/// <summary>
	/// Nothing in this class calls it, so a subclass must register itself to receive events;
	/// OnDestroy always unregisters.
	/// </summary>
	protected void	Register()
	{
		if (EventManager.getInstance() != null)
		{
			EventManager.getInstance ().register (this);
		}
	}

	protected void	Unregister()
	{
		if (EventManager.getInstance() != null)
		{
			EventManager.getInstance ().unregister (this);
		}
	}
}
