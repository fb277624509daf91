/*
 * Exercises the camera, house, walker and coffee-cutscene behaviours through the shared test host.
 * Each test builds its objects inside Host.Build, advances time with Host.Frame, Host.Step or
 * Host.Seconds, and fakes trigger contacts with Enter, Stay and Exit before checking transforms,
 * active flags and animator triggers. The static helpers at the bottom build the recurring pieces:
 * a player, waypoint points, the house manager with its cameras and the room manager with its
 * rooms, so each test sets only what a behaviour reads. Which objects are on is read back as a
 * comma-joined list of names, so one expected name shows that every other listed object is off.
 * Every test ends by asserting that Host.errors is empty.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Jobs 26 (cameras), 27 (house rooms), 29 (walkers), 31 (coffee cutscene) and their rules.
public class CameraHouseWalkerTests : GameTest
{
    [Fact]
    public void Job26_CamerasFollowAndFaceTheirTargets()
    {
        // Declared outside the lambda so that Host.Build can fill them and the assertions after it
        // can read them.
        Transform player = null; Camera world = null; ThirdPersonCamera rig = null; ThirdPersonCamera_Bandicoot runner = null;
        CameraTrack track = null; SpriteLookAtCamera sprite = null; CharacterLookAtPlayer look = null;
        Host.Build(() =>
        {
            player = Player(Vector3.zero).transform;
            rig = Add<ThirdPersonCamera>("Rig"); world = Add<Camera>("WorldCamera", rig.transform);
            // fSmooth is 1 and isInside is true; the positions asserted below expect the rig to be
            // exactly on its offset from the player after a single frame.
            rig.target = player; rig.cWorldCamera = world.gameObject; rig.isInside = true; rig.fSmooth = 1f;
            // The runner starts at height 50, and that height is kept while it follows the player.
            runner = Add<ThirdPersonCamera_Bandicoot>("Runner"); runner.transform.position = V(0, 50, 0);
            runner.target = player; runner.fOffset = 5f; runner.fRotateX = 30f; runner.fSmooth = 1f;
            track = Add<CameraTrack>("Track"); track.targetPlayer = player; track.transform.position = V(-10, 10, 0);
            sprite = Add<SpriteLookAtCamera>("Sprite"); sprite.cameraTransform = track.transform; sprite.transform.position = V(30, 5, 30);
            look = Add<CharacterLookAtPlayer>("Opah"); look.targetPlayer = player; look.characterHead = Obj("Head", look.transform);
        });
        // With the player at the origin, the rig's first position is the fixed offset (90, 140,
        // -90) itself.
        Near(V(90, 140, -90), rig.transform.position);
        Assert.True(world.orthographicSize == 50f && world.transform.rotation == Quaternion.Euler(45f, -45f, 0f));

        // One frame runs at the old position before the player moves, so the next frame has to
        // pick up the change rather than the first placement.
        Host.Frame();
        player.position = V(10, 5, 20);
        Host.Frame();
        // Worked example: player (10, 5, 20) plus offset (90, ·, -90) gives (100, 140, -70); the
        // height stays 140, so the player's y of 5 is not added.
        Near(V(100, 140, -70), rig.transform.position);
        // x is the player's 10 plus fOffset 5, which gives 15; y stays at the runner's own 50; z
        // copies the player's 20.
        Near(V(15, 50, 20), runner.transform.position);
        // Only the pitch from fRotateX is applied, with no yaw towards the player.
        Near(V(30, 0, 0), runner.transform.eulerAngles);
        // A yaw of 45 matches the equal x and z steps of 20 from the track at (-10, 10, 0) to the
        // player at (10, 5, 20).
        Near(V(30, 45, 0), track.transform.eulerAngles);
        // The sprite's forward is the camera position minus its own: (-10, 10, 0) - (30, 5, 30) =
        // (-40, 5, -30).
        Near(V(-40, 5, -30).normalized, sprite.transform.forward);
        track.transform.position = V(30, 45, 0); Host.Frame(); // the sprite turns with the camera
        // After the move: (30, 45, 0) - (30, 5, 30) = (0, 40, -30).
        Near(V(0, 40, -30).normalized, sprite.transform.forward);

        Transform head = look.characterHead.transform;
        // A Stay is sent every frame, as physics would while the player remains inside; the 100
        // frames give the head time to turn fully.
        for (int i = 0; i < 100; i++) { Stay(look, player); Host.Frame(); }
        Near(V(10, -5, 20).normalized, head.forward);
        Exit(look, player);
        // Three seconds after the exit, the head must be back at exactly the identity rotation,
        // not merely close to it.
        Host.Seconds(3f);
        Assert.True(head.rotation == Quaternion.identity);
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void Job27_HouseTriggersSwitchCameraRoomAndDoor()
    {
        Component player = null, toHall = null, roomTrigger = null; BilikOpahManager house = null; ChangeRoomManager rooms = null;
        MoveInOut inDoor = null, outDoor = null; GameObject world = null, inside = null;
        Host.Build(() =>
        {
            player = Player(Vector3.zero);
            house = House(); toHall = CameraTrigger("RoomToHall");
            rooms = Rooms(); roomTrigger = RoomTrigger("TriggerToHall");
            // The two doors are wired identically in the loop below; only their names and the
            // third argument, LoadNext or LoadPrevious, differ.
            inDoor = Add<MoveInOut>("DoorIn", null, "LoadNext"); outDoor = Add<MoveInOut>("DoorOut", null, "LoadPrevious");
            world = Obj("WorldCamera"); inside = Off("StaticCamera");
            Transform pIn = Point(V(0, 0, 100)), pOut = Point(V(0, 0, -100));
            // Both doors share one world camera, one static camera and the same two landing
            // points, so the asserts can tell direction only by which camera is on and which point
            // the player stands on.
            foreach (MoveInOut d in new[] { inDoor, outDoor }) { d.goCameraWorld = world; d.goCameraStatic = inside; d.tPosIn = pIn; d.tPosOut = pOut; d.tPlayer = player.transform; }
        });
        // One frame runs before any contact so that the behaviours are set up first.
        Host.Frame();
        Enter(toHall, player);
        Enter(roomTrigger, player);
        // Cameras lists only active names, so "Hall" alone shows that the Room camera, which House
        // left on, was switched off.
        Assert.Equal("Hall", Cameras(house));
        Assert.Equal("hall", Shown(RoomList(rooms)));

        // Out through LoadPrevious, landing in LoadNext: no bounce back until the player leaves it.
        Enter(outDoor, player);
        // This models the player landing inside the other door right after a move; it must neither
        // switch the camera nor move the player again.
        Enter(inDoor, player);
        Assert.Equal("WorldCamera", Shown(world, inside));
        Near(outDoor.tPosOut.position, player.transform.position);
        // Leaving the door it landed in re-arms that door, so the next Enter acts.
        Exit(inDoor, player);
        Enter(inDoor, player);
        Assert.Equal("StaticCamera", Shown(world, inside));
        Near(inDoor.tPosIn.position, player.transform.position);
        // The player now stands in DoorOut after arriving through DoorIn, so this first contact is
        // ignored in the same way.
        Enter(outDoor, player);
        Assert.Equal("StaticCamera", Shown(world, inside));
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void HouseWalk_LeavesOnlyTheCurrentAreasCameraOn()
    {
        Component player = null; BilikOpahManager house = null;
        Host.Build(() =>
        {
            player = Player(Vector3.zero); house = House();
            // Each trigger's object name and triggerName are the same string, which lets the walk
            // look them up by name with GameObject.Find.
            foreach (string n in new[] { "RoomToHall", "HallToRoom", "HallToLounge", "LoungeToOpah", "LoungeToKakRos" }) CameraTrigger(n);
        });
        // Each step is "Message TriggerName ExpectedCamera". Entering the same trigger again goes
        // back (LoungeToOpah gives Opah, then Lounge; HallToLounge gives Lounge, then Hall). Stay
        // inside LoungeToKakRos shows KakRos, and its Exit returns to Lounge.
        string[] walk = { "Enter RoomToHall Hall", "Enter HallToLounge Lounge", "Enter LoungeToOpah Opah", "Enter LoungeToOpah Lounge",
            "Stay LoungeToKakRos KakRos", "Stay LoungeToKakRos KakRos", "Exit LoungeToKakRos Lounge", "Enter HallToLounge Hall", "Enter HallToRoom Room" };
        foreach (string step in walk)
        {
            string[] s = step.Split(' ');
            // Builds OnTriggerEnter, OnTriggerStay or OnTriggerExit from the first word and
            // delivers it with the player's collider, as physics would.
            GameObject.Find(s[1]).SendMessage("OnTrigger" + s[0], player.GetComponent<Collider>());
            // The step is rebuilt from its own first two words plus the live camera list; it
            // equals the original only when exactly the expected camera is on, because a second
            // active camera would add ",Name".
            Assert.Equal(step, s[0] + " " + s[1] + " " + Cameras(house));
        }
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void RoomTriggers_EachShowsOnlyItsRoom_OutsideChangesNothing()
    {
        Component player = null; ChangeRoomManager rooms = null;
        string[] names = { "TriggerToHall", "TriggerToKakRos", "TriggerToKitchen", "TriggerToLounge", "TriggerToOpah", "TriggerToUpin", "TriggerToOutside" };
        Host.Build(() => { player = Player(Vector3.zero); rooms = Rooms(); foreach (string n in names) RoomTrigger(n); });
        // TriggerToOutside repeats "upin": it leaves the room shown by the previous trigger as it
        // is.
        string[] shown = { "hall", "kakRos", "kitchen", "lounge", "opah", "upin", "upin" };
        for (int i = 0; i < names.Length; i++)
        {
            // The trigger is found by name, and its transform is passed as the component that
            // receives the contact.
            Enter(GameObject.Find(names[i]).transform, player);
            Assert.Equal(shown[i], Shown(RoomList(rooms)));
        }
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void Job29_WalkersFollowTheirWaypoints()
    {
        Component player = null, jump = null; NcpRun villager = null; NpcMoveToPos fizi = null; AngsaChase goose = null; UpinIpinWalk twins = null;
        Host.Build(() =>
        {
            // The player starts at (50, 0, 50), away from every walker's path; the
            // PlayerController is there for the twins' walk, which is asserted to disable it.
            player = Player(V(50, 0, 50)); player.gameObject.AddComponent<PlayerController>();
            // Waits 1 s, moves at speed 10 and has two 10-unit legs, so each leg takes about 1 s,
            // well inside the 10 s run below.
            villager = Villager(1f, 10f, V(0, 0, 10), V(10, 0, 10));
            fizi = Fizi(5f, V(-20, 0, 0), V(-20, 0, 20));
            goose = Add<AngsaChase>("Angsa", null, "Angsa"); goose.gameObject.AddComponent<Animator>(); goose.fRotateSpeed = 50f; goose.transform.position = V(30, 0, 0);
            goose.tSmokeJump = goose.transform; goose.goSmokeJump = Obj("SmokeJump"); goose.wayPointHolder = Obj("Waypoints");
            // goose.tWaypoint is never assigned here; the asserts expect it to hold these three
            // nodes at z 0, 40 and 80 under wayPointHolder.
            foreach (int z in new[] { 0, 40, 80 }) Obj("Node", goose.wayPointHolder.transform).transform.position = V(30, 0, z);
            jump = Add<BoxCollider>("JumpMarker", null, "TriggerJump");
            twins = Add<UpinIpinWalk>("Walk", null, "UpinIpin"); twins.sTriggerName = "UpinIpin"; twins.fWait = 1f; twins.fSpeedCurrent = 5f; twins.fRotateSpeed = 50f;
            twins.aUpin = Add<Animator>("Upin"); twins.tUpin = twins.aUpin.transform; twins.aIpin = Add<Animator>("Ipin"); twins.tNpcIpin = twins.aIpin.transform;
            twins.goParticle = Obj("TwinsSmoke"); twins.pSmokeWalk = twins.goParticle.AddComponent<ParticleSystem>();
            twins.sSmokeParticle = Add<SmokeParticle>("PlayerSmoke"); twins.sSmokeParticle.pSmokeWalk = twins.pSmokeWalk;
            // Both walkers use the same two-point array, so both should end near (10, 0, -10).
            twins.tWaypointUpin = Points(V(0, 0, -10), V(10, 0, -10)); twins.tWaypointIpin = twins.tWaypointUpin;
        });
        Host.Frame();
        // The goose is only started after a frame, and the next frame must pick its first
        // waypoint.
        goose.isGameStart = true;
        Host.Frame();
        Assert.Same(goose.tWaypoint[0], goose.tCurrentWaypoint);
        Host.Seconds(0.5f);
        // After 0.5 s the villager is still inside its 1 s wait at the origin, while Fizi, which
        // has no wait, has already started walking with smoke and the walk trigger.
        Near(Vector3.zero, villager.transform.position);
        Assert.True(fizi.goSmokeWalk.activeSelf && fizi.aNPCVilliger.triggers.Contains("animWalk"));

        Enter(twins, player);
        // Entering the trigger and pressing Action does not start the walk at once; it starts only
        // after fWait, which is 1 s.
        Press("Action");
        Assert.False(twins.isStart);
        Host.Seconds(1f);
        Assert.True(twins.isStart && twins.goParticle.activeSelf && twins.aIpin.triggers.Contains("RunScared"));
        // While the twins walk, the player's controller, character controller and smoke are all
        // disabled.
        Assert.False(twins.sPlayerController.enabled || twins.SCharacterController.enabled || twins.sSmokeParticle.enabled);

        Host.Seconds(10f);
        // The villager hides itself after reaching its last waypoint, about 2 units from it.
        Assert.False(villager.gameObject.activeSelf);
        Near(villager.tWaypoint[1].position, villager.transform.position, 2f);
        Near(twins.tWaypointUpin[1].position, twins.tUpin.position, 2f);
        Near(twins.tWaypointIpin[1].position, twins.tNpcIpin.position, 2f);
        Assert.Same(goose.tWaypoint[2], goose.tCurrentWaypoint);
        // The goose reaches the last node at z 80 and keeps it as its current waypoint, rather
        // than wrapping back to the first.
        Near(goose.tWaypoint[2].position, goose.transform.position, 2.5f);
        // Fizi's two points both lie on x = -20, so it should stay on that line within ±2.
        Assert.InRange(fizi.transform.position.x, -22f, -18f);

        Enter(goose, jump);
        // The jump also instantiates the smoke object, which Unity names with a "(Clone)" suffix.
        Assert.True(goose.isJump && goose.aNpcAngsa.triggers.Contains("AngsaJump") && GameObject.Find("SmokeJump(Clone)") != null);
        Exit(goose, jump);
        Assert.False(goose.isJump);
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void WaypointIndex_NcpRunHidesAfterTheLast_NpcMoveToPosWrapsToTheFirst()
    {
        NcpRun villager = null; NpcMoveToPos fizi = null;
        Host.Build(() =>
        {
            Player(Vector3.zero).gameObject.AddComponent<PlayerController>();
            // Three points all at the origin with zero wait and speed, so each waypoint counts as
            // reached at once and the index moves on every frame.
            villager = Villager(0f, 0f, Vector3.zero, Vector3.zero, Vector3.zero);
            fizi = Fizi(0f, Vector3.zero, Vector3.zero, Vector3.zero);
        });
        // Fizi's index visits 1, 2, then wraps to 0, then 1.
        int[] expected = { 1, 2, 0, 1 };
        for (int f = 0; f < 4; f++)
        {
            Host.Frame();
            Assert.Same(fizi.tWaypoint[expected[f]], fizi.tCurrentWaypoint);
            // The villager is active for the first two frames and hides once it passes the last of
            // its three points.
            Assert.Equal(f < 2, villager.gameObject.activeSelf);
        }
        // 3 is one past the last index; it does not grow further because the hidden villager no
        // longer updates.
        Assert.Equal(3, villager.iWaypointSwitch);
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void Job31_CoffeeCutsceneFadesMovesTheFiveAndTheDialogueGivesTheControlsBack()
    {
        Component player = null; TriggerCutSceneCoffee c = null; tk2dSprite square = null; dailogWithoutTrigger talk = null; Camera gui = null;
        Transform[] who = new Transform[5], spot = new Transform[5];
        Host.Build(() =>
        {
            // With English selected, the dialogue is expected to show the sInfoTextEng line.
            BuildSoundManager(); SplashScreenManager.setLanguage = "English";
            player = Player(Vector3.zero);
            // Targets lie at (0,0,5), (2,0,5) … (8,0,5), all turned 180° about y, so both position
            // and rotation can be checked for each character.
            for (int i = 0; i < 5; i++) { who[i] = Obj("Character" + i).transform; spot[i] = Point(V(2 * i, 0, 5)); spot[i].rotation = Quaternion.Euler(0f, 180f, 0f); }
            c = Add<TriggerCutSceneCoffee>("TriggerCoffee");
            c.tIpin = who[0]; c.tBelalang = who[1]; c.tMail = who[2]; c.tFizi = who[3]; c.tSusanti = who[4];
            c.tIpinPos = spot[0]; c.tBelalangPos = spot[1]; c.tMailPos = spot[2]; c.tFiziPos = spot[3]; c.tSusantiPos = spot[4];
            c.goJoystickBG = Control("JoystickBG"); c.goMobileJoystick = Control("Joystick"); c.goJumpButton = Control("Jump");
            c.goActionbutton = Control("Action"); c.goPauseMenuButton = Obj("Pause");
            c.goCameraWalk = Obj("CameraWalk"); c.goCameraTalk = Off("CameraTalk"); c.goDailogWithoutTrigger01 = Off("Dailog01");
            // The fade square starts fully transparent, so any alpha it gains comes from the
            // cutscene's fade-out.
            c.sFadeEffects = Add<FadeEffects>("Fade"); square = Add<tk2dSprite>("Square"); square.color = Color.clear;
            c.sFadeEffects.squareSprite = square.gameObject;

            // The dialogue as the scene saves it on its inactive object: to open when shown.
            talk = c.sDailogWithoutTrigger01 = c.goDailogWithoutTrigger01.AddComponent<dailogWithoutTrigger>(); talk.isBoxOut = talk.isInfoOut = true;
            // The GUI camera sits 10 units straight in front of the DailogButton collider, so the
            // click at (0, 500, 0) lands on it.
            talk.cCamGUI = gui = Add<Camera>("GuiCamera"); gui.transform.position = V(0, 500, -10); Add<BoxCollider>("Next", null, "DailogButton").transform.position = V(0, 500, 0);
            talk.dialogueBlackSquare = Obj("Black"); talk.pauseButton = c.goPauseMenuButton; talk.goController = new[] { c.goJoystickBG, c.goMobileJoystick, c.goJumpButton, c.goActionbutton };
            talk.aDailogBox = Add<Animator>("Box"); talk.aCharacter = new[] { Add<Animator>("Ipin") }; talk.sAnimTrigger = new[] { "talk" };
            talk.sInfoTextBM = new[] { "Kopi!" }; talk.sInfoTextEng = new[] { "Coffee!" }; talk.sNameText = new[] { "Ipin" };
            talk.tk2dInfoText = Add<tk2dTextMesh>("Text"); talk.tk2dNameText = Add<tk2dTextMesh>("Name");
            talk.lmFaceMask = new LayerMask[1]; talk.cFaceCamera = Add<Camera>("Face"); talk.tFaceCamera = new[] { who[0] };
        });
        Host.Frame();
        Enter(c, player);
        // Half a second in, the screen is mid-fade, the controls and pause are hidden, and the
        // characters are not yet moved.
        Host.Seconds(0.5f);
        Assert.InRange(square.color.a, 0.1f, 0.9f);
        Assert.False(c.goJoystickBG.GetComponent<Image>().enabled || c.goActionbutton.GetComponent<Image>().enabled || c.goPauseMenuButton.activeSelf);
        Near(Vector3.zero, who[0].position);
        Host.Seconds(0.6f); // black, and the fade-in just begun: they are already moved
        Assert.InRange(square.color.a, 0.8f, 0.99f);
        Near(spot[0].position, who[0].position);

        // At about 3 s in total, the fade-in has finished and the talk camera has replaced the
        // walk camera.
        Host.Seconds(1.9f);
        Assert.Equal(0f, square.color.a);
        Assert.Equal("CameraTalk", Shown(c.goCameraWalk, c.goCameraTalk));
        for (int i = 0; i < 5; i++) { Near(spot[i].position, who[i].position); Assert.True(who[i].rotation == spot[i].rotation); }
        // The dialogue has opened with its English line and name, and isDailogNow marks the
        // cutscene as waiting on it.
        Assert.True(c.isDailogNow && talk.isBoxOutNow && talk.tk2dInfoText.text == "Coffee!" && talk.tk2dNameText.text == "Ipin");
        // The controls stay hidden for as long as the dialogue is open.
        Assert.False(c.goJoystickBG.GetComponent<Image>().enabled || c.goPauseMenuButton.activeSelf);
        // One click on Next ends the one-line dialogue, which hides it and gives back the touch
        // controls and the pause button.
        Click(gui, V(0, 500, 0));
        Assert.True(!talk.gameObject.activeSelf && c.goJoystickBG.GetComponent<Image>().enabled && c.goActionbutton.GetComponent<Image>().enabled && c.goPauseMenuButton.activeSelf);
        Assert.Empty(Host.errors);
    }

    /// <summary>
    /// Every test's player is a CharacterController, so GetComponent&lt;Collider&gt;() on it finds
    /// something to send with the trigger messages.
    /// </summary>
    static Component Player(Vector3 at) { Component p = Add<CharacterController>("Player", null, "Player"); p.transform.position = at; return p; }
    static Transform Point(Vector3 at) { Transform t = Obj("Point").transform; t.position = at; return t; }
    static Transform[] Points(params Vector3[] at) { return at.Select(Point).ToArray(); }
    static GameObject Off(string name) { GameObject go = Obj(name); go.SetActive(false); return go; }
    static GameObject Control(string name) { GameObject go = Obj(name); go.AddComponent<Image>(); return go; }
    /// <summary>
    /// Joins the names of the active objects in argument order; the result is an empty string if
    /// none is active.
    /// </summary>
    static string Shown(params GameObject[] gos) { return string.Join(",", gos.Where(g => g.activeSelf).Select(g => g.name)); }
    /// <summary>
    /// The order here fixes how two active cameras would read, e.g. "Room,Hall".
    /// </summary>
    static string Cameras(BilikOpahManager m) { return Shown(m.goRoomCamera, m.goHallCamera, m.goLoungeCamera, m.goOpahCamera, m.goKakRosCamera); }
    static GameObject[] RoomList(ChangeRoomManager m) { return new[] { m.goHall, m.goKakRos, m.goKitchen, m.goLounge, m.goOpah, m.goUpin }; }
    static ChangeCameraOnTrigger CameraTrigger(string n) { ChangeCameraOnTrigger t = Add<ChangeCameraOnTrigger>(n); t.triggerName = n; return t; }
    static ChangeRoomTrigger RoomTrigger(string n) { ChangeRoomTrigger t = Add<ChangeRoomTrigger>(n); t.roomTriggerName = n; return t; }

    static BilikOpahManager House()
    {
        BilikOpahManager m = Add<BilikOpahManager>("House");
        // Only the Room camera starts on, matching a walk that begins in the room.
        m.goRoomCamera = Obj("Room"); m.goHallCamera = Off("Hall"); m.goLoungeCamera = Off("Lounge"); m.goOpahCamera = Off("Opah"); m.goKakRosCamera = Off("KakRos");
        return m;
    }

    static ChangeRoomManager Rooms()
    {
        ChangeRoomManager m = Add<ChangeRoomManager>("Rooms");
        // All rooms start shown, so each trigger's check proves that the others were hidden.
        m.goHall = Obj("hall"); m.goKakRos = Obj("kakRos"); m.goKitchen = Obj("kitchen"); m.goLounge = Obj("lounge"); m.goOpah = Obj("opah"); m.goUpin = Obj("upin");
        return m;
    }

    static NcpRun Villager(float wait, float speed, params Vector3[] path)
    {
        NcpRun n = Add<NcpRun>("Villager");
        n.aNPCVilliger = n.gameObject.AddComponent<Animator>(); n.tNpcVilliger = n.transform;
        n.fWaiTime = wait; n.fSpeedCurrent = speed; n.fRotateSpeed = 50f; n.tWaypoint = Points(path);
        return n;
    }

    static NpcMoveToPos Fizi(float speed, params Vector3[] path)
    {
        NpcMoveToPos n = Add<NpcMoveToPos>("Fizi");
        n.aNPCVilliger = n.gameObject.AddComponent<Animator>(); n.tNpcVilliger = n.transform;
        n.goSmokeWalk = Obj("SmokeWalk", n.transform); n.pSmokeWalk = n.goSmokeWalk.AddComponent<ParticleSystem>();
        n.fSpeedCurrent = speed; n.fRotateSpeed = 50f; n.tWaypoint = Points(path);
        n.sDailogTriggerBubble = Add<dailogTriggerBubble>("Bubble"); n.sDailogTriggerBubble.sInfoText = new[] { "Hai" };
        return n;
    }

    static Vector3 V(float x, float y, float z) { return new Vector3(x, y, z); }
    /// <summary>
    /// A plain distance test; the default tolerance is 0.01, and the message shows both vectors
    /// when it fails.
    /// </summary>
    static void Near(Vector3 expected, Vector3 actual, float within = 0.01f) { Assert.True(Vector3.Distance(expected, actual) < within, expected + " != " + actual); }
}
