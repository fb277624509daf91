/*
 * Builds small levels in code and checks the player controller, the box puzzle level, the
 * chest-and-dagger level, hearts and water respawn by stepping frames and reading state back. Wire
 * fills every public field a script leaves null with a new object, transform, clip, name or engine
 * component, so each test sets only the fields it cares about before calling Wire. The helpers
 * share p, set by Player, and gui, set by Gui. Player must therefore run before Puzzle, Health,
 * Water or anything else that reads p. Until steps up to 3000 frames per wait, which carries each
 * level through its sequence.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// Jobs 4, 13, 14, 30 (player, box puzzle level, chest and dagger, hearts and water), then the
// heart, checkpoint and ground/jump rules they rest on.
public class PlayerAndBoxTests : GameTest
{
    /// <summary>
    /// The dialogue button sits at TalkAt, 500 units up, away from the level. The tutorial's next
    /// button sits at NextAt, 3 units to its right.
    /// </summary>
    static readonly Vector3 TalkAt = new Vector3(0, 500, 0), NextAt = new Vector3(3, 500, 0);
    /// <summary>
    /// Box i is tagged "Box" plus colour i and its target "Target" plus colour i, so Yellow is
    /// index 0.
    /// </summary>
    static readonly string[] Colours = { "Yellow", "Green", "Purple" };
    PlayerController p;
    Camera gui;
    /// <summary>
    /// Filled by Puzzle: the first index is the puzzle number and the second is the colour index.
    /// </summary>
    questBoxTrigger[,] targets = new questBoxTrigger[3, 3];
    BoxCollider[,] boxes = new BoxCollider[3, 3];

    [Fact]
    public void Job4_PlayerFallsWalksRunsTurnsInPlaceJumpsAndActs()
    {
        ParticleSystem smoke = null;
        Host.Build(() =>
        {
            // Starts the player 1 unit above the floor's top so the first check can catch it
            // mid-fall.
            Player(new Vector3(0, 1, 0));
            SmokeParticle s = Add<SmokeParticle>("Smoke");
            smoke = s.pSmokeWalk = s.gameObject.AddComponent<ParticleSystem>();
            s.fRateMove = 10;
        });
        Host.Seconds(0.1f);
        // After 0.1 s the player must be strictly between its start and the floor. By 0.5 s it
        // must rest on the floor at y 0.
        Assert.InRange(p.transform.position.y, 0.01f, 0.99f);
        Host.Seconds(0.4f);
        IsAt(0, 0, 0);
        Assert.Equal(0f, smoke.emission.rateOverTime.constant);
        // Half stick forward for one second moves the player 2 units on z, the walk speed. The
        // walk smoke must switch from rate 0 to fRateMove 10.
        Stick(0, 0.5f); Host.Seconds(1f);
        IsAt(0, 0, 2);
        Assert.Equal(10f, smoke.emission.rateOverTime.constant);
        // Full stick right for one second moves the player 5 units on x, the run speed, and turns
        // it to face +x.
        Stick(1, 0); Host.Seconds(1f);
        IsAt(5, 0, 2);
        Near(Vector3.right, p.transform.forward);
        // With rotateOnly, the stick turns the player to face back without moving it.
        p.rotateOnly = true;
        Stick(0, -1); Host.Seconds(1f);
        IsAt(5, 0, 2);
        Near(Vector3.back, p.transform.forward);
        // One jump press, held for a frame and released for a frame, lifts the player above y 0.1.
        // One second later it is back at its spot.
        Stick(0, 0); Press("Jump");
        Assert.True(p.transform.position.y > 0.1f);
        Host.Seconds(1f);
        IsAt(5, 0, 2);
        // doAction follows the held Action button frame by frame.
        Action(true); Assert.True(p.doAction);
        Action(false); Assert.False(p.doAction);
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void Job13_BoxesPushedOntoTheirTargetsClearTheThreePuzzles()
    {
        cp01_scene01Manager m = null;
        questBoxPlayerTrigger hint = null;
        Host.Build(() =>
        {
            Sound();
            m = Add<cp01_scene01Manager>("Manager");
            Player(new Vector3(74.2f, 0, 0));
            Gui();
            m.sFadeEffects = Fade();
            // Wire is called after the fields set here, so only the still-null fields get new
            // parts.
            m.sAlphaGUI = Wire(Add<AlphaGUI>("Title"));
            m.sDailogWithoutTrigger1 = Dialogue(Obj("Dialogue1"));
            m.sDailogWithoutTrigger2 = Dialogue(m.goDailog2 = Hidden("Dialogue2"));
            m.sDailogWithoutTrigger3 = Dialogue(m.goDailog3 = Hidden("Dialogue3"));
            cameraObjective tour = m.sCameraObjective = (m.goCameraObjective = Hidden("Tour")).AddComponent<cameraObjective>();
            tour.cCamGUI = gui;
            tour.tUpin = m.tUpin = p.transform;
            tour.tIpin = m.tIpin = (m.aIpin = Add<Animator>("Ipin")).transform;
            Tutorial t = m.sTutorial = (m.goGeneralTutorial = Hidden("Tutorial")).AddComponent<Tutorial>();
            t.cCamGUI = gui;
            t.goPage = new[] { Ui("Page") };
            t.goNextButton = new[] { Box("Next", NextAt).gameObject };
            m.goPuzzle1 = Puzzle(0); m.goPuzzle2 = Puzzle(1); m.goPuzzle3 = Puzzle(2);
            hint = Add<questBoxPlayerTrigger>("Hint", m.goPuzzle1.transform);
            hint.tPlayer = p.transform; hint.tObject = boxes[0, 0].transform; hint.fDistanceMin = 2;
            m.goStageClear = Hidden("Clear"); m.goCameraWin = Hidden("WinCamera");
            (m.tRestartPos = Obj("Restart").transform).position = new Vector3(74.2f, 0, 0);
            Wire(tour); Wire(hint); Wire(m);
        });

        // Waits until the first dialogue is out on screen before any click.
        Until(() => m.sDailogWithoutTrigger1.isBoxOutNow);
        Talk(6);      // a line, the tour's three views, three more lines
        Assert.True(m.sCameraObjective.goCameraWorld.activeSelf);
        Until(() => m.sTutorial.isTutorialOut);
        Click(gui, NextAt);
        Assert.True(m.sTutorial.goPage[0].activeSelf); // the last page stays until the scene hides the tutorial
        Until(() => m.goActionbutton.GetComponent<Image>().enabled);
        Assert.False(m.goGeneralTutorial.activeSelf);

        // The yellow box, held by its X handle, pushed onto its target with the stick askew.
        Transform yellow = boxes[0, 0].transform;
        // Holding Action before touching a handle must close the hint's info prompt.
        Action(true);
        Assert.Equal("infoClose", hint.aInfoGUI.triggers.Last());
        // The player reports the yellow box's PushPullX handle as staying inside it. While Action
        // is held, the box must be parented to the player with gravity at 0.
        Stay(p, yellow.GetChild(0).GetComponent<Collider>());
        // The stick is pushed askew, yet the box is expected at (77.7, 0.5, 0): its target's x, 2
        // units past its start at 75.7, with y and z unchanged.
        Stick(0.4f, 0.3f); Host.Seconds(1f);
        Assert.True(yellow.parent == p.transform && p.gravity == 0);
        Stick(0, 0); Action(false);
        Near(new Vector3(77.7f, 0.5f, 0), yellow.position);
        // Releasing Action must hand the box back to its puzzle and set gravity to -300.
        Assert.True(yellow.parent == m.goPuzzle1.transform && p.gravity == -300);

        // talks[0] is null because puzzle 0 starts without a dialogue. Puzzles 1 and 2 start after
        // answering dialogues 2 and 3.
        dailogWithoutTrigger[] talks = { null, m.sDailogWithoutTrigger2, m.sDailogWithoutTrigger3 };
        for (int n = 0; n < 3; n++)
        {
            if (n > 0) Answer(talks[n]);
            // The manager is expected to reach iSceneSwitch 5, 8 and 11 for n = 0, 1 and 2. Each
            // of the three boxes is then reported inside its own colour's target.
            Until(() => m.iSceneSwitch == 3 * n + 5);
            for (int i = 0; i < 3; i++) Stay(targets[n, i], boxes[n, i]);
        }
        Until(() => m.goStageClear.activeSelf);
        // Stage clear turns the grid, the last puzzle and the main camera off and the win camera
        // on.
        Assert.True(!m.goGrid.activeSelf && !m.goPuzzle3.activeSelf && m.goCameraWin.activeSelf && !m.goCameraMain.activeSelf);
        Assert.Contains("WinPose", m.aUpin.triggers);
        var jingles = SoundManager.instance.jingleSource.played;
        // The rembo jingle must play exactly twice in the run, and the winning jingle at least
        // once.
        Assert.Equal(2, jingles.Count(c => c == m.remboSound));
        Assert.Contains(m.winningJingle, jingles);
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void Job14_ChestOpensAndTheDaggerOpensThePortal()
    {
        cp01_scene01Manager_02 m = null;
        questChestTrigger chest = null;
        kerisFly keris = null;
        Host.Build(() =>
        {
            Sound();
            m = Add<cp01_scene01Manager_02>("Manager");
            Player(Vector3.zero);
            Gui();
            m.sFadeEffects = Fade();
            m.sDailogWithoutTrigger1 = Dialogue(m.goDailogWithoutTrigger1 = Obj("Dialogue1"));
            m.sDailogWithoutTrigger2 = Dialogue(m.goDailogWithoutTrigger2 = Hidden("Dialogue2"));
            m.sDailogWithoutTrigger3 = Dialogue(m.goDailogWithoutTrigger3 = Hidden("Dialogue3"));
            m.sDailogWithoutTrigger4 = Dialogue(m.goDailogWithoutTrigger4 = Hidden("Dialogue4"));
            m.settingsMenu = m.statusMenu = m.creditsMenu = Hidden("Menu");
            chest = m.sQuestChestTrigger = Add<questChestTrigger>("Chest", null, "Chest");
            // The chest's trigger name matches its own tag, and its shake lasts half a second.
            chest.sTriggerName = "Chest"; chest.fShakeTimeAmount = 0.5f; chest.tCharacterupin = p.transform;
            // Wire returns the chest with tNewPosUpin filled, so its position can be set here. The
            // player is expected there, at (1, 0, 1), once control returns.
            Wire(chest).tNewPosUpin.position = new Vector3(1, 0, 1);
            keris = m.sKerisFly = Add<kerisFly>("Keris");
            // The dagger flies through three points from (0, 3, 0) down to (0, 0, 5), with every
            // speed set to 5.
            keris.tWaypoint = new[] { At(0, 3, 0), At(0, 1, 5), At(0, 0, 5) };
            keris.fSpeedAmount = keris.fSpeedAmount2 = keris.fSpeedAmount3 = 5;
            Wire(keris); Wire(m);
        });

        // Answering dialogue 1 leads to dialogue 2 with the chest already shaking, then to the
        // chest camera and dialogue 3.
        Answer(m.sDailogWithoutTrigger1);
        Until(() => m.sDailogWithoutTrigger2.isBoxOutNow);
        Assert.Contains("chestShake", chest.animTresureChest.triggers);
        Answer(m.sDailogWithoutTrigger2);
        Until(() => m.goCameraChest.activeSelf);
        Answer(m.sDailogWithoutTrigger3);
        Until(() => m.goActionbutton.GetComponent<Image>().enabled);
        Assert.True(m.goCameraMain.activeSelf && !m.goCameraChest.activeSelf);
        IsAt(1, 0, 1);

        // Action held while the player stays in the chest's zone opens the chest, and the scene
        // switch must reach 8.
        Action(true); Stay(chest, p); Action(false);
        Until(() => m.iSceneSwitch == 8);
        Assert.Contains("chestOpen", chest.animTresureChest.triggers);
        Answer(m.sDailogWithoutTrigger4);
        Assert.Contains("AnimKeris", keris.aKeris.triggers);
        Until(() => keris.isKerisDown);
        Assert.True(keris.tCamera.position.magnitude <= 0.5f, "the portal's shake drifted the camera to " + keris.tCamera.position);
        // The level ends by loading the cutscene scene.
        Until(() => SceneManager.GetActiveScene().name == "00_CutSceneManager");
        SoundManager s = SoundManager.instance;
        Assert.Contains(m.kerisSound, s.jingleSource.played);
        Assert.Contains(keris.impactSound, s.soundSource.played);
        // The room shake sound is checked as the ambience source's assigned clip, not in a played
        // list.
        Assert.Equal(m.roomShakeSound, s.ambienceSource.clip);
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void Job30_HitHealFallInTheWaterThenInstantLoss()
    {
        PlayerHealth h = null;
        SpawnPoint water = null;
        Host.Build(() => { Sound(); h = Health(); water = Water(1); });
        Host.Frame();
        // An Enemy hit at three hearts leaves two. Only aHearts[2], the heart just lost, gets
        // HeartDamage, and a sound plays.
        Touch(h, "Enemy");
        Assert.Equal(2, h.iHeart);
        Assert.Equal("HeartDamage", h.aHearts[2].triggers.Single());
        Assert.NotEmpty(SoundManager.instance.soundSource.played);
        // A Heart pickup at two hearts restores three and plays HeartHeal on aHearts[2].
        Touch(h, "Heart");
        Assert.Equal(3, h.iHeart);
        Assert.Equal("HeartHeal", h.aHearts[2].triggers.Last());

        // Half a second after entering the water, the joystick background is hidden and a splash
        // clone stands at y 0.
        Enter(water, p); Host.Seconds(0.5f);
        Exit(water, Box("Stone", Vector3.zero)); // another collider leaving does not stop the way back
        Assert.False(water.goJoystickBG.GetComponent<Image>().enabled);
        Assert.Equal(0f, GameObject.Find("Splash(Clone)").transform.position.y);
        // After 1.1 s in total, the player is at checkpoint 1, (10, 0, 0), and the joystick shows
        // again.
        Host.Seconds(0.6f); Exit(water, p);
        IsAt(10, 0, 0);
        Assert.True(water.goJoystickBG.GetComponent<Image>().enabled);

        // InstantLose empties every heart at once and disables the player.
        Touch(h, "InstantLose");
        Assert.True(h.iHeart == 0 && !p.enabled);
        Assert.Contains("triggerLose", h.aUpin.triggers);
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void Hearts_HealAtFullAddsNone_LossComesOneHitAfterTheLastHeart()
    {
        PlayerHealth h = null;
        Host.Build(() => { Sound(); h = Health(); });
        Host.Frame();
        // A heal at full health stays at three hearts and animates no heart.
        Touch(h, "Heart");
        Assert.Equal(3, h.iHeart);
        Assert.DoesNotContain(h.aHearts, a => a.triggers.Contains("HeartHeal"));
        // Three hits bring the count to 0 while the player stays enabled and isHeartZero stays
        // false. Only a fourth hit disables it.
        for (int i = 0; i < 3; i++) Touch(h, "Enemy");
        Assert.True(h.iHeart == 0 && p.enabled && !h.isHeartZero);
        Touch(h, "Enemy");
        Assert.False(p.enabled);
        Assert.Contains("triggerLose", h.aUpin.triggers);
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void SpawnPoint_CheckpointPastTheLastIsClampedToIt()
    {
        SpawnPoint water = null;
        // Checkpoint 6 is beyond the four spawn points 0 to 3. The test expects it clamped to 3,
        // the player at (30, 0, 0), and only spawn point 3 active.
        Host.Build(() => { Player(new Vector3(0, 0, 9)); water = Water(6); });
        Host.Frame(); Enter(water, p); Host.Seconds(1.1f);
        Assert.Equal(3, water.iSpawnPoint);
        IsAt(30, 0, 0);
        Assert.Equal(new[] { false, false, false, true }, water.tSpawnPoint.Select(t => t.gameObject.activeSelf));
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void Player_JumpsOnlyFromTheGround_NotHoldingABox_GrabsOnlyWhenEnabled()
    {
        BoxCollider handle = null;
        Host.Build(() => { Player(Vector3.zero); handle = Box("PushPull", Vector3.zero, "PushPullZ", Obj("Box").transform); });
        handle.isTrigger = true;
        // fRising is read just after the first jump. A second press in the air must leave the
        // vertical speed lower, not raise it.
        Host.Frame(); Press("Jump");
        float fRising = p.fVerticalSpeed;
        Press("Jump");
        Assert.True(p.fVerticalSpeed < fRising);
        // One second back on the floor, then Action is held for the grab checks.
        Host.Seconds(1f); Action(true);
        // A disabled player ignores the handle. Enabled, it sets pushPullZ and takes the handle's
        // box as a child, so the chain runs handle, box, player.
        p.enabled = false; Stay(p, handle);
        Assert.False(p.pushPullZ);
        p.enabled = true; Stay(p, handle);
        Assert.True(p.pushPullZ && handle.transform.parent.parent == p.transform);
        // Jumping while holding the box must leave y at 0.
        Press("Jump");
        Assert.Equal(0f, p.transform.position.y);
        Assert.Empty(Host.errors);
    }

    // Each unwired object, transform, engine component, clip or name field gets its own (arrays
    // four), as the scene has; objects carry an Image, as the UI's do.
    static T Wire<T>(T script) where T : Component
    {
        // Only public instance fields whose value is still null are filled, so values set earlier
        // are kept. A value-type field boxes to non-null and is skipped.
        foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            if (f.GetValue(script) != null) continue;
            Type t = f.FieldType, e = t.GetElementType();
            // A non-array field gets one part. Array fields get a new array of four elements, and
            // each element of a reference type gets a part named field plus index, for example
            // "sName0" to "sName3" for a string[].
            if (e == null) { f.SetValue(script, Part(t, f.Name)); continue; }
            Array a = Array.CreateInstance(e, 4);
            // Value-type element arrays, such as LayerMask[] or int[], are left as four default
            // values.
            for (int i = 0; i < 4 && !e.IsValueType; i++) a.SetValue(Part(e, f.Name + i), i);
            f.SetValue(script, a);
        }
        return script;
    }

    /// <summary>
    /// GameObjects come with an Image, transforms are bare, clips last 0.5 s, and strings are the
    /// field's own name. Non-script components are added on a new object. Script types and any
    /// other type return null, so Wire leaves those fields unset.
    /// </summary>
    static object Part(Type t, string name)
    {
        if (t == typeof(GameObject)) return Ui(name);
        if (t == typeof(Transform)) return Obj(name).transform;
        if (t == typeof(AudioClip)) return Clip(name, 0.5f);
        if (t == typeof(string)) return name;
        bool engine = typeof(Component).IsAssignableFrom(t) && !typeof(MonoBehaviour).IsAssignableFrom(t);
        return engine ? Obj(name).AddComponent(t) : null;
    }

    static GameObject Ui(string name) { GameObject go = Obj(name); go.AddComponent<Image>(); return go; }
    static GameObject Hidden(string name) { GameObject go = Ui(name); go.SetActive(false); return go; }
    static Transform At(float x, float y, float z) { Transform t = Obj("Point").transform; t.position = new Vector3(x, y, z); return t; }
    /// <summary>
    /// Allows 0.01 units of error, and reports the actual position when the check fails.
    /// </summary>
    static void Near(Vector3 expected, Vector3 actual) { Assert.True(Vector3.Distance(expected, actual) < 0.01f, "at " + actual); }
    void IsAt(float x, float y, float z) { Near(new Vector3(x, y, z), p.transform.position); }
    static void Stick(float h, float v) { Input.SetAxis("Horizontal", h); Input.SetAxis("Vertical", v); }
    /// <summary>
    /// Each change of the Action button is followed by one frame so the player reads the new state.
    /// </summary>
    static void Action(bool held) { Input.SetButton("Action", held); Host.Frame(); }
    void Talk(int clicks) { for (int i = 0; i < clicks; i++) Click(gui, TalkAt); }
    /// <summary>
    /// Waits for the dialogue to be out, then clicks four times, one click per entry in the
    /// four-element arrays that Wire gave it.
    /// </summary>
    void Answer(dailogWithoutTrigger d) { Until(() => d.isBoxOutNow); Talk(4); }

    /// <summary>
    /// done is checked once more after the loop, so a condition still false after 3000 frames fails
    /// the test instead of passing.
    /// </summary>
    static void Until(Func<bool> done) { for (int i = 0; i < 3000 && !done(); i++) Host.Frame(); Assert.True(done()); }

    void Touch(PlayerHealth h, string tag)
    {
        // A new collider tagged tag enters the health script at the origin and exits again, with a
        // frame after each step. Health lists Enemy, Heart and InstantLose as its trigger names.
        BoxCollider zone = Box(tag, Vector3.zero, tag);
        Enter(h, zone); Host.Frame(); Exit(h, zone); Host.Frame();
    }

    static void Sound()
    {
        BuildSoundManager();
    }

    // Upin on a wide floor whose top is at y 0.
    void Player(Vector3 at)
    {
        // The floor is 1 unit tall and centred at y -0.5, 1000 units wide on x and z.
        Box("Ground", new Vector3(0, -0.5f, 0)).size = new Vector3(1000, 1, 1000);
        p = Add<PlayerController>("Upin", null, "Player");
        p.gameObject.AddComponent<CharacterController>();
        p.transform.position = at;
        // These speeds set Job4's distances: 2 units per second walking, 5 running.
        p.walkSpeed = 2; p.runSpeed = 5; p.fTurnSpeed = 10; p.gravity = -20; p.fJumpSpeed = 6;
    }

    static BoxCollider Box(string name, Vector3 at, string tag = "Untagged", Transform parent = null)
    {
        BoxCollider b = Add<BoxCollider>(name, parent, tag);
        b.transform.position = at; return b;
    }

    void Gui()
    {
        // The GUI camera stands 10 units behind the button, so Click(gui, TalkAt) lands on it.
        Box("DailogButton", TalkAt, "DailogButton");
        gui = Add<Camera>("GuiCamera");
        gui.transform.position = TalkAt + new Vector3(0, 0, -10);
    }

    static FadeEffects Fade()
    {
        FadeEffects f = Add<FadeEffects>("Fade");
        (f.squareSprite = Obj("Square")).AddComponent<tk2dSprite>();
        return f;
    }

    // Four lines, stepped by the GUI camera's dialogue button.
    dailogWithoutTrigger Dialogue(GameObject go)
    {
        dailogWithoutTrigger d = go.AddComponent<dailogWithoutTrigger>();
        d.cCamGUI = gui;
        // isInfoOut is set before Wire, so Wire leaves it as it is.
        d.isInfoOut = true;
        return Wire(d);
    }

    // Three boxes with push-pull handles along X, 2 units before their targets.
    GameObject Puzzle(int n)
    {
        GameObject root = Obj("Puzzle");
        // Only puzzle 0 starts active; puzzles 1 and 2 wait for the manager to show them.
        root.SetActive(n == 0);
        for (int i = 0; i < 3; i++)
        {
            // Boxes stand at x 75.7 and z 0, 3 and 6, each tagged with its colour and parented to
            // the puzzle root.
            BoxCollider box = boxes[n, i] = Box("Box", new Vector3(75.7f, 0.5f, 3 * i), "Box" + Colours[i], root.transform);
            box.gameObject.AddComponent<questBosParent>().tParentGO = root.transform;
            // Each box's trigger child at the box's own position is its PushPullX handle, the one
            // Job13 hands to the player.
            Box("PushPull", box.transform.position, "PushPullX", box.transform).isTrigger = true;
        }
        for (int i = 0; i < 3; i++)
        {
            questBoxTrigger t = targets[n, i] = Add<questBoxTrigger>("Target", root.transform, "Target" + Colours[i]);
            // Targets stand 2 units further along x than their boxes, at the same z.
            t.transform.position = new Vector3(77.7f, 0.5f, 3 * i);
            t.tPlayer = p.transform;
            // Every target receives all three target tags and all three box tags, indexed by
            // colour.
            t.sTriggerName = Colours.Select(c => "Target" + c).ToArray();
            t.sTriggerObjectName = Colours.Select(c => "Box" + c).ToArray();
            t.fTimePuzzleCompleteAmount = 1;
            Wire(t);
        }
        return root;
    }

    // One heart animator per heart: a hit at full health animates aHearts[2].
    PlayerHealth Health()
    {
        Player(Vector3.zero);
        // Health sits on the player object that Player created, along with its floor.
        PlayerHealth h = p.gameObject.AddComponent<PlayerHealth>();
        h.sTriggerName = new[] { "Enemy", "Heart", "InstantLose" };
        h.iHeartAmount = 3;
        // Three animators, one per heart, in the order hearts are lost from index 2 down.
        h.aHearts = Enumerable.Range(0, 3).Select(i => Obj("Heart" + i).AddComponent<Animator>()).ToArray();
        h.isShow = true;
        return Wire(h);
    }

    SpawnPoint Water(int checkpoint)
    {
        SpawnPoint s = Add<SpawnPoint>("Water");
        s.tPlayer = p.transform;
        s.goSplash = Obj("Splash");
        Wire(s);
        // Wire made tSpawnPoint four transforms. They are placed at x 0, 10, 20 and 30, so
        // checkpoint i is at (10i, 0, 0).
        for (int i = 0; i < 4; i++) s.tSpawnPoint[i].position = new Vector3(10 * i, 0, 0);
        // The checkpoint is set after Wire. Water(6) passes an index beyond the last one, 3.
        s.iSpawnPoint = checkpoint;
        return s;
    }
}
