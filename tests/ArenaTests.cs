using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>One test per Title and Arena feature, through the example's scenes and the host's commands.</summary>
public class ArenaTests
{
	static Player P1 { get { return Game.Get<Player>("P1"); } }
	static Player P2 { get { return Game.Get<Player>("P2"); } }
	static bool P1Hunted { get { return P1.Role.m_CurrentRole == PlayerRole.Role.HUNTED; } }

	[Fact]
	public void ReturnLoadsTheArenaWhileThePromptBlinks()
	{
		Game.Load("Title", "frames 1");
		Assert.True(Game.Get<Text>("PressStart").enabled);
		Game.Run("frames 25");
		Assert.False(Game.Get<Text>("PressStart").enabled);
		Game.Run("key Return;frames 1");
		Assert.Equal(2, Application.loadedLevel);
		Assert.True(Game.Has("P1"));
	}

	[Fact]
	public void EscapeQuits()
	{
		Game.Load("Arena", "frames 1;key Escape;frames 1;frames 5");
		Assert.True(Engine.QuitRequested);
		Assert.Equal(0.04f, Time.timeSinceLevelLoad, 3);
		Assert.EndsWith("quit\n", Game.Output.ToString());
	}

	[Fact]
	public void OnePlayerIsTheMonsterAtRandom()
	{
		HashSet<PlayerRole.Role> p1Roles = new HashSet<PlayerRole.Role>();
		for (int i = 0; i < 30; ++i)
		{
			Game.Load("Arena", "frames 1");
			p1Roles.Add(P1.Role.m_CurrentRole);
			Player monster = P1Hunted ? P2 : P1, hunted = P1Hunted ? P1 : P2;
			Assert.Equal(PlayerRole.Role.MONSTER, monster.Role.m_CurrentRole);
			Assert.Equal(PlayerRole.Role.HUNTED, hunted.Role.m_CurrentRole);
			Assert.Equal("wolfRole", monster.GetComponent<SpriteRenderer>().sprite.name);
			Assert.Equal("humanRole", hunted.GetComponent<SpriteRenderer>().sprite.name);
			Assert.True(Game.Get<SpriteRenderer>(monster.name + "DangerZone").enabled);
			Assert.False(Game.Get<SpriteRenderer>(hunted.name + "DangerZone").enabled);
		}
		Assert.Equal(2, p1Roles.Count);
	}

	[Fact]
	public void OneJoystickBelongsToP2AndTwoGiveP1ItsOwn()
	{
		Game.Load("Arena", "joysticks 1;axis HorizontalP1 1;frames 20");
		Assert.Equal(-4f, Game.Pos("P1").x);
		Assert.InRange(Game.Pos("P2").x, 5.5f, 7f);
		Game.Run("frames 230;axis HorizontalP1 0;frames 10");
		float x = Game.Pos("P2").x;
		Game.Run("press Fire1_P1;frames 8");
		Assert.InRange(Game.Pos("P2").x - x, 2.8f, 3.5f);
		Assert.Equal(-4f, Game.Pos("P1").x);

		x = Game.Pos("P2").x;
		Game.Run("joysticks 2;axis HorizontalP1 1;axis HorizontalP2 -1;frames 20");
		Assert.InRange(Game.Pos("P1").x, -2.5f, -1f);
		Assert.InRange(x - Game.Pos("P2").x, 1.5f, 3f);
	}

	[Fact]
	public void TouchingSwapsTheRolesAndFreezesTheNewMonster()
	{
		Game.Load("Arena", "frames 1");
		bool p1WasHunted = P1Hunted;
		Game.Run("axis Horizontal 1;axis HorizontalP2 -1;frames 40;axis Horizontal 0;axis HorizontalP2 0");
		Assert.Equal(!p1WasHunted, P1Hunted);
		Player monster = P1Hunted ? P2 : P1;
		Assert.True(monster.mWaiting);
		Assert.True(Game.Get<AudioSource>("RoleManager").isPlaying);
		Game.Run("frames 50");
		Assert.False(monster.mWaiting);
		Assert.Equal(!p1WasHunted, P1Hunted);
	}

	[Fact]
	public void TheHuntedScoresFasterWhenCloseUntilTheEndPanel()
	{
		Game.Load("Arena", "frames 50");
		ScoreManager score = Game.Get<ScoreManager>("ScoreManager");
		Assert.InRange(P1Hunted ? score.m_P1Score : score.m_P2Score, 41.9f, 42.1f);
		Assert.Equal(0f, P1Hunted ? score.m_P2Score : score.m_P1Score);
		Game.Place("P1", 0, 0);
		Game.Place("P2", 1.2f, 0);
		Game.Run("frames 50");
		Assert.InRange(P1Hunted ? score.m_P1Score : score.m_P2Score, 125.9f, 126.1f);
		Assert.Equal("Proximity mult : x2", Game.Text(P1Hunted ? "P1Mult" : "P2Mult"));
		Assert.False(Game.Active("EndPanel"));
		Game.Run("frames 660");
		Assert.True(Game.Active("EndPanel"));
		Assert.Equal("P1 : " + (int)score.m_P1Score, Game.Text("P1Final"));
		Assert.Equal("P2 : " + (int)score.m_P2Score, Game.Text("P2Final"));
		Assert.Equal(P1Hunted ? "P1 WIN !" : "P2 WIN !", Game.Text("Winner"));
		Assert.Equal("0.0", Game.Text("Timer"));
	}

	[Fact]
	public void ABonusAppearsTenSecondsAfterTheLastAndSpeedsUpWhoTakesIt()
	{
		Game.Load("Arena", "frames 499");
		Assert.False(Game.Has("Bonus(Clone)"));
		Game.Run("frames 2");
		Vector3 bonus = Game.Pos("Bonus(Clone)");
		Assert.Contains(bonus, new[] { new Vector3(0, 0, 4), new Vector3(0, 0, -4) });
		Game.Place("P1", bonus.x - 1.5f, bonus.z);
		Game.Run("axis Horizontal 1;frames 30");
		Assert.False(Game.Has("Bonus(Clone)"));
		Assert.False(SpawnsBonus.INSTANCE.m_BonusActif);
		float speed = P1Hunted ? 5 : 7;
		Assert.InRange(P1.GetComponent<Rigidbody>().velocity.x, 1.49f * speed, 1.5f * speed);
		Game.Run("frames 150");
		Assert.InRange(P1.GetComponent<Rigidbody>().velocity.x, 0.99f * speed, 1.01f * speed);
	}

	[Fact]
	public void APadSendsThePlayerToItsTwinWhichWaitsForItToStepOff()
	{
		Game.Load("Arena", "frames 1");
		Game.Place("P1", -8, 4.5f);
		Game.Run("frames 1");
		Assert.Equal(new Vector3(8, 0, -4), Game.Pos("P1"));
		Game.Run("frames 20");
		Assert.Equal(new Vector3(8, 0, -4), Game.Pos("P1"));
		Game.Run("axis Vertical -1;frames 15;axis Vertical 0;frames 10;axis Vertical 1;frames 15;axis Vertical 0;frames 10");
		Assert.InRange(Game.Pos("P1").x, -8.1f, -7.9f);
	}

	[Fact]
	public void RestartReloadsTheArena()
	{
		Game.Load("Arena", "frames 760");
		Assert.True(Game.Active("EndPanel"));
		Game.Run("click Restart ReloadSceneFunc");
		Assert.False(Game.Active("EndPanel"));
		Assert.Equal(15f, Game.Get<ScoreManager>("ScoreManager").m_GlobalTimer);
		Assert.Equal(0f, Time.timeSinceLevelLoad);
	}
}
