/*
 * Covers three scene managers of chapter four, then two rules the boss fight depends on, all on
 * one shared rig. Common builds sound, a player, four touch-control pads, a pause object and a GUI
 * camera aimed at a dialogue button; Intro, Talk, Bubble, Runner, Fighter and Boss then add the
 * pieces each manager or fight reads, often assigning through dynamic because different managers
 * expose fields with the same names. The instance fields keep what Common and Fighter create so
 * Shown, Next and Act can reach them; xUnit makes a fresh instance for each test, but the static
 * SoundManager.instance survives between tests and is cleared first. Each scene test moves the
 * story on with Next clicks, Act presses and timed waits, and checks that the controls hide and
 * come back around each step.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Jobs 21 (cart repair), 22 (villagers and the old man), 23 (boss fight), then the rules the
/// boss fight rests on: the boss's hits and the throw aim.
/// </summary>
public class ChapterFourTests : GameTest
{
    /// <summary>
    /// Filled by Common, and by Fighter for the last two, before any helper that reads them runs.
    /// </summary>
    PlayerController player; GameObject[] pads; GameObject pause, button; Camera gui;
    PlayerHealth health; Player_ThrowController thrower;

    static GameObject Off(string name, Transform parent = null) { GameObject go = Obj(name, parent); go.SetActive(false); return go; }
    static Transform At(float x, float z) { Transform t = Obj("Spot").transform; t.position = new Vector3(x, 0, z); return t; }
    static Animator[] Anims(int n) { Animator[] a = new Animator[n]; for (int i = 0; i < n; i++) a[i] = Add<Animator>("Anim"); return a; }
    /// <summary>
    /// FindGameObjectsWithTag only finds active objects, so the throwable prefab kept under an
    /// inactive parent is not counted.
    /// </summary>
    static int Thrown() { return GameObject.FindGameObjectsWithTag("ThrowObject").Length; }
    /// <summary>
    /// True only when all four pads show their Image; a single hidden pad makes it false.
    /// </summary>
    bool Shown() { return System.Array.TrueForAll(pads, p => p.GetComponent<Image>().enabled); }
    /// <summary>
    /// The dialogue button sits 10 units in front of the GUI camera, so clicking at its position
    /// hits it.
    /// </summary>
    void Next() { Click(gui, button.transform.position); }
    /// <summary>
    /// The Stay is delivered after a frame with Action held and before the release, so the zone
    /// sees the button down while the player is inside; the last frame lets the release take
    /// effect.
    /// </summary>
    void Act(Component zone) { Input.SetButton("Action", true); Host.Frame(); Stay(zone, player); Input.SetButton("Action", false); Host.Frame(); }

    // Sound, the player, the touch controls and the GUI camera with its dialogue button.
    void Common()
    {
        // Resets the static sound instance, which a previous test may have set, before a new one
        // is built.
        SplashScreenManager.setLanguage = "English"; SoundManager.instance = null;
        BuildSoundManager();
        player = Add<PlayerController>("Player", null, "Player"); player.gameObject.AddComponent<CharacterController>();
        // Walk, run and turn speeds are all 10, so the player's turn towards a speaker finishes
        // within the waits below.
        player.walkSpeed = player.runSpeed = player.fTurnSpeed = 10;
        pads = new GameObject[4];
        for (int i = 0; i < 4; i++) pads[i] = Add<Image>("Pad").gameObject;
        pause = Obj("Pause"); gui = Add<Camera>("Gui"); gui.transform.position = new Vector3(0, 500, -10);
        button = Obj("Button", null, "DailogButton"); button.AddComponent<BoxCollider>(); button.transform.position = new Vector3(0, 500, 0);
    }

    /// <summary>
    /// dynamic lets one helper fill the same five fields on managers and triggers of different
    /// types.
    /// </summary>
    void Controls(dynamic o) { o.goJoystickBG = pads[0]; o.goMobileJoystick = pads[1]; o.goJumpButton = pads[2]; o.goActionbutton = pads[3]; o.goPauseMenuButton = pause; }

    // A manager's controls, fade square (black at first), title, and world camera rig if it has one.
    void Intro(dynamic m, bool rig = true)
    {
        Controls(m);
        // The square starts black, so a manager's opening wait begins from a blacked-out screen.
        m.sFadeEffects = Add<FadeEffects>("Fade"); m.sFadeEffects.squareSprite = Obj("Square"); m.sFadeEffects.squareSprite.AddComponent<tk2dSprite>().color = Color.black;
        m.sAlphaGUI = Add<AlphaGUI>("Title"); m.sAlphaGUI.tk2dTitle = m.sAlphaGUI.gameObject.AddComponent<tk2dSprite>(); m.goTitleGUI = m.sAlphaGUI.gameObject;
        if (!rig) return;
        m.sThirdPersonCamera = Add<ThirdPersonCamera>("Rig"); m.sThirdPersonCamera.target = player.transform;
        // The world camera object serves both as the rig's camera and as the manager's
        // goWorldCamera, and the static camera starts off.
        m.sThirdPersonCamera.cWorldCamera = m.goWorldCamera = Add<Camera>("World").gameObject; m.goStaticCamera = Off("Static");
    }

    // A one-line dialogue box; a scripted one starts with isInfoOut set, which the managers poll.
    T Talk<T>(string name, bool active = true) where T : MonoBehaviour
    {
        // The object's name is also passed as its third argument, matching the trigger names that
        // are set on it.
        GameObject go = Obj(name, null, name); go.SetActive(active);
        T t = go.AddComponent<T>(); dynamic d = t;
        d.cCamGUI = gui; d.dialogueBlackSquare = Obj("Black"); d.pauseButton = pause; d.goController = pads;
        d.aDailogBox = Add<Animator>("Box"); d.aCharacter = Anims(1); d.sAnimTrigger = new[] { "talk" };
        // One array serves all three text fields, so the box shows the object's name in either
        // language.
        d.sInfoTextBM = d.sInfoTextEng = d.sNameText = new[] { name };
        d.tk2dInfoText = Add<tk2dTextMesh>("Text"); d.tk2dNameText = Add<tk2dTextMesh>("Name");
        d.lmFaceMask = new LayerMask[] { 1 }; d.cFaceCamera = Add<Camera>("Face"); d.tFaceCamera = new[] { go.transform };
        // Only the scripted dialogue starts with isInfoOut set; the dialogueTrigger kind waits for
        // an Act instead.
        d.isInfoOut = t is dailogWithoutTrigger;
        return t;
    }

    dailogTriggerBubble Bubble(string name)
    {
        // sTriggerName is the bubble's own name, so an Act on it matches.
        dailogTriggerBubble b = Add<dailogTriggerBubble>(name, null, name); b.sTriggerName = name; b.sInfoText = new[] { name };
        b.aDailogBubble = Add<Animator>("Bubble"); b.tk2dInfoText = Add<tk2dTextMesh>("Text"); b.goController = pads;
        return b;
    }

    // A villager that runs to one waypoint 10 ahead, then hides.
    static NcpRun Runner(float x)
    {
        NcpRun r = Add<NcpRun>("Villager"); r.transform.position = new Vector3(x, 0, 0); r.tNpcVilliger = r.transform;
        // Speed 20 over the 10 units to its only waypoint, after which it hides.
        r.aNPCVilliger = Add<Animator>("Walk"); r.fSpeedCurrent = 20; r.fRotateSpeed = 50; r.tWaypoint = new[] { At(x, 10) };
        return r;
    }

    // The boss-fight player: hearts (one animator each: a hit at full health animates index 2), the
    // throw controller, its throw point, and the throwable prefab kept out of the scene.
    void Fighter()
    {
        // Three hearts with one animator each; the first hit at full health animates index 2.
        health = player.gameObject.AddComponent<PlayerHealth>(); health.iHeartAmount = 3; health.aHearts = Anims(3);
        health.sTriggerName = new[] { "EnemyAttack", "Heart", "Water" }; health.goHeart = new[] { Obj("H"), Obj("H"), Obj("H") };
        health.aUpin = Add<Animator>("Upin"); health.tCamera = Obj("Cam").transform; health.hitSound = new[] { Clip("Hit", 1), Clip("Ouch", 1) };
        thrower = player.gameObject.AddComponent<Player_ThrowController>(); thrower.sPlayerHealth = health; thrower.goThrowLine = Off("Line");
        // The throw point sits 2 units in front of the player, so a held object starts at z 2.
        thrower.tThrowPrefab = Obj("PrefabThrow", player.transform).transform; thrower.tThrowPrefab.localPosition = new Vector3(0, 0, 2);
        // The prefab is parented under an inactive object, so it stays out of the scene and out of
        // Thrown() while copies of it are spawned.
        SpawnThrowObject ball = Add<SpawnThrowObject>("Ball", Off("Prefabs").transform, "ThrowObject"); thrower.tThrowObject = ball.transform;
        ball.gameObject.AddComponent<BoxCollider>(); ball.fSpeedThrow = 30; ball.goThrowType = new[] { Off("Model", ball.transform) };
    }

    static EnemyNew Boss()
    {
        // The boss reacts only to contacts from objects marked ThrowObject, which the test balls
        // use.
        EnemyNew e = Add<EnemyNew>("Boss", null, "TriggerDamage"); e.gameObject.AddComponent<BoxCollider>(); e.sTriggerName = "ThrowObject";
        e.tEnemy = e.transform; e.transform.position = new Vector3(0, 0, 40); e.tEnemyObject = Obj("Model", e.transform).transform;
        // The boss starts at z 40, in front of the player, so a throw flies towards it.
        e.fSpeedMove = 5; e.fSpeedAttack = 20; e.fRotateSpeed = 5; e.iCurDistance = 5; e.aEnemy = Add<Animator>("Anim"); e.aHearts = Anims(3);
        e.goTriggerAttack = Obj("Attack", e.transform, "EnemyAttack"); e.goTriggerAttack.AddComponent<BoxCollider>();
        return e;
    }

    [Fact]
    public void Job21_RamboSpotted_WheelFound_CartFixed_FriendsTalkEndsTheScene()
    {
        cp04_scene03Manager m = null; ramboDetect spot = null; TriggerCart wheel = null, cart = null; dailogTriggerBubble b12 = null;
        Host.Build(() =>
        {
            Common();
            m = Add<cp04_scene03Manager>("Manager"); Intro(m);
            // Starts at switch 9 so that the test only covers the part from the paint drops
            // onward.
            m.iSceneSwitch = 9; // the scene as it stands at the paint drops, the earlier talks done
            spot = Add<ramboDetect>("Rambo", null, "Rambo"); spot.sTriggerName = "Rambo"; spot.aInfoOut = Add<Animator>("Info");
            // Two info characters are on and one off.
            spot.goInfoCharacter = new[] { Obj("I"), Obj("I"), Off("I") }; spot.goController = pads;
            m.sRamboDetect03 = spot; m.goDetectTrigger03 = spot.gameObject; m.goTriggerPaintDrop = new[] { Obj("Paint") };
            m.tCharacterCamera = new[] { player.transform, At(0, 0), At(0, 0), At(9, 9) };
            m.sDailogWithoutTrigger04 = Talk<dailogWithoutTrigger>("Talk04", false); m.goDailogWithoutTrigger04 = m.sDailogWithoutTrigger04.gameObject;
            m.sDailogWithTrigger03 = Talk<dailogTrigger>("Talk03"); m.sDailogWithTrigger03.sTriggerName = "Talk03"; m.goDailogWithTrigger03 = m.sDailogWithTrigger03.gameObject;
            m.sDailogTriggerbubble12 = b12 = Bubble("Bubble12"); b12.isDone = true; b12.gameObject.SetActive(false);
            // Controls are set on wheel before the copy below, so cart gets the same pads and
            // pause button.
            wheel = Add<TriggerCart>("Wheel", null, "objectQuestBox"); cart = Add<TriggerCart>("Cart", null, "objectQuestBox2"); Controls(wheel);
            wheel.specialItemJingle = Clip("Jingle", 1); wheel.goItemBox = Off("Item"); wheel.goInfo = Obj("Info"); wheel.goSpritePoof = Off("Poof");
            wheel.goDailogBubble05 = Obj("B05"); wheel.goDailogBubble10 = m.goDailogBubble10 = Off("B10"); wheel.goDailogBubble11 = Off("B11");
            wheel.goDailogBubble12 = b12.gameObject; wheel.goWheelTrigger = m.goTriggerWheel = wheel.gameObject; wheel.goWheelObject = Obj("WheelModel");
            wheel.goCartTrigger = cart.gameObject; wheel.goCartBroken = Obj("Broken"); wheel.goCartFix = Off("Fixed");
            // Every public field is copied from wheel to cart, so both triggers switch the same
            // item, bubbles, cart models and each other's objects.
            foreach (System.Reflection.FieldInfo f in typeof(TriggerCart).GetFields()) f.SetValue(cart, f.GetValue(wheel)); // the same references
            wheel.gameObject.SetActive(false); cart.gameObject.SetActive(false);
        });

        for (int i = 0; i < 120; i++) { Stay(spot, player); Host.Frame(); } // spotted after 1 s inside, the talk opens 1 s later
        // Spotting switches the rig's target to the fourth character camera, at (9, 0, 9), and
        // opens Talk04.
        Assert.True(spot.isRamboDetected && m.sThirdPersonCamera.target == m.tCharacterCamera[3] && m.sDailogWithoutTrigger04.isBoxOutNow);
        // Closes Talk04, starts Talk03 with an Act inside its trigger, then closes that, which
        // reveals the wheel and bubble 10.
        Next(); Act(m.sDailogWithTrigger03); Next();
        Assert.True(wheel.gameObject.activeSelf && m.goDailogBubble10.activeSelf);

        Act(wheel);
        // Taking the wheel shows the item box, activates the cart trigger, hides the controls and
        // plays the jingle on the sound manager.
        Assert.True(wheel.goItemBox.activeSelf && cart.gameObject.activeSelf && !Shown() && SoundManager.instance.jingleSource.clip.name == "Jingle");
        Host.Seconds(4.1f);
        // After about 4 s the item, wheel model and wheel trigger are gone, and the controls are
        // back.
        Assert.True(!wheel.goItemBox.activeSelf && !wheel.goWheelObject.activeSelf && !wheel.gameObject.activeSelf && Shown());
        Act(cart);
        // Fixing swaps the broken cart model for the fixed one and hides the controls again.
        Assert.True(cart.goCartFix.activeSelf && !cart.goCartBroken.activeSelf && !Shown());
        Host.Seconds(2.1f);
        // About 2 s later bubbles 11 and 12 appear, the cart trigger hides, and the controls
        // return.
        Assert.True(cart.goDailogBubble11.activeSelf && b12.gameObject.activeSelf && !cart.gameObject.activeSelf && Shown());

        Act(b12); Act(b12); Host.Seconds(0.5f); // the friend's last word starts the fade to black
        Assert.True(m.sFadeEffects.squareSprite.GetComponent<tk2dSprite>().color.a > 0.4f && !Shown());
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void Job22_VillagersRun_OldManTalks_FriendsLeave_TheLastTalkLoadsTheNextScene()
    {
        cp04_scene04Manager m = null; OldManTalk old = null;
        Host.Build(() =>
        {
            Common();
            m = Add<cp04_scene04Manager>("Manager"); Intro(m);
            // Eight runners start hidden along x = 0 to 35 and are shown by the manager at the
            // start of the scene.
            m.sDailogTriggerBubble = new[] { Bubble("Jarjit"), Bubble("Mei"), Bubble("Jenin") }; m.goNpcRun = new GameObject[8];
            for (int i = 0; i < 8; i++) { m.goNpcRun[i] = Runner(5 * i).gameObject; m.goNpcRun[i].SetActive(false); }
            m.sDailogWithoutTrigger01 = Talk<dailogWithoutTrigger>("Talk01"); m.goDailogWithoutTrigger01 = m.sDailogWithoutTrigger01.gameObject;

            old = Add<OldManTalk>("OldMan"); old.transform.position = new Vector3(10, 0, 0); m.sOldManTalk = old; m.goNpcOldManTalk = old.gameObject;
            // The old man stands at (10, 0, 0), so a player at the origin turning to him ends up
            // facing +x.
            old.tPlayer = player.transform; old.tOldMan = old.transform; old.fRotateSpeed = 5; old.tJenin = At(0, 0); old.tLastPositionJenin = At(3, 3);
            old.goPlayerInfo = Off("Info"); old.goDaiogBubble = Obj("Bubble"); old.goNpcObject = new[] { Off("Npc"), Off("Npc") };
            old.aDailogBubble = Add<Animator>("Bubble"); old.aInfoPlayerOut = Add<Animator>("Info");
            old.sInfoText = new[] { "Hmm", "Go home" }; old.tk2dInfoText = Add<tk2dTextMesh>("Text");
            old.sNcpRun = new[] { Runner(-5), Runner(-10), Runner(-15) }; old.tNpc = new GameObject[3];
            // The old man's three runners start disabled and are referred to by their objects.
            for (int i = 0; i < 3; i++) { old.sNcpRun[i].enabled = false; old.tNpc[i] = old.sNcpRun[i].gameObject; }
            old.sDailogWithoutTrigger02 = Talk<dailogWithoutTrigger>("Talk02", false); m.goDailogWithoutTrigger02 = old.sDailogWithoutTrigger02.gameObject;
            // Starts hidden; the manager shows him after Talk01.
            old.gameObject.SetActive(false);
            m.sDailogWithoutTrigger03 = Talk<dailogWithoutTrigger>("Talk03", false); m.goDailogWithoutTrigger03 = m.sDailogWithoutTrigger03.gameObject;
            // The load trigger starts off and loads Chapter4_05 once the last talk is closed.
            m.sLoadLevelWithoutTrigger = (m.goTriggerLoadNextScene = Off("LoadNextScene")).AddComponent<LoadLevelWithoutTrigger>(); m.sLoadLevelWithoutTrigger.sLevelName = "Chapter4_05";
        });

        Host.Seconds(3.6f); // fade in, title, the villagers run past and hide
        Assert.True(System.Array.TrueForAll(m.goNpcRun, v => !v.activeSelf) && m.sDailogWithoutTrigger01.isBoxOutNow);
        Next(); Host.Seconds(5.4f); // the old man's bubble, then the player turns to him
        // The bubble has reached its second line, the player faces +x within a dot product of
        // 0.99, and Talk02 has opened.
        Assert.True(old.tk2dInfoText.text == "Go home" && Vector3.Dot(player.transform.forward, Vector3.right) > 0.99f && old.sDailogWithoutTrigger02.isBoxOutNow);
        Next(); Host.Seconds(1.5f); // the friends run off, Jenin waits at her place
        // Exact equality: Jenin is placed at her last position rather than merely near it.
        Assert.Equal(old.tLastPositionJenin.position, old.tJenin.position);
        Assert.True(old.goNpcObject[1].activeSelf && !old.gameObject.activeSelf && Shown());
        foreach (dailogTriggerBubble b in m.sDailogTriggerBubble) { Act(b); Act(b); } // a word with each friend
        Host.Seconds(5.1f);
        Assert.True(m.sDailogWithoutTrigger03.isBoxOutNow && !m.goTriggerLoadNextScene.activeSelf);
        Next(); Host.Frame();
        // Unity's == reports a destroyed object as null, so this shows the manager went with the
        // old scene.
        Assert.True(m == null && SceneManager.GetActiveScene().name == "Chapter4_05");
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void Job23_AfterTheIntroThrownObjectsBeatTheBossAndTheNextSceneLoads()
    {
        cp04_scene05Manager m = null; EnemyNew boss = null; GameObject tap = null;
        Host.Build(() =>
        {
            Common(); Fighter(); boss = Boss();
            // No camera rig in this scene; the player and boss hearts are assigned so the manager
            // can hide and show them.
            m = Add<cp04_scene05Manager>("Manager"); Intro(m, false); m.goHeart = Obj("Hearts"); m.goHeartEnemy = Obj("BossHearts"); m.sEnemyNew = boss;
            // One tutorial page; its next button is the shared dialogue button, so Next advances
            // it.
            m.sTutorial = Add<Tutorial>("Tutorial"); m.sTutorial.cCamGUI = gui; m.sTutorial.goPage = new[] { Off("Page") };
            m.sTutorial.goNextButton = new[] { button }; m.goGeneralTutorial = m.sTutorial.gameObject;
            m.sDailogWithoutTrigger01 = Talk<dailogWithoutTrigger>("Talk01"); m.goDailogWithoutTrigger01 = m.sDailogWithoutTrigger01.gameObject;
            m.goWinCamera = Off("WinCamera"); m.goStageClear = Off("StageClear");
            m.sTapAnythere = (m.goTapAnywhere = Off("TapAnywhere")).AddComponent<TapAnywhereInGame>(); m.sTapAnythere.cCamGUI = gui; m.sTapAnythere.sFadeEffects = m.sFadeEffects;
            m.sLoadLevelWithoutTrigger = (m.goLoadCutSceneManager = Off("LoadCutScene")).AddComponent<LoadLevelWithoutTrigger>(); m.sLoadLevelWithoutTrigger.sLevelName = "Cutscene";
            // The tap target is 3 units beside the dialogue button in front of the GUI camera, so
            // clicking it does not hit Next.
            tap = Obj("Tap", null, "TriggerButton"); tap.AddComponent<BoxCollider>(); tap.transform.position = new Vector3(3, 500, 0);
        });

        Host.Seconds(3.2f);
        // After the intro, the tutorial is out and the player hearts are still hidden.
        Assert.True(m.sTutorial.isTutorialOut && !m.goHeart.activeSelf);
        Next(); Host.Frame();
        Assert.True(m.sTutorial.goPage[0].activeSelf && !boss.isStart); // the last page stays until the scene hides it
        Host.Seconds(2.3f);
        Assert.True(m.sDailogWithoutTrigger01.isBoxOutNow && !m.goGeneralTutorial.activeSelf);
        Next(); Host.Frame();
        // Closing Talk01 brings back the hearts, the pause button, the pads, and starts the boss.
        Assert.True(m.goHeart.activeSelf && m.goHeartEnemy.activeSelf && pause.activeSelf && Shown() && boss.isStart);

        // Two frames with Action held spawn one throwable on the throw point and show the aim
        // line.
        Input.SetButton("Action", true); Host.Step(2);
        SpawnThrowObject thrown = Object.FindObjectOfType<SpawnThrowObject>();
        Assert.True(player.rotateOnly && thrower.goThrowLine.activeSelf && thrown.transform.parent == thrower.tThrowPrefab);
        Input.SetButton("Action", false); Host.Seconds(0.5f);
        // Released, it leaves the throw point and has travelled past z 12 towards the boss in half
        // a second.
        Assert.True(thrown.transform.parent == null && thrown.transform.position.z > 12);
        // Both sides of the contact are delivered, so the boss counts the hit and the thrown
        // object removes itself.
        Enter(boss, thrown); Enter(thrown, boss); Host.Frame();
        Assert.True(thrown == null && boss.iHeart == 2);
        Assert.Contains("Hit", boss.aEnemy.triggers); Assert.Contains("HeartDamage", boss.aHearts[2].triggers);
        Assert.False(m.goStageClear.activeSelf);

        BoxCollider ball = Add<BoxCollider>("Ball", null, "ThrowObject"); // two more hits, each after the boss recovers
        // Each 3.1 s wait outlasts the boss's recovery, so both hits count and the hearts go from
        // 2 to 0.
        for (int i = 0; i < 2; i++) { Host.Seconds(3.1f); Enter(boss, ball); Host.Frame(); }
        Assert.True(boss.iHeart == 0 && m.goWinCamera.activeSelf && m.goStageClear.activeSelf && m.goTapAnywhere.activeSelf);
        // The tap starts a fade to black and back, and the cutscene scene loads within 2.5 s.
        Click(gui, tap.transform.position); Host.Seconds(2.5f); // black and back, then the cutscene loads
        Assert.True(m == null && SceneManager.GetActiveScene().name == "Cutscene");
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void Boss_LosesOneHeartPerThrownHit_NoneWhileRecovering_StaysDownAtZero()
    {
        EnemyNew boss = null; BoxCollider ball = null, rock = null;
        // The rock has no ThrowObject mark, so the boss should ignore it.
        Host.Build(() => { Common(); boss = Boss(); ball = Add<BoxCollider>("Ball", null, "ThrowObject"); rock = Add<BoxCollider>("Rock"); });
        Host.Frame(); boss.isStart = true;
        // a stone; a hit; a hit while recovering; one after; one more; one at zero
        float[] waits = { 0, 0, 1, 3.1f, 3.1f, 3.1f }; int[] hearts = { 3, 2, 2, 1, 0, 0 };
        for (int i = 0; i < 6; i++) { Host.Seconds(waits[i]); Enter(boss, i == 0 ? rock : ball); Host.Frame(); Assert.Equal(hearts[i], boss.iHeart); }
        // Mode 4 is the mode the boss is asserted to be left in after its last heart goes.
        Assert.Equal(4, boss.iEnemyMode);
        // Each of the three heart animators is triggered exactly once, once for each counted hit.
        Assert.All(boss.aHearts, a => Assert.Equal(new[] { "HeartDamage" }, a.triggers)); // once per hit, not once a frame
        // Three Hit triggers, one for each counted hit; the rock, the hit during recovery and the
        // hit at zero add none.
        Assert.Equal(3, boss.aEnemy.triggers.FindAll(t => t == "Hit").Count);
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void ThrowAim_OneObjectPerPress_NoNewAimWhileThrown_HitCancelsForOneSecond()
    {
        BoxCollider attack = null;
        // The attack box is tagged EnemyAttack and placed at z -50; it takes effect only when
        // Enter delivers it below.
        Host.Build(() => { Common(); Fighter(); attack = Add<BoxCollider>("Attack", null, "EnemyAttack"); attack.transform.position = new Vector3(0, 0, -50); });
        // Twenty frames of holding still spawn only one object: one per press.
        Input.SetButton("Action", true); Host.Step(20);
        Assert.True(player.rotateOnly && Thrown() == 1);
        // Releasing throws it; pressing again within 0.9 s gives no new aim and no line.
        Input.SetButton("Action", false); Host.Frame(); Input.SetButton("Action", true); Host.Seconds(0.9f);
        Assert.True(player.rotateOnly && Thrown() == 1 && !thrower.goThrowLine.activeSelf);
        Host.Seconds(0.2f); // one second after the throw, the held button aims again
        Assert.Equal(2, Thrown());
        // A hit removes both the flying and the newly held object and ends the action.
        Enter(health, attack); Host.Frame(); // a hit drops the held and the flying one
        Assert.True(Thrown() == 0 && !thrower.goThrowLine.activeSelf && !player.doAction);
        Host.Seconds(0.9f);
        Assert.Equal(0, Thrown());
        // Still holding, one new object is spawned about one second after the hit, and the hit
        // state has cleared.
        Host.Seconds(0.2f);
        Assert.True(Thrown() == 1 && !health.isHit);
        Assert.Empty(Host.errors);
    }
}
