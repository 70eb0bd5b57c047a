using UnityEngine;

/// <summary>
/// Base for scripts that follow the day/night cycle and the game state. Register adds it to the
/// managers that exist; subclasses override the callbacks they need.
/// </summary>
public class SriptedGameObject : MonoBehaviour, IDayNight, GameStateManager.IGameStateListener {

	protected void Start () {
	
	}

	protected void	Register()
	{
		if (DayNightController.getInstance() != null)
		{
			DayNightController.getInstance ().addDayNightListener (this);
		}
		if (GameStateManager.getInstance() != null)
		{
			GameStateManager.getInstance ().register (this);
		}
	}

	protected void	Unregister()
	{
		if (DayNightController.getInstance() != null)
		{
			DayNightController.getInstance ().removeDayNightListener (this);
		}
		if (GameStateManager.getInstance() != null)
		{
			GameStateManager.getInstance ().unregister (this);
		}
	}

	public virtual void onDayToNight(){}

	public virtual void onNightToDay(){}

	public virtual void onNightReseted(){}

	public virtual void onGameStateChange(GameStateManager.gameState currentState, GameStateManager.gameState previousState){}
}
