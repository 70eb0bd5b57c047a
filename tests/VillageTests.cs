/*
 * Every test loads the Village scene with Game.Load and a semicolon-separated script of axis,
 * frames, press and click commands. It then steps further with Game.Run and checks positions,
 * component flags, shown texts and the shared GameData and GameStateManager singletons.
 * Game.NightStarts and Game.NightFalls are script prefixes, extended by string concatenation, that
 * reach the night before a test's own steps. Game.Place followed by a couple of frames and a Fire1
 * press is how a test reaches an interactable without walking to it.
 */
using UnityEngine;
using Xunit;

/// <summary>One test per Village feature, through the example's scene and the host's commands.</summary>
public class VillageTests
{
	[Fact]
	public void WalkMovesTheBodyTurnsTheSpritesAndTheCameraFollows()
	{
		// Thirty frames in all, twenty-five of them with Vertical held at 1, should leave the
		// player between 2.2 and 2.6 on z, facing up, in walkUp with its animation speed back to 0
		// once the axis is released.
		Game.Load("Village", "axis Vertical 1;frames 25;axis Vertical 0;frames 5");
		Assert.InRange(Game.Pos("Player").z, 2.2f, 2.6f);
		Assert.True(Game.Get<SpriteRenderer>("PlayerUp").enabled);
		Assert.False(Game.Get<SpriteRenderer>("PlayerRight").enabled);
		Assert.Equal("walkUp", Game.Get<Animator>("PlayerHuman").stateName);
		Assert.Equal(0f, Game.Get<Animator>("PlayerHuman").speed);
		// The camera's z is only bounded between 1 and 2.6, so it may trail the player rather than
		// match it.
		Assert.InRange(Game.Pos("MainCamera").z, 1f, 2.6f);

		// The role is written straight into the field rather than reached through play, so the
		// wolf sprite replaces the human one on the next walk.
		Game.Player.Role.m_CurrentRole = PlayerRole.Role.MONSTER;
		Game.Run("axis Horizontal 1;frames 25;axis Horizontal 0;frames 5");
		Assert.InRange(Game.Pos("Player").x, 3.2f, 3.6f);
		Assert.True(Game.Get<SpriteRenderer>("PlayerWolf").enabled);
		Assert.False(Game.Get<SpriteRenderer>("PlayerHuman").enabled);
		Assert.Equal("walkSide", Game.Get<Animator>("PlayerWolf").stateName);
		// Walking right with Horizontal at 1 is expected to flip the root's local x scale to -1
		// while PlayerRight is shown.
		Assert.Equal(-1f, Game.Find("Player").transform.localScale.x);
		Assert.True(Game.Get<SpriteRenderer>("PlayerRight").enabled);
		// A diagonal gives no direction and keeps the facing.
		Game.Run("axis Horizontal 1;axis Vertical 1;frames 10;axis Horizontal 0;axis Vertical 0");
		Assert.Equal(-1f, Game.Find("Player").transform.localScale.x);
	}

	[Fact]
	public void DashGoesTheLastWayOnceReloadedAndTheGaugeFillsBack()
	{
		Game.Load("Village", Game.NightStarts + ";frames 150");
		// A full gauge reads 1.00 in the green colour; right after the dash it drops to 0.0x, and
		// 125 frames later it is back to 0.5x and drawn in red.
		Assert.Equal("DashGauge (0.00, 0.00) gauge 1.00 RGBA(0.000, 0.750, 0.250, 1.000)", Game.Shown("DashGauge"));
		float x = Game.Pos("Player").x;
		Game.Run("press Fire1;frames 8");
		// The dash moves the player toward negative x by 1 to 1.4 units within eight frames,
		// measured as the old x minus the new one.
		Assert.InRange(x - Game.Pos("Player").x, 1f, 1.4f);
		Assert.StartsWith("DashGauge (0.00, 0.00) gauge 0.0", Game.Shown("DashGauge"));
		Game.Run("frames 125");
		Assert.StartsWith("DashGauge (0.00, 0.00) gauge 0.5", Game.Shown("DashGauge"));
		Assert.EndsWith("RGBA(0.750, 0.175, 0.175, 1.000)", Game.Shown("DashGauge"));
	}

