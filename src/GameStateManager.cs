/*
 * Holds the current and previous gameState and tells each IGameStateListener about every
 * changeGameState call. The static instance is set in Awake, and Start forces the current state to
 * STATE_RUN.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameStateManager : MonoBehaviour
{
    public enum gameState
    {
        STATE_RUN,
        STATE_PLAYER_PAUSE,
        STATE_GAME_PAUSE,
        STATE_GAME_OVER
    }

    public interface IGameStateListener
    {
        void onGameStateChange(gameState currentState, gameState previousState);
    }

    [SerializeField]
    private gameState m_CurrentState;
    [SerializeField]
    private gameState m_PreviousState;

    private List<IGameStateListener> mStateListeners;
    private static GameStateManager sInstance;


    // Use this for initialization
    void Awake()
    {
        // Registrations made before Awake find a null list, and register and unregister drop them.
        mStateListeners = new List<IGameStateListener>();
        sInstance = this;
    }

    void Start()
    {
        // Replaces any state set in the Inspector or by an earlier changeGameState, without
        // notifying listeners.
        m_CurrentState = gameState.STATE_RUN;
    }

    // Update is called once per frame
    void Update()
    {
    }

    public static GameStateManager getInstance()
    {
        return sInstance;
    }

    public void changeGameState(gameState state)
    {
        // There is no same-state check. Changing RUN to RUN still notifies listeners and leaves
        // previous as RUN.
        m_PreviousState = m_CurrentState;
        m_CurrentState = state;

        foreach (IGameStateListener aListener in mStateListeners)
        {
            if (aListener != null)
            {
                aListener.onGameStateChange(m_CurrentState, m_PreviousState);
            }
        }
    }

    public void register(IGameStateListener listener)
    {
        if (mStateListeners != null)
        {
            mStateListeners.Add(listener);
        }
    }

    public void unregister(IGameStateListener listener)
    {
        if (mStateListeners != null)
        {
            mStateListeners.Remove(listener);
        }
    }

    public gameState getCurrentState()
    {
        return m_CurrentState;
    }

    public gameState getPreviousState()
    {
        return m_PreviousState;
    }

}
