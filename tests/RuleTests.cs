using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>The rules, branches and refusals the features rest on.</summary>
public class RuleTests
{
	/// <summary>Puts the player where Guard1 sees it (hard) or hears it (soft), for one frame.</summary>
	static void SightedBy(string guard, bool hard)
	{
		Vector3 g = Game.Pos(guard);
		Game.Place("Player", g.x + (hard ? 1.5f : 3.5f), g.z);
		Game.Run("frames 1");
	}

	[Fact]
	public void SplitStringTurnsTheLastSpaceBeforeTheBudgetIntoANewline()
	{
		Dialog dialog = new Dialog { m_Text = "Please watch over him." };
		dialog.SplitString();
		Assert.Equal("Please watch over\nhim.", dialog.m_Text);
		dialog.m_Text = "iiii iiii iiii iiii iiii iiii iiii iiii";
		dialog.SplitString();
		Assert.DoesNotContain("\n", dialog.m_Text);
		dialog.m_Text = "Would you pick me some flowers for my mother and my sister?";
		dialog.SplitString();
		Assert.Equal("Would you pick me\nsome flowers for\nmy mother and my\nsister?", dialog.m_Text);
		// A word longer than a line is left whole, and the break goes at the next space.
		dialog.m_Text = "Hi Aaaaaaaaaaaaaaaaaaaaaa yes";
		Assert.True(System.Threading.Tasks.Task.Run(dialog.SplitString).Wait(2000));
		Assert.Equal("Hi\nAaaaaaaaaaaaaaaaaaaaaa\nyes", dialog.m_Text);
	}

	[Fact]
	public void DialogGroupStopsAtItsLastDialog()
	{
		Game.Load("Title");
		GameObject go = new GameObject("Group");
		go.SetActive(false);
		DialogGroup group = go.AddComponent<DialogGroup>();
		group.m_Dialogs = new[] { new GameObject("A"), new GameObject("B"), new GameObject("C") };
		go.SetActive(true);
		Assert.True(group.m_Dialogs[0].activeSelf);
		Assert.True(group.GoToNext());
		Assert.False(group.GoToNext());
		Assert.False(group.GoToNext());
		Assert.Equal(new[] { false, false, true }, System.Array.ConvertAll(group.m_Dialogs, d => d.activeSelf));
	}

	[Fact]
	public void InitHidesCharactersOutOfTheirPhaseAndResetsAnOutOfRangeDialog()
	{
		Game.Load("Village", "frames 1");
		Assert.False(Game.Active("Timmy"));
		Assert.False(Game.Active("Sleeper"));
		Clodo clodo = Game.Get<Clodo>("Clodo");
		clodo.m_CurrentActiveDialog = 5;
		clodo.init();
		Assert.Equal(0, clodo.m_CurrentActiveDialog);
		Assert.True(Game.Active("Clodo"));
		clodo.goToNextDialog();
		clodo.goToNextDialog();
		Assert.Equal(1, clodo.m_CurrentActiveDialog);
		clodo.isDayPnj = false;
		clodo.init();
		Assert.False(Game.Active("Clodo"));
	}

	[Fact]
	public void GuardPatrolGoesBackAndForthAndIgnoresThePlayerBehindAWall()
	{
		Game.Load("Village", Game.NightStarts + ";frames 1");
		Game.Place("Player", 18, -2);
		Game.Run("frames 2");
		Assert.False(Game.Active("Guard1Alerted"));
		Assert.False(GameData.INSTANCE.m_PlayerChased);

		Game.Place("Player", 0, 0);
		NavMeshAgent agent = Game.Get<NavMeshAgent>("Guard1");
		List<float> stops = new List<float> { agent.destination.x };
		for (int i = 0; i < 500; ++i)
		{
			Game.Run("frames 1");
			if (agent.destination.x != stops[stops.Count - 1])
				stops.Add(agent.destination.x);
		}
		Assert.Equal(new[] { 24f, 30f, 24f, 18f }, stops);
	}

	[Fact]
	public void GuardManagerKeepsTheStrongestDetection()
	{
		Game.Load("Village", Game.NightStarts);
		GuardPatrol guard1 = Game.Get<GuardPatrol>("Guard1"), guard2 = Game.Get<GuardPatrol>("Guard2");
		GuardManager manager = GuardManager.getInstance();
		guard1.wait(10, GuardPatrol.STATE_TARGET_PLAYER);
		guard2.wait(10, GuardPatrol.STATE_WAIT_HUM);
		manager.onNightToDay();
		Assert.True(manager.endNightWithHardDetect());
		guard1.wait(10, GuardPatrol.STATE_TARGET_HUM);
		guard2.wait(10, GuardPatrol.STATE_WAIT);
		manager.onNightToDay();
		Assert.True(manager.endNightWithSoftDetect());
		guard1.wait(10, GuardPatrol.STATE_WAIT);
		manager.onNightToDay();
		Assert.False(manager.endNightWithSoftDetect() || manager.endNightWithHardDetect());
	}

