/*
 * Plays three chapter scenes end to end (the box bridge, the friends' gathering and the poster
 * mini-game), then checks the box, bridge and poster rules on their own. Each test builds its
 * scene inside Host.Build, drives it with trigger messages, held buttons and clicks through the
 * GUI camera, and asserts on the scripts' public fields, the sounds played, the saved best time
 * and the loaded scene. Fill uses reflection to give each public field that is still null a
 * default, and S, Talk and Manager build on it, so a scene sets by hand only what its test relies
 * on. Common sets the player, pads, pause button and GUI camera that Fill hands out, so every
 * scene built with Fill calls Common first.
 */
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>Jobs 18 (bridge level), 19 (friends gather), 20 (poster mini-game) and their rules.</summary>
public class BridgeFriendsPosterTests : GameTest
{
    /// <summary>
    /// Handed out by Fill to fields of matching names, and set afresh by Common for each scene.
    /// </summary>
    PlayerController player;
    GameObject[] pads;
    GameObject pause, talkButton;
    Camera gui;
    /// <summary>
    /// Kept in step with pads: a field named like the k-th entry gets pads[k].
    /// </summary>
    static readonly string[] padNames = { "goJoystickBG", "goMobileJoystick", "goJumpButton", "goActionbutton" };

    // Wires what a test leaves unwired: controls, pause and GUI camera by name, the rest fresh.
    T Fill<T>(T c) where T : Component
    {
        // GetFields() with no flags returns only public fields, so private ones stay as the
        // component sets them.
        foreach (FieldInfo f in c.GetType().GetFields())
        {
            Type t = f.FieldType; string n = f.Name; object v = null; int k = Array.IndexOf(padNames, n);
            // Fields already set are kept, and value-type fields box to a non-null value, so only
            // reference fields that are still null are filled.
            if (f.GetValue(c) != null) continue;
            // Name rules come before type rules, so goController gets the whole pads array and
            // cCamGUI the GUI camera. Each GameObject or Transform field gets its own inactive
            // object named after the field.
            if (k >= 0) v = pads[k];
            else if (t == typeof(Transform[])) v = new[] { P(), P(), P(), P() };
            else if (n == "goController") v = pads;
            else if (n == "goPauseMenuButton" || n == "pauseButton") v = pause;
            else if (n == "cCamGUI") v = gui;
            else if (t == typeof(GameObject)) v = Off(n);
            else if (t == typeof(Transform)) v = Off(n).transform;
            else if (t == typeof(GameObject[])) v = new GameObject[0];
            else if (t == typeof(AudioClip)) v = Clip(n, 0.1f);
            else if (t == typeof(dailogTrigger) || t == typeof(dailogWithoutTrigger) || t == typeof(dailogTriggerBubble)) v = Talk(t);
            else if (t == typeof(triggerCollider)) v = S<triggerCollider>();
            else if (t.IsSubclassOf(typeof(Behaviour)) && !t.IsSubclassOf(typeof(MonoBehaviour))) v = Obj(n).AddComponent(t);
            // v stays null for strings, value types and MonoBehaviour fields not matched above,
            // which leaves them unset; a Behaviour that is not a MonoBehaviour, such as a Camera,
            // goes on a fresh object named after the field.
            if (v != null) f.SetValue(c, v);
        }
        return c;
    }

    // A script on its own trigger-zone object.
    T S<T>(bool active = true, string tag = "Untagged") where T : Component
    {
        // Fill runs before the object is switched off, so a zone built inactive is still wired.
        T c = Fill(Add<T>(typeof(T).Name, null, tag));
        // As a trigger, the zone is skipped by CharacterController.Move, though Physics.Raycast
        // still hits it.
        c.gameObject.AddComponent<BoxCollider>().isTrigger = true; c.gameObject.SetActive(active);
        return c;
    }

