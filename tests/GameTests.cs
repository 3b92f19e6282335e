using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine is static, as Unity's is, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the scenes that the started game builds, with typed pad input, and checks what the
/// game's own scripts change.
/// </summary>
public class GameTests
{
    // GameManager keeps its highest mash count for the whole run, so each round mashes past it.
    static int _mash;

    public GameTests()
    {
        // The engine and GameManager outlive each test, so the builders, the prefab, the input and
        // the join and mash arrays are reset before each one.
        Program.Register();
        Application.isPlaying = true;
        Input.values.Clear();
        GameManager.Instance.PlayerCheck = new bool[4];
        GameManager.Instance.AmenoCount = new int[4];
    }

    static void Play(float seconds)
    {
        // Frames = seconds / 0.02, rounded. Play(0.04f) plays two frames.
        for (int i = 0; i < Math.Round(seconds / Time.deltaTime); i++)
        {
            PlayerLoop.Step();
        }
    }

    static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        // One frame lets the new scene's scripts run once before a test reads them.
        Play(0.02f);
    }

    static void Press(string button)
    {
        // Two frames held, then two released, give one press and one release.
        Input.values[button] = 1;
        Play(0.04f);
        Input.values[button] = 0;
        Play(0.04f);
    }

    static GameObject Find(string name)
    {
        return SceneManager.objects.First(go => go.name == name);
    }

    static MinionController Minion(int player)
    {
        // Objects without a MinionController are skipped by the bool test.
        return SceneManager.objects.Select(go => go.GetComponent<MinionController>())
            .First(m => m && m.GetComponent<PlayerInput>().PlayerNo == player);
    }

    /// <summary>Joins the pads, makes the first the top masher and plays until minions land.</summary>
    static void Battle(params int[] pads)
    {
        _mash += 100;
        foreach (int pad in pads)
        {
            GameManager.Instance.PlayerCheck[pad - 1] = true;
        }
        GameManager.Instance.AmenoCount[pads[0] - 1] = _mash;
        GameManager.Instance.OnPlayersReady();
        // One second, 50 frames, lets the minions fall to the ground.
        Play(1f);
    }

    [Fact]
    public void MenuRunsTheItemTheSelectorPointsAt()
    {
        Load("Menu");
        Input.values["Joy1Vert"] = -1;
        Play(0.04f);
        // Moving one way and back must leave the selector on Start.
        Input.values["Joy1Vert"] = 1;
        Play(0.04f);
        Input.values["Joy1Vert"] = 0;
        Assert.Equal(Find("Start").transform.position, Find("Chamb").transform.position);
        Press("Joy1A");
        Assert.Equal("Blood", Find("Blood").GetComponent<Animator>().state);
        Assert.Equal("Menu", SceneManager.sceneName);
        // Blood lasts one second, then the next scene loads.
        Play(1f);
        Assert.Equal("Level", SceneManager.sceneName);

        Load("Menu");
        Input.values["Joy2Vert"] = -1;
        Play(0.04f);
        Input.values["Joy2Vert"] = 0;
        Assert.Equal(Find("Quit").transform.position, Find("Chamb").transform.position);
        Press("Joy2A");
        Assert.False(Application.isPlaying);
    }

    [Fact]
    public void JoinScreenMarksJoinedPadsAndCountsDownToAmeno()
    {
        Load("Level");
        Press("Joy2A");
        Assert.Equal("Border2", Find("Player2").GetComponent<Image>().sprite.name);
        Assert.Equal("Frame", Find("Player1").GetComponent<Image>().sprite.name);
        Assert.Equal(new[] { false, true, false, false }, GameManager.Instance.PlayerCheck);
        // One second off the ten-second count shows 9. After 10.5 s in all the count has run out.
        Play(1f);
        Assert.Equal("9", Find("Timer").GetComponent<Text>().text);
        Play(9.5f);
        Assert.Equal("Ameno", SceneManager.sceneName);
    }

    [Fact]
    public void MashScreenCountsJoinedPadsAndLoadsBattleWithTheBoss()
    {
        _mash += 100;
        GameManager.Instance.PlayerCheck = new[] { true, true, false, false };
        // Pad 3 has not joined, so its press must not count.
        GameManager.Instance.AmenoCount = new[] { _mash, _mash, 0, 0 };
        Load("Ameno");
        Press("Joy1A");
        Press("Joy2A");
        Press("Joy2A");
        Press("Joy3A");
        Assert.Equal(new[] { _mash + 1, _mash + 2, 0, 0 }, GameManager.Instance.AmenoCount);
        Play(5f);
        Assert.Equal("Battle", SceneManager.sceneName);
        Assert.Equal(2, GameManager.Instance.BossPlayer);
    }

    [Fact]
    public void BattleGivesTheBossTheMonsterAndEveryOtherPlayerAColouredMinion()
    {
        Battle(3, 1, 4);
        Assert.Equal(3, MonsterController.Instance.GetComponent<PlayerInput>().PlayerNo);
        // The boss takes the monster, so three pads leave two minions.
        Assert.Equal(2, SceneManager.objects.Count(go => go.GetComponent<MinionController>()));
        Assert.Equal((Color)new Color32(91, 159, 253, 255), Minion(1).GetComponent<SpriteRenderer>().color);
        Assert.Equal((Color)new Color32(250, 253, 0, 255), Minion(4).GetComponent<SpriteRenderer>().color);
    }

    [Fact]
    public void BossMovesTheCursorAndAnArmStrikesAMinionThatRespawns()
    {
        Battle(1, 2);
        Transform cursor = MonsterController.Instance.Cursor;
        Input.values["Joy1Hori"] = 1;
        Play(1f);
        Assert.Equal(new Vector3(8, -4.54f, 0), cursor.position);
        Input.values["Joy1Hori"] = -1;
        Play(0.8f);
        Input.values["Joy1Hori"] = 0;
        Assert.Equal(0, cursor.position.x, 3);

        ArmController arm = MonsterController.Instance.Arms[2];
        MinionController minion = Minion(2);
        Input.values["Joy1RB"] = 1;
        Play(0.1f);
        Assert.True(arm.Winding);
        Assert.True(arm.transform.position.y > 5);
        Play(0.2f);
        Assert.True(arm.Attacking);
        Play(0.2f);
        Assert.True(arm.Recovering);
        Assert.True(minion.Dead);
        Input.values["Joy1RB"] = 0;
        Play(1.5f);
        Assert.False(arm.Recovering);
        // Recovery need only bring the arm near its start, not exactly onto it.
        Assert.True(Vector3.Distance(arm.transform.position, arm.InitialPos) <= 1.1f);
        Play(0.5f);
        Assert.False(minion.Dead);
        Assert.True(minion.Immune);
    }

    [Fact]
    public void BossBitesTheMinionAtTheMouthAfterTheDelay()
    {
        Battle(1, 2);
        MinionController minion = Minion(2);
        Press("Joy1A");
        Play(0.3f);
        Assert.False(minion.Dead);
        Play(0.2f);
        Assert.True(minion.Dead);
        Assert.Equal("Death", minion.GetComponent<Animator>().state);
    }

    [Fact]
    public void MinionRunsJumpsDoubleJumpsLandsAndDashes()
    {
        Battle(1, 2);
        MinionController minion = Minion(2);
        Transform body = minion.transform;
        Input.values["Joy2Hori"] = 1;
        Play(0.3f);
        Assert.True(body.position.x > 1);
        Assert.True(body.localScale.x < 0);
        Input.values["Joy2Hori"] = -1;
        Play(0.6f);
        Assert.True(body.position.x < 0);
        Assert.True(body.localScale.x > 0);
        Input.values["Joy2Hori"] = 0;

        Press("Joy2A");
        Assert.True(minion.Jumping);
        Play(0.2f);
        float height = body.position.y;
        Assert.True(height > -3);
        Press("Joy2A");
        Assert.True(minion.DoubleJumping);
        Play(3f);
        Assert.True(minion.Grounded);
        Assert.False(minion.Jumping);
        // The ground's top is at -4.54, plus half the minion's unit box.
        Assert.Equal(-4.04f, body.position.y, 2);

        // Buttons released while a fall holds control still count once it ends.
        Input.values["Joy2A"] = 1;
        Input.values["Joy2RB"] = 1;
        Play(0.04f);
        minion.GetKicked();
        Input.values["Joy2A"] = 0;
        Input.values["Joy2RB"] = 0;
        Play(3f);
        Input.values["Joy2Hori"] = 1;
        Play(0.04f);
        Assert.False(minion.dashing);
        Input.values["Joy2Hori"] = 0;
        Press("Joy2A");
        Assert.True(minion.Jumping);
        Play(2f);

        Input.values["Joy2Hori"] = 1;
        Input.values["Joy2RB"] = 1;
        Play(0.04f);
        Assert.True(minion.dashing);
        Assert.Equal(0, minion.GetComponent<Rigidbody2D>().gravityScale);
        Assert.False(minion.ControlActive);

        // Walking off the ground's edge leaves no ground jump in the air.
        Input.values["Joy2RB"] = 0;
        Input.values["Joy2Hori"] = -1;
        Play(4f);
        // Left of x = -10 there is no ground.
        Assert.True(body.position.y < -5);
        Press("Joy2A");
        Assert.False(minion.Jumping);
    }

    [Fact]
    public void KickMakesTheOtherMinionFall()
    {
        Battle(1, 2, 3);
        MinionController other = Minion(3);
        Input.values["Joy2Hori"] = 1;
        Play(0.1f);
        Input.values["Joy2Hori"] = -1;
        Input.values["Joy2B"] = 1;
        Play(0.1f);
        Assert.True(Minion(2).Kicking);
        Assert.Equal("Fall", other.GetComponent<Animator>().state);
        Assert.False(other.ControlActive);

        // Dying mid-kick still ends the kick by the respawn.
        Minion(2).Die();
        Input.values["Joy2B"] = 0;
        Input.values["Joy2Hori"] = 0;
        // 2.1 s passes the 2 s RespawnTime.
        Play(2.1f);
        Assert.True(Minion(2).Friction_Enabled);
    }

    [Fact]
    public void SwordSwapsTheCatcherWithTheBossAndPlaysHarakiri()
    {
        Battle(1, 2);
        MinionController catcher = Minion(2);
        Input.values["Joy2Hori"] = 1;
        // Walking right for 1.5 s reaches the sword at x = 7.
        Play(1.5f);
        Assert.Equal(2, MonsterController.Instance.GetComponent<PlayerInput>().PlayerNo);
        Assert.Equal(1, catcher.GetComponent<PlayerInput>().PlayerNo);
        Assert.Equal((Color)new Color32(91, 159, 253, 255), catcher.GetComponent<SpriteRenderer>().color);
        Assert.Equal("Harakiri", Find("Harakiri").GetComponent<Animator>().state);
    }

    [Fact]
    public void FenrodexLogsPadOnesButton()
    {
        Load("Level");
        StringWriter log = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(log);
        Press("Joy1A");
        Console.SetOut(console);
        Assert.Contains("1 Jumped", log.ToString());
    }

    [Fact]
    public void BossIsTheTopJoinedMasherAndTheLowestPadOnATie()
    {
        _mash += 100;
        GameManager.Instance.PlayerCheck = new[] { true, true, true, false };
        // Pad 4 has the most but has not joined. Pads 2 and 3 tie, and the lower pad wins.
        GameManager.Instance.AmenoCount = new[] { _mash, _mash + 5, _mash + 5, _mash + 50 };
        GameManager.Instance.OnPlayersReady();
        Assert.Equal(2, GameManager.Instance.BossPlayer);
    }

    [Fact]
    public void BusyArmIgnoresASecondPress()
    {
        Battle(1, 2);
        ArmController arm = MonsterController.Instance.Arms[0];
        Input.values["Joy1Trig"] = 1;
        // Three frames of wind-up before the button is let go.
        Play(0.06f);
        Input.values["Joy1Trig"] = 0;
        Play(0.04f);
        Input.values["Joy1Trig"] = 1;
        Play(0.04f);
        // A second wind-up running beside the first would have ended it by now.
        Assert.True(arm.Winding);
        Assert.False(arm.Attacking);
    }

    [Fact]
    public void ImmuneMinionSurvivesAHitUntilImmunityEnds()
    {
        Battle(1, 2);
        MinionController minion = Minion(2);
        minion.Die();
        // Just past the respawn the minion is immune. One second later it is not.
        Play(2.1f);
        minion.Die();
        Assert.False(minion.Dead);
        Play(1f);
        minion.Die();
        Assert.True(minion.Dead);
    }

    [Fact]
    public void PlayerNumberOutsideOneToFourLeavesTheColour()
    {
        Battle(1, 2);
        MinionController minion = Minion(2);
        Color before = minion.GetComponent<SpriteRenderer>().color;
        // 5 is outside pads 1 to 4.
        minion.GetComponent<PlayerInput>().PlayerNo = 5;
        minion.ResetColor();
        Assert.Equal(before, minion.GetComponent<SpriteRenderer>().color);
    }
}