	[Fact]
	public void FireNearADayVillagerOpensAndAdvancesItsDialog()
	{
		// Walking right for 59 frames puts the player next to the mother, whose talk icon then
		// shows.
		Game.Load("Village", "axis Horizontal 1;frames 59;axis Horizontal 0;frames 5");
		Assert.True(Game.Active("MotherTalkIcon"));
		Game.Run("press Fire1;frames 1");
		Assert.True(Game.Active("MotherDialog0Line0"));
		// The target flag only turns on once the first line is advanced to the second, not when
		// the dialog opens.
		Assert.False(Game.Player.m_HasTarget);
		Game.Run("press Fire1;frames 1");
		Assert.False(Game.Active("MotherDialog0Line0"));
		Assert.Equal("Please watch over\nhim.", Game.Text("MotherDialog0Line1"));
		Assert.True(Game.Player.m_HasTarget);

		// The flag is cleared by hand so the villager at (-6, 6) is reached in the same state as
		// before the mother's dialog.
		Game.Player.m_HasTarget = false;
		Game.Place("Player", -6, 6);
		Game.Run("frames 2;press Fire1;frames 1");
		Assert.True(Game.Active("VillagerDialog0Line0"));
		// No press follows here: the villager's dialog closes by itself within 151 frames.
		Game.Run("frames 151");
		Assert.False(Game.Active("VillagerDialog0"));
	}

	[Fact]
	public void SignsShowTheirTextAndLootableItemsGoIntoTheInventory()
	{
		// Holding both axes for 85 frames walks the player diagonally to the sign.
		Game.Load("Village", "axis Horizontal 1;axis Vertical 1;frames 85;axis Horizontal 0;axis Vertical 0;frames 5");
		Assert.False(Game.Active("SignText"));
		Game.Run("press Fire1;frames 1");
		Assert.True(Game.Active("SignText"));
		Game.Run("axis Horizontal 1;frames 59;axis Horizontal 0;frames 5");
		Assert.False(Game.Active("SignText"));
		// Moving away from the sign hides its text, and the key stays in the scene until Fire1
		// loots it.
		Assert.True(Game.Has("Key"));
		Game.Run("press Fire1;frames 1");
		Assert.False(Game.Has("Key"));
		Assert.True(Game.Player.Inventory.has("Key"));
		Assert.Equal("You have Found : \"Key\".It has been added to your inventory.", Game.Text("ItemFoundText"));
		Assert.True(Game.Active("ItemFoundText"));
		// The found-item message is gone again after 205 frames.
		Game.Run("frames 205");
		Assert.False(Game.Active("ItemFoundText"));

		Game.Place("Player", 6, -6);
		Game.Run("frames 2;press Fire1;frames 1");
		Assert.True(Game.Active("FlowersText"));
		Assert.True(Game.Has("Flowers"));
	}

	[Fact]
	public void DoorsTeleportToTheLinkedDoorOrRefuseWhenLocked()
	{
		// The first door reached by walking right for 179 frames is locked, and the player stays
		// between 17 and 19 on x.
		Game.Load("Village", "axis Horizontal 1;frames 179;axis Horizontal 0;frames 5;press Fire1;frames 1");
		Assert.Equal("The door is locked", Game.Text("ItemFoundText"));
		Assert.InRange(Game.Pos("Player").x, 17f, 19f);
		Game.Run("axis Horizontal -1;axis Vertical -1;frames 85;axis Horizontal 0;axis Vertical 0;frames 5");
		Assert.True(Game.Active("HouseDoorPrompt"));
		Game.Run("press Fire1;frames 1");
		// Opening the house door puts the player at (50, 0, -2.5) facing down, with the camera 10
		// units above it on y at once.
		Assert.Equal(new Vector3(50, 0, -2.5f), Game.Pos("Player"));
		Assert.True(Game.Get<SpriteRenderer>("PlayerDown").enabled);
		Assert.Equal(new Vector3(50, 10, -2.5f), Game.Pos("MainCamera"));

		Game.Place("Player", 100, 0);
		Game.Run("frames 2;press Fire1;frames 1");
		// The door at (100, 0) leads out to (-12, 0, -8.5), while the camera is still at x 50 on
		// that frame and only catches up over the next frames.
		Assert.Equal(new Vector3(-12, 0, -8.5f), Game.Pos("Player"));
		Assert.Equal(50f, Game.Pos("MainCamera").x);
		Game.Run("frames 100;axis Horizontal 1;frames 30;axis Horizontal 0;frames 60");
		Assert.True(Game.Pos("Player").x > -11f);
		CameraOnPlayer();

		Game.Place("Player", 56, 0);
		// Two presses at the door near (56, 0) and a walk left should end in night with the player
		// back below x 11.
		Game.Run("frames 2;press Fire1;frames 1;press Fire1;frames 1;axis Horizontal -1;frames 50;axis Horizontal 0;frames 60");
		Assert.False(Game.DayNight.isDay());
		Assert.True(Game.Pos("Player").x < 11f);
		CameraOnPlayer();
	}

