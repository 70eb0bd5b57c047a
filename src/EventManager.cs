/*
 * Singleton dispatcher that passes each GameEvent to its registered IEventListener objects in
 * registration order, skipping null entries.
 */
using UnityEngine;
using System.Collections.Generic;

public class EventManager : MonoBehaviour {

    public interface IEventListener
    {
        void onEvent(GameEvent anEvent);
    };

    public enum GameEvent
    {
        NO_EVENT,
        CLODO_NEED_WINE,
        CLODO_HAS_WINE,
        FIRST_DEATH,
        PLAYER_GOT_DOLL,
        NEED_FLOWER
    };

    private static EventManager sInstance;
    private List<IEventListener> mEventListeners;

    // Use this for initialization
    void Awake()
    {
        // The list exists only after Awake. Calls to register or unregister made before then are
        // ignored because of their null checks.
        mEventListeners = new List<IEventListener>();
        sInstance = this;
    }

    public static EventManager getInstance()
    {
        return sInstance;
    }

    void lunchEvent(GameEvent anEvent)
    {
        foreach (IEventListener aListener in mEventListeners)
        {
            if (aListener != null)
            {
                aListener.onEvent(anEvent);
            }
        }
    }

 
    /// <summary>
    /// Dispatch goes through the static instance, so the EventManager that woke last delivers the
    /// event. Before any Awake, nothing is sent.
    /// </summary>
    public void lunch(GameEvent anEvent)
    {
        if (sInstance != null)
        {
            sInstance.lunchEvent(anEvent);
        }
    }

    public void register(EventManager.IEventListener listener)
    {
        if (mEventListeners != null)
        {
            mEventListeners.Add(listener);
        }
    }

    public void unregister(EventManager.IEventListener listener)
    {
        if (mEventListeners != null)
        {
            mEventListeners.Remove(listener);
        }
    }
}