	[Fact]
	public void SuspicionRisesByTheHardOrSoftAmountAfterTheNightWithinItsClamps()
	{
		Game.Load("Village", Game.NightStarts + ";frames 50");
		SightedBy("Guard1", true);
		Game.Run("click DayNightController switchToDay;frames 1");
		Assert.Equal(40, Game.Player.Life.m_currentSuspicions);
		Assert.StartsWith("SuspicionGauge (0.00, 0.00) gauge 0.40", Game.Shown("SuspicionGauge"));
		Game.Run("click DayNightController switchToNight;frames 50");
		SightedBy("Guard1", false);
		Game.Run("click DayNightController switchToDay");
		Assert.Equal(60, Game.Player.Life.m_currentSuspicions);

		PlayerLife life = new PlayerLife { m_maxLife = 3, m_currentLife = 2, m_maxSupicions = 100, m_currentSuspicions = 90 };
		life.updateSuspicion(20);
		life.updateLife(5);
		Assert.Equal(new[] { 100, 3 }, new[] { life.m_currentSuspicions, life.m_currentLife });
		life.updateSuspicion(-120);
		life.updateLife(-5);
		Assert.Equal(new[] { 0, 0 }, new[] { life.m_currentSuspicions, life.m_currentLife });
	}

	[Fact]
	public void LockedDoorsRefuseWithoutTheirKey()
	{
		Game.Load("Village", Game.NightStarts);
		Game.Place("Player", -12, -6);
		Game.Run("frames 2;press Fire1;frames 1");
		Assert.Equal("The door is locked, I need the Key", Game.Text("ItemFoundText"));
		Assert.InRange(Game.Pos("Player").x, -12.1f, -11.9f);
		Game.Player.Inventory.add("Key");
		Game.Run("press Fire1;frames 1");
		Assert.Equal(new Vector3(100, 0, -2.5f), Game.Pos("Player"));
	}

	[Fact]
	public void WhileAGuardFollowsDoorsStaySilentAndMealsAreRefused()
	{
		Game.Load("Village", Game.NightStarts + ";frames 50");
		SightedBy("Guard1", true);
		Game.Place("Player", 12, -6);
		Game.Run("frames 2;press Fire1;frames 1");
		Assert.False(Game.Active("HouseDoorPrompt"));
		Assert.Equal(new Vector3(12, 0, -6), Game.Pos("Player"));
		Assert.False(Game.DayNight.isDay());
		Game.Place("Player", -12, 6);
		Game.Run("frames 2;press Fire1;frames 1");
		Assert.True(GameData.INSTANCE.m_PlayerChased);
		Assert.True(Game.Active("Sleeper"));
		Assert.Equal(0, GameData.INSTANCE.m_DeadCount);

		Game.Place("Player", 12, -6);
		Game.Run("frames 30");
		Assert.False(GameData.INSTANCE.m_PlayerChased);
		Assert.True(Game.Active("HouseDoorPrompt"));
	}

	[Fact]
	public void MotionKeepsItsFacingInTheDeadZoneAndOnWideDiagonals()
	{
		Game.Load("Title");
		PlayerMotion motion = new PlayerMotion();
		GameObject[] sprites = new GameObject[4];
		for (int i = 0; i < 4; ++i)
			sprites[i] = new GameObject("Dir" + i, typeof(SpriteRenderer));
		typeof(PlayerMotion).GetField("m_SpriteDir", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(motion, sprites);
		float[][] inputs = { new[] { 0.05f, -0.09f }, new[] { 0.6f, 0.7f }, new[] { 0f, 0.3f }, new[] { 0.3f, -0.8f }, new[] { -0.2f, 0.9f }, new[] { 0.9f, 0.4f } };
		List<Directions> facing = new List<Directions>();
		foreach (float[] input in inputs)
		{
			Input.SetAxis("Horizontal", input[0]);
			Input.SetAxis("Vertical", input[1]);
			motion.update(false);
			facing.Add(motion.m_Dir);
		}
		Assert.Equal(new[] { Directions.Right, Directions.Right, Directions.Left, Directions.Down, Directions.Top, Directions.Right }, facing);
		Assert.Equal(new[] { false, false, false, true }, System.Array.ConvertAll(sprites, s => s.GetComponent<SpriteRenderer>().enabled));
	}

	[Fact]
	public void ScoreManagerComparesTruncatedScores()
	{
		Game.Load("Arena", "frames 1");
		ScoreManager score = Game.Get<ScoreManager>("ScoreManager");
		bool p1Hunted = score.m_P1.Role.m_CurrentRole == PlayerRole.Role.HUNTED;
		score.m_P1Score = p1Hunted ? 10.1f : 10.9f;
		score.m_P2Score = p1Hunted ? 10.9f : 10.1f;
		score.m_GlobalTimer = 0.01f;
		Game.Run("frames 1");
		Assert.Equal("DRAW !", Game.Text("Winner"));
		Assert.False(score.m_GameStarted);
	}
}