    // A one-line dialogue box or speech bubble.
    Component Talk(Type type)
    {
        // The object is tagged Talk, the same name given below as the trigger name.
        dynamic d = Fill(Obj("Talk", null, "Talk").AddComponent(type));
        if (d is dailogTriggerBubble) { d.sTriggerName = "Talk"; d.sInfoText = new[] { "Hey" }; return d; }
        d.aCharacter = new Animator[] { d.aDailogBox };
        // The four text fields share one array with a single entry, so each box says one line.
        d.sInfoTextBM = d.sInfoTextEng = d.sNameText = d.sAnimTrigger = new[] { "Hi" }; d.lmFaceMask = new LayerMask[1];
        // A dailogTrigger waits for a Talk trigger; a dailogWithoutTrigger starts with isInfoOut
        // set instead.
        if (d is dailogTrigger) d.sTriggerName = "Talk"; else d.isInfoOut = true;
        return d;
    }

    static GameObject Off(string name, Transform parent = null) { GameObject go = Obj(name, parent); go.SetActive(false); return go; }
    static Transform P(float x = 0, float z = 0) { Transform t = Obj("Spot").transform; t.position = new Vector3(x, 0, z); return t; }
    /// <summary>
    /// At y 500 a button sits in front of the GUI camera, which Common places at (0, 500, -10), far
    /// above the level; its BoxCollider is the only shape Physics.Raycast can hit.
    /// </summary>
    static GameObject Button(string tag, float x) { GameObject b = Obj(tag, null, tag); b.transform.position = new Vector3(x, 500, 0); b.AddComponent<BoxCollider>(); return b; }

    // Player, controls, sound, GUI camera and dialogue button (high above the level).
    void Common()
    {
        // These statics would otherwise keep values from an earlier test in the same process.
        SoundManager.instance = null; SplashScreenManager.setLanguage = "English"; triggerObjects.isClose = false;
        // The CharacterController lets the player land on the tops of solid boxes when moved.
        player = Add<PlayerController>("Player", null, "Player"); player.gameObject.AddComponent<CharacterController>();
        pads = new GameObject[4];
        // Each pad gets an Image, so the tests can read whether the controls are shown.
        for (int i = 0; i < 4; i++) { pads[i] = Obj("Pad"); pads[i].AddComponent<Image>(); }
        pause = Obj("Pause"); talkButton = Button("DailogButton", 0); S<SoundManager>();
        gui = Add<Camera>("GuiCamera"); gui.transform.position = new Vector3(0, 500, -10);
    }

    // A chapter manager with its fade square, title and follow camera.
    T Manager<T>() where T : MonoBehaviour
    {
        dynamic m = S<T>();
        FadeEffects f = m.sFadeEffects = Add<FadeEffects>("Fade");
        f.squareSprite = Obj("Square"); f.squareSprite.AddComponent<tk2dSprite>(); f.fFadeSpeed = 5;
        m.sAlphaGUI = S<AlphaGUI>(); m.sAlphaGUI.fAlphaSpeed = 5;
        ThirdPersonCamera c = m.sThirdPersonCamera = S<ThirdPersonCamera>();
        // Fill made cWorldCamera an inactive GameObject; here it gets a Camera, and the camera
        // follows the player.
        c.target = player.transform; c.cWorldCamera.AddComponent<Camera>();
        // Every level change in these tests goes to Next, which the final asserts check.
        m.sLoadLevelWithoutTrigger = S<LoadLevelWithoutTrigger>(); m.sLoadLevelWithoutTrigger.sLevelName = "Next";
        return m;
    }

    static BoxFallFloat Box()
    {
        // The box starts at y 2 and falls only into a collider tagged Water; with fSinkDepth 1,
        // the last test finds its lowest point between -1.2 and -1.
        BoxFallFloat b = Add<BoxFallFloat>("Box"); b.transform.position = Vector3.up * 2;
        b.sTriggerName = "Water"; b.fSinkDepth = 1; b.fFallSpeed = 10; b.fFloatSpeed = 5;
        return b;
    }

