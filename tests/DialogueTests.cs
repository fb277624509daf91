/*
 * Drives the game's dialogue boxes, speech bubbles and info zones through scripted frames, then
 * asserts what each one shows, plays, moves and hides. Scene builds the objects a box points at
 * and keeps them in the test's fields. Dialogue copies that wiring, plus the first n entries of
 * the static line tables, into a dialogue script by reflection. Open builds the scene and presses
 * Action inside the zone, and Next clicks the dialogue button. AssertLine and AssertBox read the
 * same fields back, so Scene must run inside each Host.Build before Dialogue or any assertion.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Jobs 5, 6, 7, 10 (dialogues, bubbles, info zones); rules of line indices, closing and leaving.
public class DialogueTests : GameTest
{
    /// <summary>
    /// Parallel per-line tables: entry i of every array describes line i. Dialogue takes the first
    /// n of each, so a 3-line dialogue uses every entry and a 1-line dialogue uses index 0 only.
    /// The arrays must keep the same length and order.
    /// </summary>
    static readonly string[] bm = { "Hai Upin", "Jom main", "Nanti dulu" }, eng = { "Hi Upin", "Let's play", "Wait a bit" };
    static readonly string[] names = { "Opah", "Upin", "Ipin" }, anims = { "talk", "nod", "wave" };
    static readonly int[] masks = { L("renderJenin"), L("renderKakRos") | L("renderOpah"), L("renderKakRos") };
    static readonly float[] sizes = { 20f, 14f, 20f };

    // What a dialogue box is wired to in a scene.
    Camera gui, face; BoxCollider button; Animator box; Animator[] chars; Transform[] faces;
    /// <summary>
    /// Each of these is set by Scene and read again by the assertions, so they hold the objects of
    /// the scene currently under test.
    /// </summary>
    GameObject black, pause; GameObject[] controls; tk2dTextMesh info, nameText;
    AudioSource sound; AudioClip click; PlayerController player;

    /// <summary>
    /// Turns a layer name into a one-bit mask, for example layer 9 gives 1 &lt;&lt; 9 = 512.
    /// NameToLayer returns -1 for an unknown name, and C# masks the shift count to 5 bits, so that
    /// case gives 1 &lt;&lt; 31, which is int.MinValue.
    /// </summary>
    static int L(string layer) { return 1 << LayerMask.NameToLayer(layer); }
    /// <summary>
    /// Returns the transform so that AssertLine can compare the face camera's position with it
    /// exactly.
    /// </summary>
    static Transform At(string name, float x, float y, float z)
    {
        Transform t = Obj(name).transform;
        t.position = new Vector3(x, y, z);
        return t;
    }

    /// <summary>
    /// The CharacterController is the Collider that Enter, Stay and Exit fetch with
    /// GetComponent&lt;Collider&gt;. Without it, zones would receive null.
    /// </summary>
    static PlayerController Player()
    {
        GameObject go = Obj("Player", null, "Player");
        go.AddComponent<CharacterController>();
        return go.AddComponent<PlayerController>();
    }

    /// <summary>
    /// The tests read the played list of the returned soundSource to count click sounds.
    /// </summary>
    static AudioSource Sound()
    {
        return BuildSoundManager().soundSource;
    }

    /// <summary>
    /// Hidden and Shown both need every Image to agree, so a mixed state fails both checks. On an
    /// empty array, both return true.
    /// </summary>
    static GameObject[] Controls() { return Enumerable.Range(0, 4).Select(i => Add<Image>("Control" + i).gameObject).ToArray(); }
    static bool Hidden(GameObject[] c) { return c.All(g => !g.GetComponent<Image>().enabled); }
    static bool Shown(GameObject[] c) { return c.All(g => g.GetComponent<Image>().enabled); }

    // A zone whose own tag is the one its sTriggerName asks for.
    static T Zone<T>(string tag) where T : Component
    {
        // Name and tag are both set to tag. When T has a public field sTriggerName, it gets the
        // same tag; other types are left unchanged.
        T z = Add<T>(tag, null, tag);
        System.Reflection.FieldInfo f = typeof(T).GetField("sTriggerName");
        if (f != null) f.SetValue(z, tag);
        return z;
    }

    /// <summary>
    /// The button collider sits at (3, -3, 10), the point Next clicks. black starts inactive so
    /// that AssertBox can see it switched on. Four controls, three characters and three face spots
    /// match the widest dialogue used.
    /// </summary>
    void Scene()
    {
        player = Player(); sound = Sound(); gui = Add<Camera>("GuiCamera"); box = Add<Animator>("DailogBox");
        button = Add<BoxCollider>("DailogButton", null, "DailogButton");
        button.transform.position = new Vector3(3, -3, 10);
        black = Obj("BlackSquare"); black.SetActive(false); pause = Obj("PauseButton"); controls = Controls();
        info = Add<tk2dTextMesh>("InfoText"); nameText = Add<tk2dTextMesh>("NameText"); face = Add<Camera>("FaceCamera");
        chars = Enumerable.Range(0, 3).Select(i => Add<Animator>("Character" + i)).ToArray();
        // Face spot i sits at (i, 1, -2), and AssertLine expects the face camera to move onto spot
        // i for line i.
        faces = Enumerable.Range(0, 3).Select(i => At("FacePos" + i, i, 1, -2)).ToArray();
        click = Clip("click", 0.1f);
    }

    // dailogTrigger and dailogWithoutTrigger share their inspector fields: set by name, as a scene does.
    T Dialogue<T>(string tag, int lines) where T : MonoBehaviour
    {
        T d = Zone<T>(tag);
        // Name/value pairs read two at a time by the loop below. Every per-line array is cut to
        // lines entries, so these arrays set the dialogue's length.
        object[] fields =
        {
            "cCamGUI", gui, "dialogueBlackSquare", black, "pauseButton", pause, "aDailogBox", box,
            "aCharacter", chars.Take(lines).ToArray(), "sAnimTrigger", anims.Take(lines).ToArray(),
            "sInfoTextBM", bm.Take(lines).ToArray(), "sInfoTextEng", eng.Take(lines).ToArray(),
            "tk2dInfoText", info, "sNameText", names.Take(lines).ToArray(), "tk2dNameText", nameText,
            "lmFaceMask", masks.Take(lines).Select(m => (LayerMask)m).ToArray(), "cFaceCamera", face,
            "tFaceCamera", faces.Take(lines).ToArray(), "goController", controls, "dialogueSound", click,
        };
        // GetField returns null for an unknown name, so a renamed inspector field makes this line
        // throw NullReferenceException rather than being skipped.
        for (int i = 0; i < fields.Length; i += 2) typeof(T).GetField((string)fields[i]).SetValue(d, fields[i + 1]);
        return d;
    }

    // One press of the action button while the player stands in the zone.
    void ActionIn(Component zone)
    {
        // The player is reported inside the zone after the held frame and again after the released
        // frame, so the zone sees both button states while the player stands in it.
        Input.SetButton("Action", true); Host.Frame(); Stay(zone, player);
        Input.SetButton("Action", false); Host.Frame(); Stay(zone, player);
    }

    // A dailogTrigger of so many lines in English, opened by action in its zone.
    dailogTrigger Open(int lines, System.Action<dailogTrigger> more = null)
    {
        // The language is set before the build, so the eng lines are the expected text. Job6 sets
        // BM and expects bm instead.
        SplashScreenManager.setLanguage = "English";
        dailogTrigger d = null;
        // The optional callback runs in the same build after the dialogue is wired, so any extra
        // scripts it adds belong to the same scene.
        Host.Build(() => { Scene(); d = Dialogue<dailogTrigger>("Opah", lines); if (more != null) more(d); });
        Host.Frame();
        ActionIn(d);
        return d;
    }

    /// <summary>
    /// Clicks through the GUI camera at the button's world position, then waits half a second so
    /// the line has fully appeared before anything is asserted.
    /// </summary>
    void Next() { Click(gui, button.transform.position); Host.Seconds(0.5f); }

    void AssertLine(int i, string text)
    {
        // All five per-line values are compared as one tuple: text, speaker name, face mask, face
        // size and character i's last animator trigger. A failure therefore shows every mismatch
        // together.
        Assert.Equal((text, names[i], masks[i], sizes[i], anims[i]),
            (info.text, nameText.text, face.cullingMask, face.orthographicSize, chars[i].triggers.Last()));
        Assert.True(face.transform.position == faces[i].position);
    }

    // Open: box opened, black square up, pause and controls hidden; closed: all back.
    void AssertBox(bool open)
    {
        // Only the last trigger is checked, so earlier open and close triggers on the box animator
        // do not affect the result.
        Assert.Equal(open ? "DailogBoxOpen" : "DailogBoxClose", box.triggers.Last());
        // Open means black active, pause inactive and every control hidden. Closed is the reverse
        // of each condition.
        Assert.True(black.activeSelf == open && pause.activeSelf != open && (open ? Hidden(controls) : Shown(controls)));
    }

    [Fact]
    public void Job5_ActionOpensDialogue_ClicksStepLines_CloseGivesControlsBack()
    {
        dailogTrigger d = Open(2);
        Assert.Equal("H", info.text);
        Host.Seconds(0.5f);
        AssertBox(true);
        // isClose is a static flag that must be true while a dialogue is open and false once it
        // closes.
        Assert.True(triggerObjects.isClose);
        AssertLine(0, "Hi Upin");
        Next();
        Exit(d, button); // another collider leaving keeps the dialogue where it is
        AssertLine(1, "Let's play");
        Assert.Equal(new[] { click }, sound.played);
        Next();
        AssertBox(false);
        // Closing must empty both text meshes and clear the static flag.
        Assert.True(info.text == "" && nameText.text == "" && !triggerObjects.isClose);
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void Job6_TriggerBlockOpensScriptedDialogue_CloseHidesIt()
    {
        SplashScreenManager.setLanguage = "BM";
        dailogWithoutTrigger d = null; triggerBlock block = null;
        Host.Build(() =>
        {
            // The scripted dialogue sits on an untagged object and starts inactive, so only the
            // block can switch it on.
            Scene(); d = Dialogue<dailogWithoutTrigger>("Untagged", 1); d.gameObject.SetActive(false);
            block = Zone<triggerBlock>("Block"); block.goDailogBox = d.gameObject;
        });
        Host.Frame();
        // Staying in the block, with no button press, is what opens the dialogue.
        Stay(block, player);
        Host.Seconds(0.5f);
        Assert.True(d.gameObject.activeSelf);
        AssertBox(true);
        AssertLine(0, "Hai Upin");
        Next();
        AssertBox(false);
        Assert.False(d.gameObject.activeSelf);
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void Job7_BubbleStepsOnAction_NpcFacesPlayerAndStopsWhileOpen()
    {
        dailogTriggerBubble bubble = null; NpcMoveToPos walk = null;
        Host.Build(() =>
        {
            // The player stands 5 units along x, while the villager's waypoints lie on the z axis.
            // Facing the player is therefore a distinct turn.
            player = Player(); player.transform.position = new Vector3(5, 0, 0);
            bubble = Zone<dailogTriggerBubble>("Bubble"); bubble.sInfoText = new[] { "Hai", "Jumpa lagi" };
            bubble.tk2dInfoText = Add<tk2dTextMesh>("Text"); bubble.aDailogBubble = Add<Animator>("BubbleAnim");
            // Only three controls are given, and Hidden and Shown check just those three.
            bubble.goController = Controls().Take(3).ToArray(); bubble.isNPC = true; bubble.fRotateSpeed = 100;
            walk = Add<NpcMoveToPos>("Villager"); bubble.tNpc = walk.tNpcVilliger = walk.transform;
            walk.aNPCVilliger = walk.gameObject.AddComponent<Animator>(); walk.goSmokeWalk = Obj("Smoke");
            walk.pSmokeWalk = walk.goSmokeWalk.AddComponent<ParticleSystem>();
            walk.fSpeedCurrent = 2; walk.sDailogTriggerBubble = bubble;
            // Two waypoints 40 units apart on z give the villager a path to walk while the bubble
            // is closed.
            walk.tWaypoint = new[] { At("Waypoint0", 0, 0, 20), At("Waypoint1", 0, 0, -20) };
        });
        Host.Step(10);
        ActionIn(bubble);
        Transform npc = walk.transform;
        // The first Action press opens the bubble with exactly one trigger and shows its first
        // line.
        Assert.Equal(new[] { "DailogBubbleOpen" }, bubble.aDailogBubble.triggers);
        Assert.True(bubble.tk2dInfoText.text == "Hai" && Hidden(bubble.goController));
        Vector3 at = npc.position;
        Host.Step(10);
        // While the bubble is open, the villager must not move and must end on FiziIdle. Its
        // forward vector must match the unit direction to the player within 1e-3.
        Assert.True(npc.position == at && walk.aNPCVilliger.triggers.Last() == "FiziIdle");
        Assert.True(Vector3.Distance(npc.forward, (player.transform.position - at).normalized) < 1e-3f);
        ActionIn(bubble);
        Assert.Equal("Jumpa lagi", bubble.tk2dInfoText.text);
        ActionIn(bubble);
        Assert.Equal("DailogBubbleClose", bubble.aDailogBubble.triggers.Last());
        // The third press, with no line left, closes the bubble and gives the controls back. The
        // text empties only after 0.6 seconds, and by then the villager has walked on.
        Assert.True(!bubble.isInfoOut && Shown(bubble.goController));
        Host.Seconds(0.6f);
        Assert.True(bubble.tk2dInfoText.text == "" && npc.position != at);
        // Walking out with the bubble open must close it just as the last press did, and leave the
        // static isClose false.
        ActionIn(bubble); Exit(bubble, player); // open again, then walk out
        Assert.Equal("DailogBubbleClose", bubble.aDailogBubble.triggers.Last());
        Assert.True(!triggerObjects.isClose && Shown(bubble.goController));
        Assert.Empty(Host.errors);
    }

    // Info panels of a zone; the one at index 2 starts hidden.
    static GameObject[] Panels()
    {
        // Index 2 starts inactive. Job10 expects it to turn active near rambo and jenin, and
        // inactive again once their zones finish.
        GameObject[] g = { Obj("Panel0"), Obj("Panel1"), Obj("Panel2") };
        g[2].SetActive(false);
        return g;
    }

    [Fact]
    public void Job10_InfoPromptsAndZones_ShowHidePromptOrAct()
    {
        triggerObjects prompt = null; TriggerAction act = null; triggerCollider wall = null; ramboDetect rambo = null;
        Trigger_BatuBelah batu = null; Trigger_MatJenin jenin = null; Trigger_Semak semak = null;
        DisableGameObjectAfterDialogue leave = null; TriggerPosSideChar side = null;
        Host.Build(() =>
        {
            player = Player(); sound = Sound();
            prompt = Zone<triggerObjects>("Info"); prompt.aInfoGui = Add<Animator>("Gui"); prompt.isObjectInfo = true;
            act = Zone<TriggerAction>("Bird"); act.aInfoGui = Add<Animator>("Gui"); act.isObjectInfo = true;
            wall = Zone<triggerCollider>("Wall"); wall.goController = Controls();
            rambo = Zone<ramboDetect>("Rambo"); rambo.aInfoOut = Add<Animator>("Gui"); rambo.goInfoCharacter = Panels();
            jenin = Zone<Trigger_MatJenin>("Jenin"); jenin.aInfoOut = Add<Animator>("Gui"); jenin.goInfoCharacter = Panels();
            batu = Zone<Trigger_BatuBelah>("Batu");
            rambo.goController = Controls(); jenin.goController = Controls(); batu.goController = Controls();
            semak = Zone<Trigger_Semak>("Semak"); semak.aSemak = Clip("rustle", 0.3f);
            leave = Zone<DisableGameObjectAfterDialogue>("Leave"); leave.dialogueParentObject = Obj("DialogueParent");
            side = Zone<TriggerPosSideChar>("Side"); side.tCharPos = Obj("KakRos").transform;
            side.tDailogBox = Obj("Box").transform; side.tPos = At("Spot", 4, 0, 7); side.tPos.Rotate(0, 90, 0);
        });
        Host.Frame();
        // isClose is set between two Stay calls. The prompt opens, closes while a dialogue is
        // open, and closes again on exit, giving open, close, close.
        Stay(prompt, player); triggerObjects.isClose = true; Stay(prompt, player); Exit(prompt, player);
        Assert.Equal(new[] { "infoOpen", "infoClose", "infoClose" }, prompt.aInfoGui.triggers);
        Stay(act, player); ActionIn(act);
        Assert.True(act.isFoundBird);
        // Distinct keeps the first occurrence of each trigger in order, so repeated open or close
        // triggers still pass.
        Assert.Equal(new[] { "infoOpen", "infoClose" }, act.aInfoGui.triggers.Distinct());
        Stay(wall, player);
        Assert.True(Hidden(wall.goController) && wall.isInsideTrigger);
        // leave only gets an Exit, with no Enter first, and must still deactivate its dialogue
        // parent.
        Enter(batu, player); Enter(jenin, player); Enter(semak, player); Enter(side, player); Exit(leave, player);
        Stay(rambo, player); Host.Frame();
        Assert.True(Hidden(rambo.goController) && Hidden(jenin.goController) && Hidden(batu.goController));
        Assert.True(rambo.goInfoCharacter[2].activeSelf && jenin.goInfoCharacter[2].activeSelf);
        Assert.Equal(new[] { semak.aSemak }, sound.played);
        // The side zone moves both the character and the dialogue box onto the spot at (4, 0, 7),
        // turned 90 degrees about y.
        Assert.True(side.tCharPos.position == side.tPos.position && side.tDailogBox.position == side.tPos.position);
        Assert.True(side.tCharPos.rotation == side.tPos.rotation && !leave.dialogueParentObject.activeSelf);
        // The player keeps staying in rambo's zone for 55 more frames. By the end, every near flag
        // must be set and the shown panels hidden again.
        for (int i = 0; i < 55; i++) { Stay(rambo, player); Host.Frame(); }
        Assert.True(rambo.isRamboDetected && batu.isNearBatuBelah && jenin.isNearMatJenin);
        Assert.True(!rambo.goInfoCharacter[2].activeSelf && !jenin.goInfoCharacter[2].activeSelf);
        Assert.Equal(new[] { "infoOpen", "infoClose" }, rambo.aInfoOut.triggers.Distinct());
        Assert.Equal(new[] { "infoOpen", "infoClose" }, jenin.aInfoOut.triggers);
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void Rule_OnlyButtonClicksStepLines_ReopenStartsAtFirstLine()
    {
        dailogTrigger d = Open(2);
        Click(gui, new Vector3(-3, 3, 10));
        ActionIn(d);
        Host.Seconds(0.5f);
        AssertLine(0, "Hi Upin");
        Assert.True(box.triggers.Count == 1 && sound.played.Count == 0);
        Next(); Next();
        ActionIn(d);
        Host.Seconds(0.5f);
        Assert.Equal(new[] { "DailogBoxOpen", "DailogBoxClose", "DailogBoxOpen" }, box.triggers);
        AssertLine(0, "Hi Upin");
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void Rule_LastLine_FinishesMission_OrKeepsCutsceneControlsHidden()
    {
        dailogWithoutTrigger cut = null;
        // The cutscene dialogue is built in the same scene as the mission trigger, one line each,
        // with its own controls and an inactive pause button.
        dailogTrigger mission = Open(1, m =>
        {
            m.isNextMission = true;
            cut = Dialogue<dailogWithoutTrigger>("Untagged", 1); cut.isDailogCutscene = true;
            cut.goController = Controls(); cut.pauseButton = Obj("CutscenePause"); cut.pauseButton.SetActive(false);
        });
        Next();
        // After the last line of a dailogTrigger with isNextMission, the trigger finishes and
        // deactivates itself. Unlike Job5, controls and pause stay hidden.
        Assert.True(mission.isFinishDailog && !mission.gameObject.activeSelf && Hidden(controls) && !pause.activeSelf);
        // Setting isBoxOut directly opens the cutscene dialogue without any trigger.
        cut.isBoxOut = true;
        Host.Frame();
        Assert.True(Hidden(cut.goController) && !cut.pauseButton.activeSelf);
        Next();
        // On close, a cutscene dialogue deactivates itself and keeps its controls hidden, but
        // shows its own pause button again.
        Assert.True(!cut.gameObject.activeSelf && Hidden(cut.goController) && cut.pauseButton.activeSelf);
        Assert.Empty(Host.errors);
    }

    // Leaving the zone with the box open restarts the lines at 0; the character and its animation
    // trigger restart with them.
    [Fact]
    public void ExitMidDialogue_RestartsCharacterAnimationWithLines()
    {
        dailogTrigger d = Open(3);
        Next();
        Exit(d, player);
        Next();
        AssertLine(1, "Let's play");
        Assert.Empty(chars[2].triggers);
        Next();
        AssertLine(2, "Wait a bit");
        Next();
        AssertBox(false);
        Assert.Empty(Host.errors);
    }

    // Jenin's face (layer renderJenin alone) is framed wide in the scripted dialogue too, as
    // dailogTrigger frames it.
    [Fact]
    public void ScriptedDialogue_FramesJeninsFaceWide()
    {
        Host.Build(() => { Scene(); Dialogue<dailogWithoutTrigger>("Untagged", 1).isBoxOut = true; });
        Host.Frame();
        Assert.Equal(L("renderJenin"), face.cullingMask);
        Assert.Equal(20f, face.orthographicSize);
        Assert.Empty(Host.errors);
    }
}