	/// <summary>
	/// Checks that the camera is within 0.1 of the player on x and z; its height is left unchecked.
	/// </summary>
	static void CameraOnPlayer()
	{
		Assert.InRange(Game.Pos("MainCamera").x - Game.Pos("Player").x, -0.1f, 0.1f);
		Assert.InRange(Game.Pos("MainCamera").z - Game.Pos("Player").z, -0.1f, 0.1f);
	}

	[Fact]
	public void LeavingAVillagerOnceATargetIsPickedBringsTheNight()
	{
		// At nightfall the mother and the second guard are inactive while Timmy, the sleeper and
		// the first guard are active, and the night HUD replaces the day HUD.
		Game.Load("Village", Game.NightFalls);
		Assert.False(Game.DayNight.isDay());
		Assert.False(Game.Active("Mother"));
		Assert.True(Game.Active("Timmy"));
		Assert.True(Game.Active("Sleeper"));
		Assert.True(Game.Active("Guard1"));
		Assert.False(Game.Active("Guard2"));
		Assert.False(Game.Active("DayHUD"));
		Assert.True(Game.Active("NightHUD"));
		Assert.True(Game.Active("HungerText"));
		Assert.Equal("You are hungry, eat or you will starve !", Game.Text("HungerText"));
		Assert.True(Game.Active("NightTuto"));
		// m_CanInterract is private, so it is read through Game.Field; it stays false until Fire1
		// dismisses the night tutorial, which also starts the night timer.
		Assert.False((bool)Game.Field(Game.Player, "m_CanInterract"));
		Game.Run("press Fire1;frames 1");
		Assert.False(Game.Active("NightTuto"));
		Assert.True((bool)Game.Field(Game.Player, "m_CanInterract"));
		Assert.True((bool)Game.Field(Game.DayNight, "m_NightTimerOn"));
	}

	[Fact]
	public void EatingANightVillagerRemovesItAndItsDayOneAndBringsTheNextGuards()
	{
		Game.Load("Village", Game.NightStarts + ";axis Horizontal -1;frames 139;axis Horizontal 0;axis Vertical 1;frames 59;axis Vertical 0;frames 5");
		Assert.True(Game.Active("SleeperEatIcon"));
		// A day that starts by the sleeper leaves it out of reach once the player has walked away.
		Game.Run("click DayNightController switchToDay;axis Vertical 1;frames 40;axis Vertical 0;click DayNightController switchToNight;frames 5;press Fire1;frames 1");
		Assert.True(Game.Active("Sleeper"));
		Game.Run("axis Vertical -1;frames 60;axis Vertical 0;frames 5");
		Assert.True(Game.Active("SleeperEatIcon"));
		Game.Run("press Fire1;frames 1");
		Assert.False(Game.Active("Sleeper"));
		// Eating the sleeper also makes the day villager unavailable, sets the dead count to 1 and
		// activates the second guard.
		Assert.False(Game.Get<BasePnj>("Villager").isAvailable());
		Assert.True(Game.Get<BasePnj>("Sleeper").gotEaten);
		Assert.Equal("You are not hungry anymore. Return home !", Game.Text("HungerText"));
		Assert.Equal(1, GameData.INSTANCE.m_DeadCount);
		Assert.True(Game.Active("Guard2"));

		Game.Run("axis Horizontal 1;frames 59;axis Horizontal 0;axis Vertical -1;frames 119;axis Vertical 0;frames 5");
		Assert.True(Game.Active("PeonEatIcon"));
		Game.Run("press Fire1;frames 1");
		Assert.False(Game.Active("Peon"));
	}

	[Fact]
	public void TheHouseDoorAtNightBringsTheDay()
	{
		// Using the house door at night lands the player at (53, 0, 4) in the day, with the target
		// cleared and suspicions back to 0.
		Game.Load("Village", Game.NightStarts + ";axis Horizontal 1;frames 100;axis Horizontal 0;axis Vertical -1;frames 59;axis Vertical 0;frames 5;press Fire1;frames 1");
		Assert.Equal(new Vector3(53, 0, 4), Game.Pos("Player"));
		Assert.True(Game.DayNight.isDay());
		Assert.True(Game.Active("DayHUD"));
		Assert.False(Game.Active("NightHUD"));
		Assert.False(Game.Active("Timmy"));
		Assert.True(Game.Active("Mother"));
		Assert.False(Game.Player.m_HasTarget);
		Assert.Equal(0, Game.Player.Life.m_currentSuspicions);
	}