    // Action held for one frame: during a Stay (ActIn) or after an Enter (Act).
    void ActIn(Component trigger)
    {
        Input.SetButton("Action", true); Host.Frame(); Stay(trigger, player);
        // The release frame empties the held set, so the next ActIn counts as a new press rather
        // than a held button.
        Input.SetButton("Action", false); Host.Frame();
    }

    void Act(Component trigger) { Enter(trigger, player); Press("Action"); }
    /// <summary>
    /// Waits two steps, then clicks the dialogue button through the GUI camera to move a dialogue
    /// on.
    /// </summary>
    void Next() { Host.Step(2); Click(gui, talkButton.transform.position); }

    [Fact]
    public void Job18_BridgeLevelRunsFromTheBoxToTheCutscene()
    {
        cp02_scene04Manager m = null;
        Host.Build(() =>
        {
            Common();
            m = Manager<cp02_scene04Manager>();
            // The spawn point is tagged Water, the box's trigger name, so entering the box into it
            // starts the fall.
            m.sSpawnPoint = S<SpawnPoint>(true, "Water"); m.sBoxFallFloat = Box();
            m.sBoxBridgeManager = S<BoxBridgeManager>(); m.sBoxBridgeManager.sBoxFallFloat = new[] { Box(), Box() };
            var plate = m.sPlayerTriggerPlate = S<PlayerTriggerPlate>();
            plate.sBoxBridgeManager = m.sBoxBridgeManager; plate.tBridgePositionEnd.position = Vector3.up * 5; plate.fBridgeSpeed = 0.1f;
            m.goDailogBubble00_1 = m.sDailogTriggerBubble00_1.gameObject;
            m.goDailogWithTrigger02 = m.sDailogTrigger.gameObject; m.goDailogWithTrigger02.SetActive(false); m.sDailogTrigger.isNextMission = true;
            // The firecracker pickup starts inactive; the test reaches it later through
            // web.sGetFireCracker.
            var fire = S<GetFireCracker>(false); m.goTriggerFireCracker = fire.gameObject;
            var web = m.sSpiderWeb = S<SpiderWeb>(); m.goTriggerSpiderWeb = web.gameObject;
            web.goWeb.AddComponent<MeshRenderer>(); web.fAlphaSpeed = 2; web.sGetFireCracker = fire;
            var sw = m.sBridgeSwitch = S<BridgeSwitch>(false); sw.sLeverSwitch = m.sLeverSwitch = S<LeverSwitch>(); m.goTriggerLever = sw.gameObject;
            var st = m.sTriggerStair = S<TriggerStair>(); m.goTriggerStair = st.gameObject; st.sFadeEffects = m.sFadeEffects; st.tPosBelalang = P(9, 9);
        });
        Enter(m.sBoxFallFloat, m.sSpawnPoint); Host.Seconds(2f); // the box falls in and floats
        Assert.Equal(1, m.sSpawnPoint.iSpawnPointNumber);
        Stay(m.sTriggerCollider01, player); Host.Seconds(1.1f); Next();
        Stay(m.sPlayerTriggerPlate, player); Host.Frame(); Exit(m.sPlayerTriggerPlate, player);
        // Each bridge box drops into the same water-tagged spawn point.
        foreach (BoxFallFloat b in m.sBoxBridgeManager.sBoxFallFloat) Enter(b, m.sSpawnPoint);
        Host.Seconds(1f); // the bridge of boxes is done
        Assert.True(m.goDailogBubble07.activeSelf);
        Stay(m.sTriggerCollider03, player); Host.Seconds(1.1f); Next();
        Assert.Equal(3, m.sSpawnPoint.iSpawnPointNumber);
        var web = m.sSpiderWeb;
        // Taking the firecracker and then walking into the web shows the firecracker prompt one
        // frame later.
        Act(web.sGetFireCracker); Enter(web, player); Host.Frame();
        Assert.True(web.tTriggerbubble01.gameObject.activeSelf); // the firecracker prompt
        ActIn(m.sDailogTriggerBubble00_1); ActIn(m.sDailogTriggerBubble00_1);
        Host.Frame(); ActIn(m.sDailogTrigger); Next();
        Host.Seconds(2f); // shot, fire, web burns away
        // Sounds four to six in play order: two slingshot shots, then fire.
        Assert.Equal(new[] { web.acShootSlingShot, web.acShootSlingShot, web.acFire }, SoundManager.instance.soundSource.played.GetRange(3, 3));
        Assert.False(web.gameObject.activeSelf);
        // The lever is taken first, then installed at the bridge switch.
        Act(m.sLeverSwitch); Act(m.sBridgeSwitch);
        Assert.True(m.sBridgeSwitch.goLeverInstall.activeSelf);
        ActIn(m.sTriggerStair); Host.Seconds(1f);
        // tBelalang ends on the spot given as tPosBelalang, (9, 0, 9).
        Assert.Equal(m.sTriggerStair.tPosBelalang.position, m.sTriggerStair.tBelalang.position);
        Next(); Host.Step(3);
        Assert.Equal("Next", SceneManager.GetActiveScene().name);
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void Job19_FriendsWalkToTheirSpotsThenTheTalksLeadToTheCutscene()
    {
        cp04_scene01Manager m = null;
        Host.Build(() =>
        {
            Common();
            m = Manager<cp04_scene01Manager>();
            var w = m.sPlayerToMovePos = S<PlayerMoveToPos>(false); m.goPlayerMoveToPos = w.gameObject;
            // The four friends start on the x axis and share one path of two spots, z 30 and then
            // z 25, so each one ends at (3, 0, 25).
            w.tBelalang = P(0); w.tMail = P(2); w.tFizi = P(4); w.tSusanti = P(6);
            w.tPosBelalang = w.tPosMail = w.tPosFizi = w.tPosSusanti = new[] { P(3, 30), P(3, 25) };
            // Mail starts turned by 90 degrees; a walk speed of 30 lets the group reach its spots
            // within the 4 seconds waited below.
            w.tMail.rotation = Quaternion.Euler(0, 90, 0); w.fWalkSpeed = 30; w.fRotateSpeed = 10;
        });
        var g = m.sPlayerToMovePos;
        Host.Seconds(1f); Next(); // the opening dialogue
        Host.Seconds(4f); // the group turns, walks, gathers
        // The walk is over once the mover's object is inactive.
        Assert.False(g.gameObject.activeSelf);
        Assert.Contains("animWalk", g.aMail.triggers);
        Assert.Equal(g.tPosFizi[1].position, g.tFizi.position);
        Assert.True(pads[0].GetComponent<Image>().enabled);
        // Each friend: a press in its talk zone, then the dialogue button.
        foreach (var t in new[] { m.sDailogWithTrigger01, m.sDailogWithTrigger02, m.sDailogWithTrigger03, m.sDailogWithTrigger04 }) { ActIn(t); Next(); }
        Host.Seconds(5.2f); // all four talked to
        Assert.True(m.sDailogWithoutTrigger02.isBoxOutNow && !m.goLoadCutSceneManager.activeSelf);
        Next(); Host.Frame(); // the closing talk ends, the cutscene scene loads
        // m compares equal to null once Next has replaced the scene it lived in.
        Assert.True(m == null && SceneManager.GetActiveScene().name == "Next");
        Assert.Empty(Host.errors);
    }

    // The pop effect is a prefab: kept under an inactive holder, out of the scene.
    Manager_Poster PosterGame(int n, bool tutorial)
    {
        Manager_Poster mp = S<Manager_Poster>();
        mp.goNumber = new[] { Off("3"), Off("2"), Off("1") };
        Tutorial tut = mp.sTutorial = S<Tutorial>();
        // With a tutorial there is one page and a Next button at x -3, which is clicked later
        // through the GUI camera.
        if (tutorial) { tut.goPage = new[] { Off("Page") }; tut.goNextButton = new[] { Button("Next", -3) }; }
        Poster_Effect fx = Add<Poster_Effect>("PosterFx", Off("Prefabs").transform);
        fx.tPosterFx01 = (fx.tk2dPosterFx01 = Add<tk2dSprite>("Fx1", fx.transform)).transform;
        fx.tPosterFx02 = (fx.tk2dPosterFx02 = Add<tk2dSprite>("Fx2", fx.transform)).transform;
        fx.tPosterFx01.localScale = fx.tPosterFx02.localScale = Vector3.one * 0.1f;
        fx.fTimeAmountFX01 = fx.fTimeAmountFX02 = fx.fFadeAmount = 1;
        mp.sPosterMiniGame = new Poster_Change[n];
        // Every poster points at the effect prefab and the manager; the game's clone of that
        // prefab is later found as PosterFx(Clone).
        for (int i = 0; i < n; i++) { var p = mp.sPosterMiniGame[i] = S<Poster_Change>(); p.tPosterFx = fx.transform; p.sManager_Poster = mp; }
        return mp;
    }

    [Fact]
    public void Job20_PosterGameIsPlayedTimedAndTheLevelGoesOn()
    {
        cp04_scene02Manager m = null;
        Host.Build(() =>
        {
            Common();
            m = Manager<cp04_scene02Manager>();
            m.sManagePoster = PosterGame(2, true);
            m.goDailogWithTrigger05_2 = m.sDailogWithTrigger05_2.gameObject; m.goDailogWithTrigger05_2.SetActive(false); m.sDailogWithTrigger05_2.isNextMission = true;
            m.sTeleportLevel = S<TeleportLevel>(false, "Portal"); m.sTeleportLevel.sTriggerName = "Portal"; m.goLoadPortal = m.sTeleportLevel.gameObject;
            m.sTapAnythere = S<TapAnywhereInGame>(); m.sTapAnythere.sFadeEffects = m.sFadeEffects;
            // The click for tapping anywhere aims at this button's position, (3, 500, 0).
            Button("TriggerButton", 3);
        });
        var mp = m.sManagePoster;
        Host.Seconds(1f); Next(); // the opening dialogue
        Poster_Change poster = mp.sPosterMiniGame[0];
        Act(poster); // a look through the poster camera
        // While looking, the poster camera is on and the controls are hidden.
        Assert.True(poster.tCameraPoster.gameObject.activeSelf && !pads[0].GetComponent<Image>().enabled);
        Exit(poster, talkButton.transform); Press("Action"); // another collider leaving; the next press comes back
        Assert.True(poster.goCameraPlayer.activeSelf && pads[0].GetComponent<Image>().enabled);
        Exit(poster, player);
        ActIn(m.sDailogWithTrigger05); Next(); // the talk that opens the portal
        Host.Frame(); ActIn(m.sTeleportLevel); Host.Seconds(1f);
        Click(gui, mp.sTutorial.goNextButton[0].transform.position);
        Host.Seconds(5.5f); // ready, 3, 2, 1, go
        foreach (Poster_Change p in mp.sPosterMiniGame) Act(p);
        // Two posters counted, shown as two digits.
        Assert.Equal("02", mp.tk2dPoster.shownText);
        Assert.NotNull(GameObject.Find("PosterFx(Clone)"));
        Assert.InRange(PlayerPrefs.GetFloat("FinalTimer"), 1f, 2f);
        Host.Seconds(3f);
        // The effect clone is gone within 3 seconds.
        Assert.Null(GameObject.Find("PosterFx(Clone)"));
        Assert.True(m.goStageClear.activeSelf);
        Click(gui, new Vector3(3, 500, 0)); Host.Seconds(1f); // tap anywhere, back in game
        Assert.True(m.sTapAnythere.isLoadBackInGame);
        ActIn(m.sDailogWithTrigger05_2); Next(); Host.Step(2);
        Assert.Equal("Next", SceneManager.GetActiveScene().name);
        Assert.Empty(Host.errors);
    }

    // Only water drops a box: it sinks, floats up to the water line and stays; the bridge counts only while enabled.
    [Fact]
    public void BoxFallsOnlyIntoWaterAndTheBridgeCountsOnlyWhileEnabled()
    {
        BoxBridgeManager bridge = null; Collider water = null, ground = null;
        Host.Build(() =>
        {
            bridge = Add<BoxBridgeManager>("Bridge"); bridge.sBoxFallFloat = new[] { Box(), Box() };
            water = Add<BoxCollider>("Water", null, "Water"); ground = Add<BoxCollider>("Ground");
        });
        BoxFallFloat box = bridge.sBoxFallFloat[0];
        // Ground is untagged, so the box stays at switch 0.
        Enter(box, ground); Host.Step(5);
        Assert.Equal(0, box.iBoxFallSwitch);
        Enter(box, water);
        // lowest starts at the box's height of 2; states records a value only when it changes, so
        // a run going 1, 1, 2, 3 reads 123.
        string states = ""; float lowest = 2f;
        for (int i = 0; i < 60; i++)
        {
            Host.Frame(); lowest = Math.Min(lowest, box.transform.position.y);
            if (!states.EndsWith("" + box.iBoxFallSwitch)) states += box.iBoxFallSwitch;
        }
        Assert.Equal("123", states);
        Assert.InRange(lowest, -1.2f, -1f);
        // A second entry into the water doesn't drop the box again, and the count stays at one.
        Enter(box, water); Host.Step(10);
        Assert.Equal(Vector3.zero, box.transform.position);
        Assert.Equal(1, bridge.iPuzzleNumber);
        // While the bridge is disabled the second box is not counted; one frame after it is
        // enabled again, the bridge is done.
        bridge.enabled = false;
        Enter(bridge.sBoxFallFloat[1], water); Host.Seconds(1f);
        Assert.Equal(1, bridge.iPuzzleNumber);
        Assert.False(bridge.isBridgeDone);
        bridge.enabled = true; Host.Frame();
        Assert.True(bridge.isBridgeDone);
    }

    // A held press counts once; the last poster ends the game; its time is kept if it is the best.
    [Theory]
    [InlineData(0f, true)]
    [InlineData(100f, true)]
    [InlineData(0.5f, false)]
    public void PosterCountsOnceEachAndABetterTimeReplacesTheBest(float record, bool replaced)
    {
        Manager_Poster mp = null;
        // Set before Build, so the game sees it as the old record: 0 and 100 give way to a run of
        // 1 to 2 seconds, and 0.5 does not.
        PlayerPrefs.SetFloat("FinalTimer", record);
        Host.Build(() => { Common(); mp = PosterGame(2, false); });
        // Starts the game directly, with no tutorial, and waits through the countdown.
        mp.isPosterMiniGame = true; Host.Seconds(5.5f);
        Enter(mp.sPosterMiniGame[0], player);
        // Holding Action for three steps still counts one poster.
        Input.SetButton("Action", true); Host.Step(3); Input.SetButton("Action", false); Host.Frame();
        Assert.Equal(1, mp.iPosterCount);
        Assert.False(mp.isPosterDone);
        Act(mp.sPosterMiniGame[1]);
        Assert.True(mp.isPosterDone);
        if (replaced) Assert.InRange(PlayerPrefs.GetFloat("FinalTimer"), 1f, 2f);
        else Assert.Equal(record, PlayerPrefs.GetFloat("FinalTimer"));
    }
}
