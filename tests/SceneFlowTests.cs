/*
 * Tests that drive the game's scene scripts frame by frame through a simulated host. Each test
 * first wires a scene inside `Host.Build`, then advances time with `Host.Frame`, `Host.Step`,
 * `Host.Seconds` or `Until`, and checks object states, loaded scenes and played sounds. The
 * builder helpers share the static `gui` camera and place every button at `At`, so `Click(gui,
 * At)` presses whichever button is active at that moment. Each test ends by checking that
 * `Host.errors` is empty.
 */
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// Jobs 11, 12, 24, 25, 28, then the fade and tutorial page rules they rest on.
public class SceneFlowTests : GameTest
{
    /// <summary>
    /// `Button` places every button here, and `Gui` puts the camera 10 units behind it along -z, so
    /// a click at this point reaches the active button.
    /// </summary>
    static readonly Vector3 At = new Vector3(1000f, 0f, 0f); // where the GUI camera's buttons sit
    /// <summary>
    /// `Gui` or `Base` assigns this, and `Pages` and `Dialogue` read it, so it must be set earlier
    /// in the same `Build`.
    /// </summary>
    static Camera gui;

    [Fact]
    public void Job11_Scene03_FadeTitleTutorialThenControls()
    {
        // Declared outside the lambda so that `Build` can assign it and the assertions after it
        // can read it.
        Scene03Manager m = null;
        Host.Build(() =>
        {
            gui = Gui();
            Controls(m = Add<Scene03Manager>("Scene03Manager"));
            // `Fade(1f)` starts the screen fully black.
            m.sFadeEffects = Fade(1f); m.sAlphaGUI = Title(0.7f); // steps that do not divide 1
            m.sTutorial = Pages(m.goGeneralTutorial = Obj("GeneralTutorial"));
        });
        // Scene03Manager starts no fade itself: its scene opens from black and fades in.
        m.sFadeEffects.StartCoroutine(m.sFadeEffects.FadeSprite(1));
        // After a single frame the title has not begun, so its `iAlpha` stage is still 0.
        Host.Frame();
        Assert.Equal(0, m.sAlphaGUI.iAlpha);
        Until(() => m.sTutorial.isTutorialOut);
        // `Title` sets `cColor1` to `Color.clear`, so an alpha of exactly 0 shows the title
        // reached its colour with no overshoot.
        Assert.True(m.sAlphaGUI.iAlpha == 2 && m.sAlphaGUI.tk2dTitle.color.a == 0f);
        Host.Frame();
        // The first page appears only one frame after `isTutorialOut` turns true.
        Assert.True(On(m.sTutorial.goPage[0]));
        // Both pages put their next button at `At`. The first tap turns to page 1 and the second
        // ends the tutorial, as the tutorial test below shows.
        Click(gui, At); Click(gui, At);
        // Just after the last tap, the tutorial and its last page are still on and the jump button
        // is not yet shown.
        Assert.True(On(m.goGeneralTutorial) && On(m.sTutorial.goPage[1]) && !Shown(m.goJumpButton));
        // The controls come back later, and by then the tutorial object has been switched off.
        Until(() => Shown(m.goJumpButton));
        Assert.False(On(m.goGeneralTutorial));
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void Job12_TapFadesOutAndBack_KerisAndLoaderLoadScenes()
    {
        TapAnywhereInGame tap = null; kerisFly k = null;
        Host.Build(() =>
        {
            // `Base` must run before the tap is wired, because it sets `gui`.
            Base(); Button("Tap", "TriggerButton");
            tap = Add<TapAnywhereInGame>("Tap");
            // `Fade(0f)` starts clear, so a tap has to fade fully out and then back in.
            tap.cCamGUI = gui; tap.sFadeEffects = Fade(0f); tap.loadLevelButtonSound = Clip("Tap", 0.2f);
            k = Add<kerisFly>("KerisFly");
            // Each `Ts(1)[0]` makes a separate transform. The dagger starts 10 units up.
            k.tWaypoint = Ts(3); k.tKeris = Ts(1)[0]; k.tCamera = Ts(1)[0]; k.tKeris.position = Vector3.up * 10f;
            k.fSpeedAmount3 = 2f; k.impactSound = Clip("Impact", 1f);
            // `goFadeToBlack` starts off, so its activation can be awaited.
            Fill(k).goFadeToBlack.SetActive(false);
        });
        Click(gui, At);
        float peak = 0f;
        // `peak` keeps the highest alpha seen on any frame, so a value of 1 proves the screen went
        // fully black before it cleared again.
        Until(() => { peak = Math.Max(peak, Alpha(tap.sFadeEffects)); return tap.isLoadBackInGame; });
        Assert.True(peak == 1f && Alpha(tap.sFadeEffects) == 0f);

        k.isKerisDown = true; // the portal stage is over: the dagger drops
        Until(() => On(k.goFadeToBlack));
        // The cut scene loads between 2.9 and 3.1 seconds after the fade to black appears.
        Host.Seconds(2.9f);
        Assert.Empty(SceneManager.loaded);
        Host.Seconds(0.2f);
        Assert.Equal(new[] { "00_CutSceneManager" }, SceneManager.loaded);
        // `Single` requires the impact clip to have played exactly once.
        Assert.Single(SoundManager.instance.soundSource.played, c => c == k.impactSound);

        LoadLevelWithoutTrigger load = null;
        // A second `Build` adds the loader to the same world, so the loaded list keeps the cut
        // scene ahead of the new one.
        Host.Build(() => { load = Add<LoadLevelWithoutTrigger>("Load"); load.sLevelName = "Chapter1_01"; });
        load.isSceneLoader = true;
        Host.Frame();
        // One frame after `isSceneLoader` is set is enough to load the level.
        Assert.Equal(new[] { "00_CutSceneManager", "Chapter1_01" }, SceneManager.loaded);
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void Job24_HideAndSeek_RamboSpottedRunsAndIsFound()
    {
        scene02Manager.isChickenDialogueFinished = true; // a return visit: no intro title and dialogue
        // The English text arrays apply for this test.
        SplashScreenManager.setLanguage = "English";
        scene02Manager m = null; PlayerController p = null; ramboHideSeek r = null; HintManager h = null;
        Host.Build(() =>
        {
            // `Manager` wires the player, the controls, a fade from black, the detect zone and the
            // cameras.
            GameObject[] controls = Manager(out m, out p);
            m.goDailogWithoutTrigger01 = (m.sDailogWithoutTrigger01 = Dialogue(Add<dailogWithoutTrigger>("Dailog01"), controls)).gameObject;
            // Hidden so that the detection sequence has to switch it on.
            m.goDailogWithoutTrigger01.SetActive(false);
            r = m.sRamboHideAndSeek = Add<ramboHideSeek>("RamboTrigger", null, "RamboHide");
            // The NPC and the smoke share a single transform.
            r.sTriggerName = "RamboHide"; r.tTriggerRambo = r.transform; r.tNpcRembo = r.tSmokeJump = Ts(1)[0];
            // Waypoint 1 is moved 20 units along x so that the run covers a real distance.
            r.tWaypoint = Ts(3); r.tWaypoint[1].position = Vector3.right * 20f;
            r.iWaypointSwitchFinal = 1; r.fWait = 0.5f; r.fSpeedCurrent = 20f; r.fRotateSpeed = 50f;
            // `goNextScene` starts off so that its activation marks the end of the game.
            Fill(r); Fill(m).goNextScene.SetActive(false);
            (h = Add<HintManager>("HintManager")).goHint = Objs(3, true);
        });
        // Two frames are enough for the jump button and the hint button to appear.
        Host.Step(2);
        Assert.True(Shown(m.goJumpButton) && On(m.hintButton));
        // Spotting needs the player to stay in the zone over many frames. 55 consecutive frames
        // are enough.
        for (int i = 0; i < 55; i++) { Stay(m.sRamboDetect, p); Host.Frame(); }
        Assert.True(m.sRamboDetect.isRamboDetected);
        // `tCharacterCamera[1]` is the extra transform from `Manager`, so this proves the camera
        // left the player.
        Assert.Same(m.tCharacterCamera[1], m.sThirdPersonCamera.target);
        Until(() => m.sDailogWithoutTrigger01.isBoxOutNow);
        // The `Next` button tagged `DailogButton` sits at `At`, so this closes the one-line
        // dialogue.
        Click(gui, At);
        Host.Frame();
        // Closing the dialogue moves the hint on to the second of the three.
        Assert.Equal(new[] { false, true, false }, Array.ConvertAll(h.goHint, On));

        Enter(r, p); Press("Action"); // found once: he runs to his next spot
        Until(() => r.isRun); Until(() => !r.isRun);
        // He stops within 2 units of waypoint 1.
        Assert.InRange(Vector3.Distance(r.tNpcRembo.position, r.tWaypoint[1].position), 0f, 2f);
        // He must exit and re-enter for the trigger to fire again.
        Exit(r, p); Enter(r, p); Press("Action"); // found at the last spot: he runs to the end first
        Host.Frame();
        // The next scene does not open until the final run has finished.
        Assert.False(On(m.goNextScene));
        Until(() => On(m.goNextScene));
        Assert.True(On(m.goTriggerDailogBubble02) && Vector3.Distance(r.tNpcRembo.position, r.tWaypoint[2].position) < 2f);
        Assert.Equal(new[] { false, false, true }, Array.ConvertAll(h.goHint, On));
        // About 3 seconds later the character camera object is switched off.
        Host.Seconds(3.1f);
        Assert.False(On(m.tCharacterCamera[1].gameObject));
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void Job25_FriendsQuest_SpottedDialogueQuestThenLoad()
    {
        // The BM text arrays apply for this test.
        SplashScreenManager.setLanguage = "BM";
        scene02_03Manager m = null; PlayerController p = null;
        Host.Build(() =>
        {
            GameObject[] controls = Manager(out m, out p);
            m.goDailogWithoutTrigger = (m.sDailogWithoutTrigger = Dialogue(Add<dailogWithoutTrigger>("Dailog"), controls)).gameObject;
            // With `isInfoOut` false, the quest dialogue waits for the player to use its trigger.
            dailogTrigger quest = m.sDailogTrigger = Dialogue(Add<dailogTrigger>("Quest", null, "Quest"), controls);
            quest.sTriggerName = "Quest"; quest.isInfoOut = false; quest.isNextMission = true;
            m.goLoadQuestLevel = (m.sLoadLevelWithoutTrigger = Add<LoadLevelWithoutTrigger>("Load")).gameObject;
            m.sLoadLevelWithoutTrigger.sLevelName = "Chapter0_02_04";
            // All three objects start off, so each step that turns one on can be awaited.
            foreach (GameObject go in new[] { m.goDailogWithoutTrigger, m.goQuestTrigger = quest.gameObject, m.goLoadQuestLevel }) go.SetActive(false);
            Fill(m);
        });
        Until(() => Shown(m.goActionbutton)); // once the fade is clear
        for (int i = 0; i < 55; i++) { Stay(m.sRamboDetect, p); Host.Frame(); }
        Assert.Same(m.tCharacterCamera[1], m.sThirdPersonCamera.target);
        // After spotting, the friend trigger and the hint stay off until the dialogue is closed.
        Assert.False(On(m.gTriggerFriend) || On(m.hintButton));
        Until(() => m.sDailogWithoutTrigger.isBoxOutNow);
        Click(gui, At);
        Until(() => On(m.goQuestTrigger));
        Assert.True(On(m.goInfoGUI) && On(m.hintButton));

        // Action is held for one frame and is still down during `Stay`, then released.
        Input.SetButton("Action", true); Host.Frame();
        Stay(m.sDailogTrigger, p); Input.SetButton("Action", false);
        Until(() => m.sDailogTrigger.isBoxOutNow);
        Click(gui, At);
        // The load takes some frames, so the test waits for the first scene in the list before
        // checking the active one.
        Until(() => SceneManager.loaded.Count > 0);
        Assert.Equal("Chapter0_02_04", SceneManager.GetActiveScene().name);
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void Job28_SpecialItems_PromptStoryButtonAndItemWindow()
    {
        // Static flags persist between tests, so every public static bool is reset to false first.
        foreach (FieldInfo f in typeof(SpecialItemManager).GetFields(BindingFlags.Public | BindingFlags.Static))
            if (f.FieldType == typeof(bool)) f.SetValue(null, false);
        PlayerController p = null; SpecialItemTrigger onion = null; SpecialItemsTrigger s = null;
        SpecialItemManager items = null; PauseMenuManager pause = null;
        Host.Build(() =>
        {
            p = Base();
            items = Add<SpecialItemManager>("SpecialItemManager");
            // Six prompt boxes start hidden and six story buttons start shown.
            items.goPromptBox = Objs(6, false); items.goStoryButton = Objs(6, true);
            (pause = Add<PauseMenuManager>("PauseMenuManager")).goInGameUI = Objs(2, true);
            onion = Add<SpecialItemTrigger>("Onion");
            onion.triggerSpecialItem = "Onion"; onion.specialItemJingle = Clip("Jingle", 2f);
            s = Add<SpecialItemsTrigger>("SpecialItemsTrigger");
            s.guiCamera = gui; s.specialItemJingle = onion.specialItemJingle; s.closeButtonSound = Clip("Close", 0.2f);
            (s.specialItem = Obj("Item")).AddComponent<BoxCollider>();
            // The close button is a child of the window, so hiding the window also hides the
            // button.
            s.closeItemButton = Button("Close", "Untagged", (s.specialItemWindow = Obj("Window")).transform);
            s.specialItemWindow.SetActive(false);
        });
        Host.Frame();
        Enter(onion, p);
        // Picking up the onion deactivates its trigger and sets `specialOnion`.
        Assert.True(!On(onion.gameObject) && SpecialItemManager.specialOnion);
        Assert.Same(onion.specialItemJingle, SoundManager.instance.jingleSource.clip);
        // Slot 1 is the onion's slot in both arrays, so only it may differ from the starting
        // state.
        bool[] onlyOnion = { false, true, false, false, false, false };
        Assert.Equal(onlyOnion, Array.ConvertAll(items.goPromptBox, On));
        Assert.Equal(onlyOnion, Array.ConvertAll(items.goStoryButton, On));

        Enter(s, p);
        // Entering hides the item and disables its collider, and also hides the first in-game UI
        // piece.
        Assert.False(On(s.specialItem) || s.specialItem.GetComponent<Collider>().enabled || On(pause.goInGameUI[0]));
        Assert.True(On(s.specialItemWindow));
        Click(gui, At);
        // Closing the window brings back both in-game UI pieces and plays the close sound.
        Assert.True(!On(s.specialItemWindow) && On(pause.goInGameUI[0]) && On(pause.goInGameUI[1]));
        Assert.Contains(s.closeButtonSound, SoundManager.instance.soundSource.played);
        Assert.Empty(Host.errors);
    }

    // 1 / (0.7 * 0.02) = 71.4 steps: one step a frame lands in 71 or 72 frames, exactly on target.
    [Theory]
    [InlineData(1, false)]
    [InlineData(2, false)]
    [InlineData(1, true)]
    [InlineData(2, true)]
    public void Fade_LandsExactly_OneStepAFrame_EvenRestartedEachFrame(int iFade, bool everyFrame)
    {
        // `iFade` 1 gives a target of 0, and `iFade` 2 gives a target of 1.
        float target = iFade - 1; // FadeSprite(1) clears the screen, FadeSprite(2) blacks it
        FadeEffects fade = null;
        Host.Build(() =>
        {
            (fade = Fade(1f - target)).fFadeSpeed = 0.7f;
            // In this case the `Restarter` starts the fades and no single coroutine is started.
            if (everyFrame) fade.gameObject.AddComponent<Restarter>().iFade = iFade;
        });
        if (!everyFrame) fade.StartCoroutine(fade.FadeSprite(iFade));
        // The range 70 to 73 allows 71 or 72 frames, plus a frame of slack at either end.
        Assert.InRange(Until(() => Alpha(fade) == target), 70, 73);
        // Three more frames must leave the alpha exactly on target, with no overshoot.
        Host.Step(3);
        Assert.Equal(target, Alpha(fade));
    }

    [Fact]
    public void Tutorial_NextStepsPages_LastStaysShownAfterTheEnd()
    {
        Tutorial t = null;
        Host.Build(() => { gui = Gui(); t = Pages(Obj("Tutorial")); });
        Click(gui, At); // not out yet
        // The tap was ignored, and `iPageAmount` counts the two pages.
        Assert.True(t.iPage == 0 && t.iPageAmount == 2);
        t.isTutorialOut = true;
        // The first page appears one frame after the tutorial is set out.
        Host.Frame();
        Assert.True(On(t.goPage[0]) && !On(t.goPage[1]));
        Click(gui, At);
        Assert.True(t.iPage == 1 && !On(t.goPage[0]) && On(t.goPage[1]));
        Click(gui, At);
        // The third tap ends the tutorial but leaves the last page shown.
        Assert.True(!t.isTutorialOut && !On(t.goPage[0]) && On(t.goPage[1]));
        Click(gui, At); // taps stop with the tutorial
        // `iPage` stays at 2, so no tap after the end moves it.
        Assert.True(t.iPage == 2 && On(t.goPage[1]));
    }

    // Starts a new FadeSprite every frame until the alpha arrives, as the scripts that fade do.
    class Restarter : MonoBehaviour
    {
        /// <summary>
        /// The fade number to keep restarting. Its target alpha is `iFade - 1`, as in the theory
        /// above.
        /// </summary>
        public int iFade;
        /// <summary>
        /// A new coroutine starts on each frame that misses the target, so many fades overlap.
        /// </summary>
        void Update() { FadeEffects f = GetComponent<FadeEffects>(); if (Alpha(f) != iFade - 1) StartCoroutine(f.FadeSprite(iFade)); }
    }

    /// <summary>
    /// Returns the number of frames stepped, which is 0 if the condition already holds. It fails
    /// the test after 1500 frames.
    /// </summary>
    static int Until(Func<bool> done)
    {
        int n = 0;
        for (; !done(); n++) { Assert.True(n < 1500, "never happened"); Host.Frame(); }
        return n;
    }

    // Every GameObject or Animator field left unwired gets its own object, as the scene gives it.
    static T Fill<T>(T c) where T : Component
    {
        // Only null fields are filled, so anything wired beforehand is kept.
        foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            if (f.GetValue(c) == null && f.FieldType == typeof(GameObject)) f.SetValue(c, Obj(f.Name));
            else if (f.GetValue(c) == null && f.FieldType == typeof(Animator)) f.SetValue(c, Add<Animator>(f.Name));
        return c;
    }

    /// <summary>
    /// Uses `activeSelf`, so a child under a hidden parent still counts as on.
    /// </summary>
    static bool On(GameObject go) { return go.activeSelf; }
    /// <summary>
    /// Reads the `Image` that `Controls` adds. This is separate from whether the object is active.
    /// </summary>
    static bool Shown(GameObject go) { return go.GetComponent<Image>().enabled; }
    /// <summary>
    /// Fade alpha is read from the colour of the `tk2dSprite` on the square.
    /// </summary>
    static float Alpha(FadeEffects f) { return f.squareSprite.GetComponent<tk2dSprite>().color.a; }
    static Transform[] Ts(int n) { return Array.ConvertAll(Objs(n, true), go => go.transform); }

    static GameObject[] Objs(int n, bool active)
    {
        GameObject[] gos = new GameObject[n];
        // Objects are named `Object0`, `Object1` and so on, and set active or inactive as asked.
        for (int i = 0; i < n; i++) (gos[i] = Obj("Object" + i)).SetActive(active);
        return gos;
    }

    // The sound manager with its four sources, the GUI camera and the player.
    static PlayerController Base()
    {
        BuildSoundManager();
        gui = Gui();
        // The player is a `CharacterController` tagged `Player`, with a `PlayerController` added.
        return Add<CharacterController>("Player", null, "Player").gameObject.AddComponent<PlayerController>();
    }

    static Camera Gui() { Camera c = Add<Camera>("GUI Camera"); c.transform.position = At + Vector3.back * 10f; return c; }

    static GameObject Button(string name, string tag, Transform parent = null)
    {
        // Creates the collider with the given parent and tag, then moves it to `At` in world
        // space.
        BoxCollider b = Add<BoxCollider>(name, parent, tag);
        b.transform.position = At;
        return b.gameObject;
    }

    /// <summary>
    /// Takes `dynamic` so that any manager type with these four fields works. It returns the
    /// controls in the order joystick background, mobile joystick, jump, action.
    /// </summary>
    static GameObject[] Controls(dynamic m)
    {
        GameObject[] c = Objs(4, true);
        foreach (GameObject go in c) go.AddComponent<Image>();
        m.goJoystickBG = c[0]; m.goMobileJoystick = c[1]; m.goJumpButton = c[2]; m.goActionbutton = c[3];
        return c;
    }

    static FadeEffects Fade(float alpha)
    {
        FadeEffects f = Add<FadeEffects>("FadeEffects");
        f.squareSprite = Obj("FadeSquare");
        f.squareSprite.AddComponent<tk2dSprite>().color = new Color(0f, 0f, 0f, alpha);
        // A quick default speed, which tests may override.
        f.fFadeSpeed = 5f;
        return f;
    }

    static AlphaGUI Title(float speed)
    {
        AlphaGUI a = Add<AlphaGUI>("TitleGUI");
        a.tk2dTitle = a.gameObject.AddComponent<tk2dSprite>();
        // The title fades toward a fully transparent colour at the given speed.
        a.cColor1 = Color.clear; a.fAlphaSpeed = speed;
        return a;
    }

    // Two hidden pages under the tutorial object, each with its next button at At.
    static Tutorial Pages(GameObject parent)
    {
        Tutorial t = parent.AddComponent<Tutorial>();
        t.cCamGUI = gui; t.goPage = Objs(2, true); t.goNextButton = new GameObject[2];
        for (int i = 0; i < 2; i++)
        {
            // The pages become children of `parent`, and each button is then placed at `At` in
            // world space.
            t.goPage[i].transform.SetParent(parent.transform, false);
            t.goNextButton[i] = Button("Next", "Untagged", t.goPage[i].transform);
            // Pages are hidden only after their buttons are built.
            t.goPage[i].SetActive(false);
        }
        return t;
    }

    // A one-line dialogue (dailogWithoutTrigger or dailogTrigger) waiting to be opened.
    static T Dialogue<T>(T d, GameObject[] controls) where T : Component
    {
        // `dynamic` lets both dialogue types be wired through the same field names.
        dynamic w = d;
        w.cCamGUI = gui; w.goController = controls; w.isInfoOut = true;
        // One line in each language, under one speaker name.
        w.sInfoTextBM = new[] { "Jom main!" }; w.sInfoTextEng = new[] { "Let's play!" }; w.sNameText = new[] { "Upin" };
        w.aCharacter = new[] { Add<Animator>("Face") }; w.sAnimTrigger = new[] { "Talk" };
        w.tk2dInfoText = Add<tk2dTextMesh>("Info"); w.tk2dNameText = Add<tk2dTextMesh>("Name");
        w.lmFaceMask = new LayerMask[] { 1 }; w.cFaceCamera = Add<Camera>("FaceCamera"); w.tFaceCamera = Ts(1);
        return Fill(d);
    }

    // A chapter 0 scene manager's common wiring, the fade starting from black.
    static GameObject[] Manager<T>(out T manager, out PlayerController p) where T : Component
    {
        // The dialogue's next button is tagged `DailogButton` and placed at `At`.
        p = Base(); Button("Next", "DailogButton");
        dynamic m = manager = Add<T>(typeof(T).Name);
        GameObject[] controls = Controls(m);
        // The scene starts black, so controls wait for the fade to clear.
        m.sFadeEffects = Fade(1f);
        ramboDetect d = m.sRamboDetect = Fill(Add<ramboDetect>("RamboDetect", null, "DetectZone"));
        d.sTriggerName = "DetectZone"; d.goController = controls; d.goInfoCharacter = Objs(3, true);
        ThirdPersonCamera c = m.sThirdPersonCamera = Add<ThirdPersonCamera>("Camera");
        // The camera starts on the player. `tCharacterCamera[1]` is the separate transform that
        // the spotting tests expect it to switch to.
        c.target = p.transform;
        m.tCharacterCamera = new[] { p.transform, Ts(1)[0] };
        return controls;
    }
}
