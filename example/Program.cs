/*
 * Runs the game in a console. Main registers a builder for each of the four scenes, loads the menu
 * and plays one frame. It then reads commands that set pad values by name, play frames for a
 * number of seconds, or print the scene's root objects. Each builder makes its scene's objects and
 * fills in the component fields an inspector would otherwise set. The minion prefab is made once
 * in Register, before any scene is built, and the Battle builder passes that same object to
 * CreateAsset every time the scene loads.
 */
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part: builds the four scenes from the game's scripts with their inspector
/// values set in code, plays frames on game time and reads typed pad input.
/// </summary>
public static class Program
{
    const int GroundLayer = 8;
    const int MinionLayer = 9;

    public static void Main()
    {
        Register();
        SceneManager.LoadScene("Menu");
        PlayerLoop.Step();
        Console.WriteLine("Type NAME VALUE to set a pad input (Joy1A 1), wait SECONDS to play, show to see the scene.");
        string line;
        // isPlaying is checked before each read. So an Application.Quit made by game code during a
        // wait ends the loop before another line is read. A null line means the input has ended.
        while (Application.isPlaying && (line = Console.ReadLine()) != null)
        {
            // A null separator array splits on any whitespace, and RemoveEmptyEntries merges runs
            // of spaces. A blank line gives no words, so no branch answers it.
            string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            float value;
            if (words.Length == 1 && words[0] == "show")
            {
                Show();
            }
            else if (words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out value))
            {
                // The value has already parsed with a dot as the decimal mark under any locale.
                // The word wait plays frames, and any other first word is taken as a pad name.
                if (words[0] == "wait")
                {
                    // Seconds become a frame count by rounding value / deltaTime. With deltaTime
                    // 0.02, wait 1 plays 50 frames. A value under half a frame, or a negative one,
                    // plays none.
                    for (int i = 0; i < Math.Round(value / Time.deltaTime); i++)
                    {
                        PlayerLoop.Step();
                    }
                }
                else
                {
                    // A value stays until the same name is set again, so a button typed as 1
                    // remains held through every later wait until it is set to 0.
                    Input.values[words[0]] = value;
                }
            }
            else if (words.Length > 0)
            {
                Console.WriteLine("? type NAME VALUE, wait SECONDS or show");
            }
        }
        if (!Application.isPlaying)
        {
            Console.WriteLine("The game quit.");
        }
    }

    public static void Register()
    {
        // Made before any builder runs, so it belongs to no scene. The Battle lambda captures this
        // one object and reuses it on every load.
        GameObject minion = MinionPrefab();
        SceneManager.builders["Menu"] = Menu;
        SceneManager.builders["Level"] = Level;
        SceneManager.builders["Ameno"] = Ameno;
        SceneManager.builders["Battle"] = () => Battle(minion);
    }

    static void Show()
    {
        Console.WriteLine("scene " + SceneManager.sceneName);
        foreach (GameObject go in SceneManager.objects)
        {
            // Only root objects get a line. Children such as a minion's GroundCircle are not
            // printed.
            if (go.transform.parent != null)
            {
                continue;
            }
            string line = "  " + go.name + " " + (Vector2)go.transform.position;
            Quaternion turn = go.transform.rotation;
            if (turn.z != 0)
            {
                // Turns are about z only, so the angle is 2·atan2(z, w) in degrees. For example,
                // FromToRotation from (1,0) to (0,1) gives z = sin 45°, w = cos 45°, so 90° is
                // printed.
                line += " turned " + Math.Round(2 * Math.Atan2(turn.z, turn.w) * 180 / Math.PI) + "°";
            }
            if (go.GetComponent<SpriteRenderer>())
            {
                line += " colour " + go.GetComponent<SpriteRenderer>().color;
            }
            if (go.GetComponent<Image>())
            {
                line += " sprite " + go.GetComponent<Image>().sprite;
            }
            if (go.GetComponent<Text>())
            {
                line += " text " + go.GetComponent<Text>().text;
            }
            if (go.GetComponent<Animator>())
            {
                line += " state " + go.GetComponent<Animator>().state;
            }
            Console.WriteLine(line);
        }
    }

    static GameObject Make(string name, float x, float y, Transform parent = null)
    {
        GameObject go = new GameObject(name);
        // The parent is set before localPosition, so x and y are relative to the parent. A null
        // parent makes them world coordinates.
        go.transform.parent = parent;
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    static void Menu()
    {
        GameObject start = Make("Start", 0, 0);
        start.AddComponent<Text>().text = "Start";
        GameObject quit = Make("Quit", 0, -1.5f);
        quit.AddComponent<Text>().text = "Quit";
        GameObject blood = Make("Blood", 0, 0);
        Animator anim = blood.AddComponent<Animator>();
        // Once Blood is played, the animator returns to its entry state one second later, and that
        // exit calls OnStateExit on removeSelf.
        anim.lengths["Blood"] = 1f;
        anim.behaviours["Blood"] = new StateMachineBehaviour[] { new removeSelf() };
        GameObject menu = Make("Menu", 0, 0);
        MenuInput input = menu.AddComponent<MenuInput>();
        input.start = start;
        input.quit = quit;
        input.blood = blood;
        input.chamb = Make("Chamb", 0, 0);
        SoundController sounds = menu.AddComponent<SoundController>();
        sounds.click = new AudioClip { name = "Click" };
        sounds.evilLaugh = new AudioClip { name = "EvilLaugh" };
    }

    static void Level()
    {
        MenuInput input = Make("Join", 0, 0).AddComponent<MenuInput>();
        input.selectingMenu = true;
        input.players = new GameObject[4];
        input.borders = new Sprite[4];
        for (int i = 0; i < 4; i++)
        {
            // Slots sit 3 apart at x −4.5, −1.5, 1.5 and 4.5, centred on zero. borders[i] pairs
            // with players[i].
            input.players[i] = Make("Player" + (i + 1), i * 3 - 4.5f, 0);
            input.players[i].AddComponent<Image>().sprite = new Sprite { name = "Frame" };
            input.borders[i] = new Sprite { name = "Border" + (i + 1) };
        }
        Countdown("Level", 10);
        Make("Fenrodex", 0, 0).AddComponent<FenrodexTest>().ControllerNo = 1;
    }

    static void Ameno()
    {
        Make("Mash", 0, 0).AddComponent<MenuInput>().amenoMenu = true;
        Countdown("Ameno", 5);
    }

    static void Countdown(string sceneName, int seconds)
    {
        GameObject timer = Make("Timer", 0, 4);
        timer.AddComponent<Text>();
        TimeController time = timer.AddComponent<TimeController>();
        time.sayac = seconds;
        time.SceneName = sceneName;
    }

    /// <summary>Made outside any scene, so it is an asset: it neither updates nor collides.</summary>
    static GameObject MinionPrefab()
    {
        GameObject go = Make("Minion", 0, 0);
        go.layer = MinionLayer;
        go.AddComponent<Rigidbody2D>();
        go.AddComponent<BoxCollider2D>();
        Animator anim = go.AddComponent<Animator>();
        anim.entry = "SpiderMinionIdle";
        anim.lengths["JumpBegin"] = 0.3f;
        anim.lengths["DoubleJumping"] = 0.3f;
        anim.lengths["DashEnd_Spider"] = 0.2f;
        go.AddComponent<SpriteRenderer>();
        go.AddComponent<PlayerInput>();
        MinionController mc = go.AddComponent<MinionController>();
        // The circle's centre is at the bottom edge of the default 1×1 box, 0.5 below the middle.
        // With radius 0.1, it finds layer-8 colliders while the minion's bottom is within 0.1 of
        // them.
        mc.GroundCircle = Make("GroundCircle", 0, -0.5f, go.transform).transform;
        mc.GroundRadius = 0.1f;
        mc.WhatIsGround = 1 << GroundLayer;
        mc.WallCheckers = Make("WallCheckers", 0, 0, go.transform).transform;
        // The right pair spans x 0.5 to 0.55 and y −0.4 to 0.4, just outside the box's right edge
        // at 0.5. It stops short of the top and bottom edges at ±0.5. The left pair mirrors it.
        mc.RightWallCheckerUpRight = Make("RightWallCheckerUpRight", 0.55f, 0.4f, mc.WallCheckers).transform;
        mc.RightWallCheckerDownLeft = Make("RightWallCheckerDownLeft", 0.5f, -0.4f, mc.WallCheckers).transform;
        mc.LeftWallCheckerUpRight = Make("LeftWallCheckerUpRight", -0.5f, 0.4f, mc.WallCheckers).transform;
        mc.LeftWallCheckerDownLeft = Make("LeftWallCheckerDownLeft", -0.55f, -0.4f, mc.WallCheckers).transform;
        // The art faces left, so the foot is in front on the left until the x scale flips it.
        mc.Kick_Foot_Transform = Make("Kick_Foot", -0.9f, 0, go.transform).transform;
        // The foot is 0.9 from the centre and the minion's own box edge is at 0.5. The 0.3 circle
        // is therefore 0.4 from its own collider (0.16 > 0.09), so only another minion on layer 9
        // can match.
        mc.Kick_WhatToKick = 1 << MinionLayer;
        mc.Kick_Radius = 0.3f;
        mc.fallFX = Make("FallFX", 0, -0.5f, go.transform);
        mc.fallFX.AddComponent<Animator>();
        mc.RespawnTime = 2f;
        return go;
    }

    static void Battle(GameObject minion)
    {
        // The box is 20 wide and 1 high, centred at −5.04, so its top is at −4.54, the cursor's
        // height. It spans x from −10 to 10.
        GameObject ground = Make("Ground", 0, -5.04f);
        ground.layer = GroundLayer;
        // It has no Rigidbody2D, so the physics pushes minions out of it and stops their fall.
        ground.AddComponent<BoxCollider2D>().size = new Vector2(20, 1);

        GameObject monster = Make("Monster", 0, 6);
        MonsterController mc = monster.AddComponent<MonsterController>();
        monster.AddComponent<PlayerInput>();
        mc.CursorSpeed = 0.2f;
        mc.Cursor = Make("Cursor", 0, -4.54f).transform;
        GameObject head = Make("Head", 0, -2.5f);
        head.AddComponent<Animator>().lengths["Boss_Head_Bite"] = 0.5f;
        BossHead bossHead = head.AddComponent<BossHead>();
        // As a child at −1.5 under the head at −2.5, the mouth sits at world y −4.
        bossHead.MouthTrasnform = Make("Mouth", 0, -1.5f, head.transform).transform;
        bossHead.whatToBite = 1 << MinionLayer;
        mc.Head = head.transform;
        mc.Arms = new ArmController[4];
        for (int i = 0; i < 4; i++)
        {
            // The arms stand at x −6, −2, 2 and 6.
            GameObject arm = Make("Arm" + i, i * 4 - 6, 5);
            // The claw hangs down the arm, so it reaches the ground line when a strike ends.
            BoxCollider2D claw = arm.AddComponent<BoxCollider2D>();
            claw.size = new Vector2(1, 2);
            // At the arm's starting height of 5, the claw spans y −4.5 to −2.5, ending 0.04 above
            // the ground's top. The arm has no body, so minions are stopped by the claw as by
            // ground.
            claw.offset = new Vector2(0, -8.5f);
            ArmController ac = arm.AddComponent<ArmController>();
            ac.Mc = mc;
            ac.ClawCollider = claw;
            ac.MaxWindupDistance = 1;
            ac.WindingSpeed = 5;
            ac.AttackSpeed = 15;
            ac.RecoverySpeed = 5;
            ac.StuckOnGroundTime = 1;
            mc.Arms[i] = ac;
        }

        GameObject sword = Make("Sword", 7, -4);
        BoxCollider2D grip = sword.AddComponent<BoxCollider2D>();
        // A trigger with no body is reported only when a minion's box comes within 0.01 of it.
        // Minions pass through it rather than being stopped.
        grip.isTrigger = true;
        grip.size = new Vector2(0.5f, 1);
        sword.AddComponent<SwordBehaviour>();
        GameObject harakiri = Make("Harakiri", 0, 0);
        harakiri.AddComponent<Animator>();
        harakiri.AddComponent<HarakiriAnim>();
        // Made after the monster, so its Start runs once MonsterController.Instance is set.
        Make("CreateAsset", 0, 0).AddComponent<CreateAsset>().minionPrefab = minion;
    }
}