	[Fact]
	public void AGuardPausesOnASoftSightingChasesOnAHardOneThenWaitsAndPatrolsAgain()
	{
		Game.Load("Village", Game.NightStarts + ";frames 50");
		NavMeshAgent agent = Game.Get<NavMeshAgent>("Guard1");
		Vector3 guard = Game.Pos("Guard1");
		// Before any sighting the guard is heading for (24, 0, -6) at its patrol speed.
		Assert.Equal(new Vector3(24, 0, -6), agent.destination);
		// At 3.5 units the guard only becomes alerted and stops with speed 0, and the chase flag
		// is set one frame later.
		Game.Place("Player", guard.x + 3.5f, -6);
		Game.Run("frames 1");
		Assert.True(Game.Active("Guard1Alerted"));
		Assert.Equal(0f, agent.speed);
		Game.Run("frames 1");
		Assert.True(GameData.INSTANCE.m_PlayerChased);
		// At 1.5 units the guard sees the player and runs at speed 4.
		Game.Place("Player", guard.x + 1.5f, -6);
		Game.Run("frames 1");
		Assert.True(Game.Active("Guard1SeePlayer"));
		Assert.Equal(4f, agent.speed);
		Game.Place("Player", guard.x + 12f, -6);
		Game.Run("frames 30");
		// After the player jumps 12 units away, the guard ends up 1.4 to 1.6 past its start, near
		// the last spot where it saw the player, and the chase flag clears.
		Assert.InRange(Game.Pos("Guard1").x, guard.x + 1.4f, guard.x + 1.6f);
		Assert.False(GameData.INSTANCE.m_PlayerChased);
		Game.Run("frames 400");
		// After 400 more frames it walks at speed 2 toward the same patrol point again.
		Assert.Equal(2f, agent.speed);
		Assert.Equal(new Vector3(24, 0, -6), agent.destination);

		float hunterDistance = Vector3.Distance(Game.Pos("Hunter"), Game.Pos("Player"));
		Game.Run("frames 50");
		// Over 50 frames the hunter closes 0.4 to 0.6 units on the player.
		Assert.InRange(hunterDistance - Vector3.Distance(Game.Pos("Hunter"), Game.Pos("Player")), 0.4f, 0.6f);
	}

	[Fact]
	public void CaughtByAGuardEndsTheGameUntilRetryAndTheNightCanBeReset()
	{
		// This script reaches the night through the house door without NightStarts, ending at (12,
		// 0, -8.5).
		Game.Load("Village", "axis Horizontal 1;frames 119;axis Horizontal 0;axis Vertical -1;frames 59;axis Vertical 0;frames 5;press Fire1;frames 1"
			+ ";axis Horizontal 1;frames 59;axis Horizontal 0;axis Vertical 1;frames 24;axis Vertical 0;frames 5;press Fire1;frames 1");
		Assert.False(Game.DayNight.isDay());
		Assert.Equal(new Vector3(12, 0, -8.5f), Game.Pos("Player"));
		// resetNight puts the player back at that start and the first guard at (18, 0, -6).
		Game.Run("axis Horizontal -1;frames 50;axis Horizontal 0;frames 50;click DayNightController resetNight");
		Assert.Equal(new Vector3(12, 0, -8.5f), Game.Pos("Player"));
		Assert.Equal(new Vector3(18, 0, -6), Game.Pos("Guard1"));

		// Half a unit from the guard is enough for one frame to reach the game-over state and
		// deactivate the player.
		Game.Place("Player", 18.5f, -6);
		Game.Run("frames 1");
		Assert.Equal(GameStateManager.gameState.STATE_GAME_OVER, GameStateManager.getInstance().getCurrentState());
		Assert.False(Game.Active("Player"));
		// Retry reloads the scene: the player is active again at the origin, and it is day.
		Game.Run("click Retry ReloadSceneFunc");
		Assert.True(Game.Active("Player"));
		Assert.Equal(Vector3.zero, Game.Pos("Player"));
		Assert.True(Game.DayNight.isDay());
	}

