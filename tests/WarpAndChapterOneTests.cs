/*
 * Builds the chapter 1 warp runner, the chapter 1 stone-and-Jenin scene and the chapter 2 bird
 * chase inside Host.Build, then drives them with clicks, Action presses, trigger events and time.
 * Common creates the sound manager, a GUI camera at x = 100 with the dialogue button in front of
 * it, and four control images; the fields ctl, gui and btn it sets are read by the later helpers,
 * so Common runs first in every build. Manager wires a scene manager's controls, fade and title
 * through dynamic. Dialog attaches a dialogue to the manager's matching numbered fields, and
 * Filled then gives every still-null public field a value through Part.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class WarpAndChapterOneTests : GameTest
{
    /// <summary>
    /// Instance fields are shared by BuildWarp and the warp tests that inspect the built objects.
    /// </summary>
    Camera gui; GameObject btn, next, rock; GameObject[] ctl;
    cp01_scene02Manager warp; specialWarpController ship; PlayerHealth hp; LevelMover mover; Warp_CollisionScript[] friends;

    // Every scene: the kept sound player, the GUI camera and dialogue button, the controls.
    void Common()
    {
        // Resets the statics so that an earlier test's instances or warp level do not carry over.
        SoundManager.instance = null; GameManager.instance = null; Warp_CollisionScript.iLevelChange = 0; SplashScreenManager.setLanguage = "English";
        BuildSoundManager();
        gui = Add<Camera>("GuiCamera"); gui.transform.position = new Vector3(100f, 0f, -10f);
        btn = At(Obj("DailogButton", null, "DailogButton"), 100f);
        // The order matters: Manager maps indexes 0 to 3 to the joystick background, the joystick,
        // jump and action.
        ctl = new[] { "JoystickBG", "Joystick", "Jump", "Action" }.Select(n => Add<Image>(n).gameObject).ToArray();
    }

    static GameObject At(GameObject go, float x) { go.transform.position = new Vector3(x, 0f, 0f); go.AddComponent<BoxCollider>(); return go; }
    static GameObject Hidden(GameObject go) { go.SetActive(false); return go; }
    /// <summary>
    /// Nodes(n) places n transforms at z = 10, 20, up to 10n; for example, Nodes(4) ends at z = 40.
    /// </summary>
    static Transform[] Nodes(int n) { return Enumerable.Range(1, n).Select(i => { Transform t = Obj("Node").transform; t.position = Vector3.forward * 10f * i; return t; }).ToArray(); }
    static LoadLevelWithoutTrigger Loader(string scene) { LoadLevelWithoutTrigger l = Add<LoadLevelWithoutTrigger>("Loader"); l.sLevelName = scene; return l; }
    static PlayerController Player() { PlayerController p = Add<PlayerController>("Player", null, "Player"); p.gameObject.AddComponent<CharacterController>(); return p; }

    // Unset references get the controls, the GUI camera or parts of their own (n per array); a string, its field's name.
    T Filled<T>(T c, int n = 1)
    {
        // Only null fields are filled, so value types and references set earlier are kept;
        // goController gets the shared controls and cCamGUI the GUI camera.
        foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public))
            if (f.GetValue(c) == null) f.SetValue(c, f.Name == "goController" ? ctl : f.Name == "cCamGUI" ? gui : Part(f.FieldType, f.Name, n));
        return c;
    }

    static object Part(Type type, string name, int n)
    {
        // An array gets n elements, each built by Part in turn; for example, Animator[] with n = 4
        // gives four new objects, each with an Animator.
        if (type.IsArray)
        {
            Array a = Array.CreateInstance(type.GetElementType(), n);
            for (int i = 0; i < n; i++) a.SetValue(Part(type.GetElementType(), name, n), i);
            return a;
        }
        // A string gets the field's own name, which is how sTriggerName matches the tag Dialog
        // gives its object.
        if (type == typeof(string)) return name;
        if (type == typeof(GameObject)) return Obj(name);
        if (type == typeof(Transform)) return Obj(name).transform;
        // Only non-MonoBehaviour components are created here; scripts and any other type stay
        // null, so Filled leaves those fields unset.
        return typeof(Component).IsAssignableFrom(type) && !typeof(MonoBehaviour).IsAssignableFrom(type) ? Obj(name).AddComponent(type) : null;
    }

    static FadeEffects Fade(float alpha)
    {
        // A fade speed of 10 keeps fades short; alpha sets the square's starting opacity.
        FadeEffects f = Add<FadeEffects>("Fade"); f.fFadeSpeed = 10f;
        f.squareSprite = Add<tk2dSprite>("Square").gameObject; f.squareSprite.GetComponent<tk2dSprite>().color = new Color(0f, 0f, 0f, alpha);
        return f;
    }

    // A scene manager with its controls, fade and title; Filled(m) ends its wiring.
    T Manager<T>() where T : MonoBehaviour
    {
        // The dynamic assignments work for any manager type that has fields with these names; a
        // type without them fails at run time.
        T m = Add<T>("SceneManager"); dynamic d = m;
        d.goJoystickBG = ctl[0]; d.goMobileJoystick = ctl[1]; d.goJumpButton = ctl[2]; d.goActionbutton = ctl[3]; d.sFadeEffects = Fade(1f);
        AlphaGUI title = d.sAlphaGUI = Add<AlphaGUI>("Title"); title.tk2dTitle = title.gameObject.AddComponent<tk2dSprite>(); title.fAlphaSpeed = 10f;
        return m;
    }

    // A manager's dialogue n (sDailogWithoutTriggerN, goDailogWithoutTriggerN); a dailogTrigger's zone is itself, tagged as its sTriggerName.
    T Dialog<T>(object m, string n, int lines, bool active = true) where T : MonoBehaviour
    {
        // The tag is the literal text sTriggerName, which is what Filled writes into a
        // dailogTrigger's sTriggerName field.
        GameObject go = Obj("Dialog" + n, null, "sTriggerName"); go.SetActive(active); go.AddComponent<BoxCollider>();
        T t = go.AddComponent<T>();
        // Every manager field ending in DailogWithoutTrigger plus n is set; with n = "03" this
        // matches both goDailogWithoutTrigger03 and a field spelled SDailogWithoutTrigger03.
        foreach (FieldInfo f in m.GetType().GetFields())
            if (f.Name.EndsWith("DailogWithoutTrigger" + n)) f.SetValue(m, f.FieldType == typeof(GameObject) ? (object)go : t);
        // lines becomes the array size in Filled, so a dialogue's sentence arrays get that many
        // entries.
        return Filled(t, lines);
    }

    /// <summary>
    /// Each click on the button through the GUI camera advances one dialogue line.
    /// </summary>
    void Next(int clicks) { for (int i = 0; i < clicks; i++) Click(gui, btn.transform.position); }

    static void ActionIn(Component zone, Component player) { Input.SetButton("Action", true); Host.Frame(); Stay(zone, player); Input.SetButton("Action", false); Host.Frame(); }

    void BuildWarp()
    {
        Host.Build(() =>
        {
            Common();
            // The Model child is what the ship tilts when it turns.
            ship = Add<specialWarpController>("Player", null, "Player"); Obj("Model", ship.transform);
            ship.gameObject.AddComponent<BoxCollider>(); ship.gameObject.AddComponent<Rigidbody>();
            ship.acceleration = 50f; ship.topSpeed = 10f; ship.maxRotation = 30f; ship.turningRate = 5f; ship.sideBorders = 8f;
            hp = ship.gameObject.AddComponent<PlayerHealth>(); hp.isSpecialController = true; hp.iHeartAmount = 3;
            // The damage tag matches the tag on the rock; four heart animators are made while the
            // heart amount is 3.
            hp.sTriggerName = new[] { "TriggerDamage", "Heal", "Lose" }; hp.aHearts = (Animator[])Part(typeof(Animator[]), "Heart", 4);
            Filled(hp, 3); Add<GameManager>("GameManager");
            mover = Filled(Add<LevelMover>("LevelMover"));
            WorldCurver curve = mover.sWorldCurver = Add<WorldCurver>("WorldCurver"); curve.sLevelMover = mover; curve.sWarpLevel = Add<Warp_LevelRecycler>("Recycler");
            SpawnAmountObstacle spawner = Add<SpawnAmountObstacle>("Spawner", mover.tObstacle); spawner.iMin = 1;
            SpawnObstacle spawn = Add<SpawnObstacle>("Spawn", spawner.transform); spawn.sSpawnMount = spawner; spawner.goSpawn = new[] { spawn.gameObject };
            // The rock stays hidden until the spawner shows it; it carries the damage tag and its
            // own collider.
            spawn.goObstacle = new[] { rock = Hidden(Obj("Rock", spawn.transform, "TriggerDamage")) }; rock.AddComponent<BoxCollider>();
            // Three friends and NPC_IPIN sit under tFriend; rescuing NPC_IPIN is what ends the
            // run.
            friends = new[] { "Friend", "Friend", "Friend", "NPC_IPIN" }.Select(n => Add<Warp_CollisionScript>(n, mover.tFriend, "warp_NPC")).ToArray();
            foreach (Warp_CollisionScript f in friends) { At(f.gameObject, 0f).AddComponent<Animator>(); f.gameObject.AddComponent<FollowerScript>().target = ship.transform; }
            // A friend entering the detection area counts as one not saved.
            At(Obj("DetectionArea", null, "detectionArea"), 0f);
            Add<MeshRenderer>("Sky").gameObject.AddComponent<ScrollingBackground>().scrollX = 0.1f;
            warp = Manager<cp01_scene02Manager>(); warp.sLevelMover = mover; warp.sPlayerHealth = hp;
            warp.sTutorial = Add<Tutorial>("Tutorial"); warp.sTutorial.goNextButton = new[] { next = At(Obj("Next"), 103f) };
            Filled(warp.sTutorial);
            Dialog<dailogWithoutTrigger>(warp, "1", 1).isInfoOut = true;
            warp.sLoadLevelWithoutTrigger = Loader("GameOver"); warp.sLoadLevelWithoutTrigger2 = Loader("Cutscene");
            Filled(warp);
        });
        Host.Seconds(1f); Next(1); Host.Seconds(1.2f); Click(gui, next.transform.position); Host.Seconds(1.2f); // title, talk, tutorial
    }

    [Fact]
    public void Job15_WarpRunner_SteerRescueLevelUpLoseAHeartThenTheEnding()
    {
        BuildWarp();
        Assert.True(hp.goHeart[0].activeSelf && ctl[0].GetComponent<Image>().enabled && mover.isObstacle);

        // Steering right for half a second moves the ship past x = 1 and tilts it to 330 degrees,
        // that is -30, the full maxRotation.
        Input.SetAxis("Horizontal", 1f); Host.Seconds(0.5f); Input.SetAxis("Horizontal", 0f);
        Assert.True(ship.transform.position.x > 1f);
        Assert.Equal(330.0, ship.model.eulerAngles.z, 1);

        // The first rescue raises the level speed from 100 to 120, which matches row 1 of the
        // difficulty table below.
        Enter(friends[0], ship); Host.Step(30);
        Assert.Equal(120f, mover.levelMoveSpeed);
        Assert.True(friends[0].transform.position.x > 1f); // it follows the ship
        Host.Step(30);
        Assert.True(friends[0].transform.position.x < 0.5f); // and swings back: one looping tween

        Assert.True(rock.activeInHierarchy); // spawned
        // Entering and leaving the rock costs one heart, 3 to 2.
        Enter(hp, rock.transform); Exit(hp, rock.transform); Host.Frame();
        Assert.Equal(2, hp.iHeart);
        Assert.NotEqual(Vector2.zero, GameObject.Find("Sky").GetComponent<Renderer>().material.mainTextureOffset);

        Enter(friends[3], ship); Host.Step(5);
        Assert.Equal("Cutscene", SceneManager.GetActiveScene().name);
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void WarpLevel_EachRescueSetsItsDifficulty_LevelsAboveTwoKeepLevelTwo()
    {
        BuildWarp();
        // Each row holds the speed, fMax, change amount and the static iMax expected after that
        // many rescues; row 3 repeats row 2.
        float[,] want = { { 100f, 0.0003f, 3, 4 }, { 120f, 0.0004f, 2, 5 }, { 140f, 0.0006f, 2, 6 }, { 140f, 0.0006f, 2, 6 } };
        for (int level = 0; level < 4; level++)
        {
            if (level > 0) Enter(friends[level - 1], ship);
            Host.Frame();
            WorldCurver c = mover.sWorldCurver;
            Assert.Equal(Enumerable.Range(0, 4).Select(i => want[level, i]), new[] { mover.levelMoveSpeed, c.fMax, c.iChangeAmount, SpawnAmountObstacle.iMax });
        }
        Assert.Empty(Host.errors);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void WarpHearts_RunningOut_StopsTheRunAndLoadsGameOverAtLevelZero(bool missedFriend)
    {
        BuildWarp();
        Enter(friends[0], ship);
        if (missedFriend) Enter(friends[1], GameObject.Find("DetectionArea").transform); // a friend not saved: all hearts go
        else for (int hit = 0; hit < 4; hit++) // three shown hearts take four hits
        {
            Assert.True(hp.iHeart == 3 - hit && !hp.isHeartZero && !GameManager.instance.stopMoving);
            Enter(hp, rock.transform); Exit(hp, rock.transform); Host.Frame();
        }
        Host.Step(3);
        Assert.True(hp.isHeartZero && GameManager.instance.stopMoving && !ship.enabled && hp.aUpin.triggers.Contains("triggerLose"));
        Host.Seconds(1.2f);
        Assert.Equal("GameOver", SceneManager.GetActiveScene().name);
        // The static level count is back at 0 even though a friend was rescued first.
        Assert.Equal(0, Warp_CollisionScript.iLevelChange);
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void Job16_StoneAndJenin_TurnTheCamera_LastTalkEndsTheChapter()
    {
        cp01_scene03Manager m = null; Trigger_BatuBelah stone = null; Trigger_MatJenin jenin = null; PlayerController player = null;
        Host.Build(() =>
        {
            Common(); player = Player();
            m = Manager<cp01_scene03Manager>(); m.fadeBlackSquare = Fade(0f);
            m.toBeContinuedText = Hidden(Obj("ToBeContinued"));
            m.sTriggerBatuBelah = stone = Add<Trigger_BatuBelah>("Batu", null, "sTriggerName");
            m.sTriggerMatJenin = jenin = Add<Trigger_MatJenin>("Jenin", null, "sTriggerName"); m.goTriggerJenin = jenin.gameObject;
            m.sThirdPersonCamera = Add<ThirdPersonCamera>("Camera"); m.sThirdPersonCamera.target = player.transform;
            Dialog<dailogWithoutTrigger>(m, "01", 1).isInfoOut = true;
            Dialog<dailogWithoutTrigger>(m, "02", 1, false);
            Dialog<dailogTrigger>(m, "03", 1).isNextMission = true;
            // Filling with 3 gives the manager three tCharacterCamera transforms, read as view[0]
            // to view[2].
            Filled(stone); Filled(jenin, 3); Filled(m, 3);
        });
        Transform[] view = m.tCharacterCamera;
        Host.Seconds(1f); Next(1); // title, opening talk
        Enter(stone, player); Host.Seconds(2.2f); // a second to see it, a second of its view, then its talk
        // The stone turns the camera onto view[1].
        Assert.Same(view[1], m.sThirdPersonCamera.target);
        Next(1);

        Enter(jenin, player); Host.Seconds(0.5f); Exit(jenin, player); Enter(jenin, player); Host.Seconds(0.6f); // out and back in
        Assert.Same(view[2], m.sThirdPersonCamera.target);
        // Leaving and re-entering Jenin's zone fires the info animation once to open it and once
        // to close it, never a second open.
        Assert.Equal(new[] { "infoOpen", "infoClose" }, jenin.aInfoOut.triggers);
        Host.Seconds(3.1f);
        // After the talk, Jenin is hidden, all four controls are enabled and the camera follows
        // view[0] again.
        Assert.True(!jenin.gameObject.activeSelf && ctl.All(c => c.GetComponent<Image>().enabled) && m.sThirdPersonCamera.target == view[0]);

        // The last dialogue, marked isNextMission, ends with ToBeContinued shown and the fade
        // square fully black.
        ActionIn(m.sDailogWithoutTrigger03, player); Next(1); Host.Seconds(3.5f);
        Assert.True(m.toBeContinuedText.activeSelf);
        Assert.Equal(1f, m.fadeBlackSquare.squareSprite.GetComponent<tk2dSprite>().color.a);
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void Job17_BirdChase_WalkTalkFindTheBirdSneakThenCutscene()
    {
        cp02_scene01Manager m = null; PlayerController player = null;
        Host.Build(() =>
        {
            Common(); player = Player();
            m = Manager<cp02_scene01Manager>();
            MailWalking walk = m.sMailWalking = Add<MailWalking>("MailWalking"); walk.tCharacter = player.transform; walk.tWaypoint = Nodes(4);
            walk.fSpeedCurrent = 10f; walk.fRotateSpeed = 10f; walk.sSmokeParticle = Filled(player.gameObject.AddComponent<SmokeParticle>());
            BirdWaypoint bird = m.sBirdWaypoint = Add<BirdWaypoint>("Bird"); bird.tCharacter = bird.transform; bird.tWaypoint = Nodes(6);
            bird.fSpeedCurrent = 20f; bird.fRotateSpeed = 10f; bird.goBirdTrigger01 = Hidden((m.sTriggerAction = Filled(Add<TriggerAction>("BirdZone", null, "sTriggerName"))).gameObject);
            dailogWithoutTrigger intro = Dialog<dailogWithoutTrigger>(m, "01", 3); intro.isInfoOut = intro.isBoxOut = true;
            Dialog<dailogTrigger>(m, "02", 4, false);
            Dialog<dailogTrigger>(m, "03", 1, false).isNextMission = true;
            m.sLoadLevelWithoutTrigger = Loader("Cutscene2");
            Filled(walk); Filled(m);
        });
        // 0.5 s for the title, then two lines; the third line starts the walk, and 1.2 s brings
        // the player near the first node at z = 10.
        Host.Seconds(0.5f); Next(2); Host.Seconds(1.2f); // the third line walks the player to the first node
        Assert.True(m.sMailWalking.aCharacter.triggers.Count(t => t == "pushing") == 1 && player.transform.position.z > 7f);
        Next(1);

        // Dialogue 02 has four lines, so four clicks are needed to reach the one that sends the
        // bird off.
        ActionIn(m.sDailogWithoutTrigger02, player); Next(4); // its fourth line sends the bird off
        Host.Seconds(2.5f);
        Assert.True(m.sTriggerAction.gameObject.activeSelf); // the bird has landed
        ActionIn(m.sTriggerAction, player);
        // The field is capitalised differently but was still wired, because Dialog matches by
        // suffix.
        ActionIn(m.SDailogWithoutTrigger03, player); Next(1); // found: a last line, then the sneak
        Host.Seconds(3f);
        Assert.Contains("FallDown", m.sMailWalking.aCharacter.triggers);
        Assert.Equal("Cutscene2", SceneManager.GetActiveScene().name);
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void BirdWaypoint_EachLegStopsAtItsLastNode_FirstShowsTheTriggerSecondHidesIt()
    {
        BirdWaypoint bird = null;
        Host.Build(() =>
        {
            bird = Add<BirdWaypoint>("Bird"); bird.tCharacter = bird.transform; bird.fSpeedCurrent = 20f; bird.fRotateSpeed = 10f;
            bird.tWaypoint = Nodes(6); bird.goBirdTrigger01 = Hidden(Obj("BirdTrigger"));
        });
        Host.Frame();
        // Fly case 0 stops at waypoint index 3, shows the trigger, and keeps the bird at rest for
        // the next second.
        bird.StartCoroutine(bird.StartFly()); Host.Seconds(3f);
        Vector3 rest = bird.transform.position;
        Host.Seconds(1f); // it stays: no wrap back to the first node
        Assert.True(bird.iWaypointSwitch == 3 && bird.goBirdTrigger01.activeSelf && bird.transform.position == rest);

        // Fly case 1 carries on to index 5, hides the trigger again and clears isStart.
        bird.iFlyCase = 1; bird.StartCoroutine(bird.StartFly()); Host.Seconds(3f);
        Assert.True(bird.iWaypointSwitch == 5 && !bird.goBirdTrigger01.activeSelf && !bird.isStart);
        Assert.Empty(Host.errors);
    }
}