	[Fact]
	public void TheVillagesStoryRunsThroughItsEvents()
	{
		// Picking up the doll at night makes the mother and the night Clodo unavailable and moves
		// the day Clodo to dialog 1.
		Game.Load("Village", Game.NightStarts + ";axis Horizontal 1;frames 99;axis Horizontal 0;frames 5;press Fire1;frames 2");
		Assert.True(Game.Player.Inventory.has("Doll"));
		Assert.False(Game.Get<TimmysMother>("Mother").isAvailable());
		Assert.False(Game.Get<Clodo>("ClodoNight").isAvailable());
		Assert.Equal(1, Game.Get<Clodo>("Clodo").m_CurrentActiveDialog);
		Game.Run("axis Vertical -1;frames 58;axis Vertical 0;frames 5;press Fire1;frames 1");
		Assert.True(Game.DayNight.isDay());

		Game.Place("Player", -6, 0);
		Game.Run("frames 2;press Fire1;frames 1");
		// In the day, the doll goes to Clodo and the found-item text reports it.
		Assert.False(Game.Player.Inventory.has("Doll"));
		Assert.Equal("Clodo takes the doll.", Game.Text("ItemFoundText"));
		Game.Run("press Fire1;frames 1");
		Assert.True(Game.Active("ClodoDollDialogLine0"));

		Game.Place("Player", 0, 6);
		Game.Run("frames 2;press Fire1;frames 1");
		Assert.True(Game.Active("InnerWineDialog"));
		Game.Run("press Fire1;frames 1");
		Assert.True(Game.Player.Inventory.has("Wine"));

		Game.Place("Player", 0, -6);
		// Two presses at (0, -6) make the flowers lootable; after looting them, standing there
		// again gives the player a target.
		Game.Run("frames 2;press Fire1;frames 1;press Fire1;frames 1");
		Assert.True(Game.Get<Item>("Flowers").m_CanBeLoot);
		Game.Place("Player", 6, -6);
		Game.Run("frames 2;press Fire1;frames 1");
		Assert.True(Game.Player.Inventory.has("Flowers"));
		Game.Place("Player", 0, -6);
		Game.Run("frames 2");
		Assert.True(Game.Player.m_HasTarget);
		Game.Run("press Fire1;frames 1");
		Assert.True(Game.Active("PrettyGirlDialog1Line0"));
		Game.Run("press Fire1;frames 1");
		Assert.False(Game.Player.Inventory.has("Flowers"));
		// Handing the flowers over removes them from the inventory and deactivates the barrier.
		Assert.False(Game.Active("Barrier"));
	}

	[Fact]
	public void SceneryFlickersBlinksCastsItsLightFanAndSortsItsSprites()
	{
		Game.Load("Village", "frames 1");
		// The beacon starts on its lit sprite and shows the unlit one 25 frames later.
		Assert.Equal("beaconLit", Game.Get<SpriteRenderer>("Beacon").sprite.name);
		Game.Run("frames 25");
		Assert.Equal("beacon", Game.Get<SpriteRenderer>("Beacon").sprite.name);
		Assert.InRange(Game.Get<Light>("Torch").intensity, 0.5f, 1.5f);
		// The torch's intensity varies within 0.5 to 1.5 and is not exactly 1 after those frames.
		Assert.NotEqual(1f, Game.Get<Light>("Torch").intensity);

		Mesh fan = Game.Get<MeshFilter>("LightFan").mesh;
		Assert.Equal(new Vector3(1.5f, 0, 0), fan.vertices[0]);
		Assert.Equal(0.3f, fan.uv[0].x, 3);
		Assert.Equal(5f, fan.vertices[2].z, 3);
		// triangles[21..] holding three indices means the fan has 24 indices, eight triangles, the
		// last being 7, 0, 8.
		Assert.Equal(new[] { 7, 0, 8 }, fan.triangles[21..]);

		Assert.Equal(1000, Game.Get<SpriteRenderer>("Roof").sortingOrder);
		Assert.Equal("AlwaysAbove", Game.Get<SpriteRenderer>("Roof").sortingLayerName);
		Assert.Equal(UnityEngine.Rendering.ShadowCastingMode.Off, Game.Get<SpriteRenderer>("Tree").shadowCastingMode);
		Assert.False(Game.Get<SpriteRenderer>("Tree").receiveShadows);
		Assert.Equal(-120, Game.Get<SpriteRenderer>("Tree").sortingOrder);
		Game.Place("Player", 0, 3);
		Game.Run("frames 1");
		// At z 3 the player's sprite gets sort order -30, while the tree has -120 and casts and
		// receives no shadows.
		Assert.Equal(-30, Game.Get<SpriteRenderer>("PlayerHuman").sortingOrder);
	}
}
