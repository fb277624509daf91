/*
 * Drives the splash screen, save slots, SoundManager and two house triggers through the simulated
 * Host, and asserts on component state and on Host.errors. Each scenario builds its objects inside
 * Host.Build callbacks and moves time with Host.Frame, Host.Seconds and Host.Step. The helpers
 * chain together: SplashUntilButtons builds the sound and save managers and the splash objects,
 * and EnglishThenHouse clicks English, waits for the main menu and adds a player. BootProfile and
 * SaveIn store a slot through a chapter scene's ProfileValueSetter, while FreshProfileManager
 * rebuilds ProfileManager so that Stored and Slot can read the values back. Static fields such as
 * SplashScreenManager.setLanguage, triggerObjects.isClose and the SpecialItemManager flags are set
 * before building, because they live outside any built object.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// Jobs 1, 2, 3, 8 and 9, and the save-slot rules they rest on.
public class SplashSaveSoundTests : GameTest
{
    [Fact]
    public void Job1_EnglishButtonSetsLanguageAndLoadsMainMenu()
    {
        // The helper returns with the language buttons shown and the logo hidden, which the next
        // assertion checks before the animation is finished by hand.
        SplashScreenManager splash = SplashUntilButtons();
        GameObject splashAnimation = GameObject.Find("SplashAnimation");
        Assert.True(!splash.logoCALSARIX.activeSelf && splash.languageEng.activeSelf && splash.languageBM.activeSelf);
        // After AnimationFinish and one frame, the animation object is destroyed; a destroyed
        // Unity object compares equal to null, and the following assertion relies on that.
        splashAnimation.SendMessage("AnimationFinish", 1);
        Host.Frame();
        Assert.True(splashAnimation == null);

        // The click goes through Camera.main and hits the English button's 3x1 collider centred at
        // x = 2.
        Click(Camera.main, splash.languageEng.transform.position);
        Assert.Equal(Language.English, LanguageManager.language);
        Assert.True(splash.loadingIconEng.activeSelf && !splash.languageEng.activeSelf);
        Assert.Contains(splash.languageButtonSound, SoundManager.instance.soundSource.played);

        // 0.52 seconds is long enough for the switch to 1_MainMenu; after the load the splash
        // manager compares as null while SoundManager.instance remains.
        Host.Seconds(0.52f);
        Assert.Equal("1_MainMenu", SceneManager.GetActiveScene().name);
        Assert.True(splash == null && SoundManager.instance != null);
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void Job2_ChapterSceneSavesSlot1AndFreshProfileManagerResumesIt()
    {
        tk2dTextMesh[] slotTexts = BootProfile(ProfileManager.UserAccount.Account01);
        // Chapter 1 in this scene stores the chapter name, the checkpoint "What's that noise?" and
        // a highest scene of 1, read from slot 1 and joined with "|".
        SaveIn("Chapter1_02_AtokTreasureChest", 1);
        Assert.Equal("Chapter 1|What's that noise?|1", Stored("Chapter Checkpoint Highest"));

        Host.Seconds(3.5f);
        GameObject.Find("ProfileValueSetter").SendMessage("OnApplicationPause", true);
        // The comparison rounds to two decimals, so 3.52 must match the stored time to within that
        // rounding.
        Assert.Equal(3.52f, float.Parse(Stored("Time")), 2);
        // The slot text shows whole seconds, so the 3.52 s of play appears as 0:00:03 under the
        // chapter and checkpoint lines.
        Assert.Equal("Chapter 1\nWhat's that noise?\n0:00:03", slotTexts[0].shownText);

        // The rebuilt ProfileManager holds only what it reads back from storage, so these
        // assertions prove the save persisted rather than survived in memory.
        ProfileManager fresh = FreshProfileManager();
        Assert.Equal(3.52f, fresh.user01_playTime, 2);
        Assert.Equal("1|What's that noise?|1|Chapter1_02_AtokTreasureChest",
            Slot(fresh, 1, "chapterNum checkPointName highestSceneNum sceneName"));
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void Job3_EverySoundManagerCallReachesItsSource()
    {
        AudioClip music = Clip("Music", 10f), music2 = Clip("Music2", 10f), jingle = Clip("Jingle", 1f);
        AudioClip hurt1 = Clip("Hurt1", 1f), hurt2 = Clip("Hurt2", 1f);
        SoundManager sm = null;
        Host.Build(() => { sm = BuildSoundManager(); });
        // The same clip is played again after ten steps, and the next assertion requires that it
        // is not recorded a second time.
        sm.PlayMusic(music);
        Host.Step(10);
        sm.PlayMusic(music);
        Assert.True(sm.musicSource.isPlaying && sm.musicSource.loop && sm.musicSource.played.Count == 1);
        sm.PlayMusic(music2);
        sm.PlayAmbience(music);
        // Twenty-five requests for the same jingle, one per frame, leave only one play on the
        // jingle source, as the later assertion on jingleSource.played shows.
        for (int i = 0; i < 25; i++) { sm.PlayJingle(jingle); Host.Frame(); }
        sm.PlaySound(jingle);
        // The clip is picked at random from the two, so played[1] is used as its own expectation
        // further down and is only checked for membership.
        sm.RandomiseSound(hurt1, hurt2);
        Assert.InRange(sm.soundSource.pitch, sm.fLowPitch, sm.fHighPitch);
        // With a single clip there is no choice, so hurt2 is always the third sound played.
        sm.RandomiseSound(hurt2);
        Assert.Equal(new[] { music, music2 }, sm.musicSource.played);
        Assert.True(sm.ambienceSource.isPlaying && sm.ambienceSource.loop);
        Assert.Equal(new[] { jingle }, sm.jingleSource.played);
        Assert.Equal(new[] { jingle, sm.soundSource.played[1], hurt2 }, sm.soundSource.played);
        Assert.Contains(sm.soundSource.played[1], new[] { hurt1, hurt2 });
        sm.StopMusic(music2);
        Assert.False(sm.musicSource.isPlaying);
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void Job8_OpahSpeaksEnglishThenOpensStoryWindow()
    {
        PlayerController player = EnglishThenHouse();
        // These flags decide the story buttons: with the bandana and the ship set and the other
        // four cleared, only buttons 0 and 4 are expected to show.
        SpecialItemManager.specialBandana = SpecialItemManager.specialShip = true;
        SpecialItemManager.specialOnion = SpecialItemManager.specialGrassHopper = false;
        SpecialItemManager.specialBananaRock = SpecialItemManager.specialRedBowl = false;
        dialogueTriggerOpah opah = null;
        SpecialItemManager items = null;
        Host.Build(() =>
        {
            items = Add<SpecialItemManager>("SpecialItemManager");
            items.goStoryWindow = Hidden("StoryWindow");
            items.goStoryButton = new GameObject[6];
            for (int i = 0; i < 6; i++) items.goStoryButton[i] = Hidden("StoryButton" + i);
            opah = Trigger<dialogueTriggerOpah>("OpahTrigger");
            opah.aDailogBubble = Hidden("DailogBubble").AddComponent<Animator>();
            // Two lines per language; English was chosen at the splash, so the EN lines are the
            // ones expected in the text mesh.
            opah.sInfoTextBM = new[] { "BM 1", "BM 2" }; opah.sInfoTextEnglish = new[] { "EN 1", "EN 2" };
            opah.tk2dInfoText = Add<tk2dTextMesh>("InfoText");
            opah.goController = new GameObject[3];
            // Each controller gets an Image, because the dialogue disables these images while it
            // is open.
            for (int i = 0; i < 3; i++) opah.goController[i] = Add<Image>("Control" + i).gameObject;
        });
        Host.Frame();

        Action(opah, player, true);
        Assert.True(opah.aDailogBubble.gameObject.activeSelf && !opah.goController[0].GetComponent<Image>().enabled);
        Assert.Equal("EN 1", opah.tk2dInfoText.text);
        Action(opah, player, true);
        Assert.Equal("EN 2", opah.tk2dInfoText.text);

        // A press after the last line closes the bubble and opens the story window instead of
        // showing another line.
        Action(opah, player, false);
        Assert.True(items.goStoryWindow.activeSelf && !opah.aDailogBubble.gameObject.activeSelf);
        for (int i = 0; i < 6; i++) Assert.Equal(i == 0 || i == 4, items.goStoryButton[i].activeSelf);
        // The wait of 0.6 s comes before the next press; after the exit, the bubble must be closed
        // and isClose must be false again.
        Host.Seconds(0.6f); Action(opah, player, true); Exit(opah, player); // open again, then walk out
        Assert.True(!opah.aDailogBubble.gameObject.activeSelf && !triggerObjects.isClose);
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void Job9_CleanUpRoomSpeaksEnglishThenSwapsRooms()
    {
        PlayerController player = EnglishThenHouse();
        triggerCleanUpRoom cleanUp = null; Chapter0RumahOpahManager house = null; tk2dSprite square = null;
        Host.Build(() =>
        {
            house = Add<Chapter0RumahOpahManager>("House");
            house.messyRoom = Obj("MessyRoom"); house.cleanedRoom = Hidden("CleanedRoom");
            house.triggerSpecialItem = Hidden("SpecialItem"); house.triggerKakRosDialogue02 = Hidden("KakRos02");
            cleanUp = Trigger<triggerCleanUpRoom>("CleanUp");
            cleanUp.animDialogueBubble = Add<Animator>("Bubble");
            cleanUp.dialogueSentenceBM = new[] { "BM" }; cleanUp.dialogueSentenceEnglish = new[] { "EN" };
            cleanUp.dialogueText = Add<tk2dTextMesh>("Text");
            cleanUp.joystickBg = Add<Image>("Bg"); cleanUp.mobileJoystick = Add<Image>("Stick");
            cleanUp.jumpButton = Add<Image>("Jump"); cleanUp.actionButton = Add<Image>("Act");
            cleanUp.pauseButton = Obj("Pause"); cleanUp.hintButton = Obj("Hint");
            cleanUp.fadeEffectBlack = Add<FadeEffects>("FadeBlack");
            square = Add<tk2dSprite>("Square");
            // The fade square starts fully transparent, so an alpha of 1 later shows that the fade
            // to black ran.
            square.color = Color.clear;
            cleanUp.fadeEffectBlack.squareSprite = square.gameObject;
            cleanUp.cleaningUpSound = Clip("CleaningUp", 1.5f); cleanUp.secretFoundJingle = Clip("Found", 2f);
        });
        Host.Frame();

        Action(cleanUp, player, true);
        Assert.Equal("EN", cleanUp.dialogueText.text);
        // Pressing past the only line starts the clean-up: the collider, the pause button and the
        // action button are all turned off, and the cleaning sound is played.
        Action(cleanUp, player, false);
        Assert.False(cleanUp.GetComponent<Collider>().enabled || cleanUp.pauseButton.activeSelf || cleanUp.actionButton.enabled);
        Assert.Contains(cleanUp.cleaningUpSound, SoundManager.instance.soundSource.played);

        // At 1.2 s the screen is black but the messy room is still active; by 1.6 s the rooms have
        // swapped and the jingle is set, and by 2.7 s the fade is back at alpha 0.
        Host.Seconds(1.2f);
        Assert.True(square.color.a == 1f && house.messyRoom.activeSelf);
        Host.Seconds(0.4f);
        Assert.True(!house.messyRoom.activeSelf && house.cleanedRoom.activeSelf);
        Assert.True(house.triggerSpecialItem.activeSelf && house.triggerKakRosDialogue02.activeSelf);
        Assert.True(SoundManager.instance.jingleSource.clip == cleanUp.secretFoundJingle && cleanUp.actionButton.enabled);
        Host.Seconds(1.1f);
        Assert.Equal(0f, square.color.a);
        Assert.Empty(Host.errors);
    }

    // Slots 2 and 3 have their own save code; an unsaved slot reads as a new game.
    [Theory]
    [InlineData(2)]
    [InlineData(3)]
    public void SlotRoundTrip_OnlyTheSelectedSlotIsStored(int slot)
    {
        // The slot number is cast straight to the UserAccount enum.
        BootProfile((ProfileManager.UserAccount)slot);
        // Play time is set before the save, so playTime in the slot must read 75.
        ProfileManager.instance.totalPlayTime = 75f;
        SaveIn("Chapter1_04_Inderaloka", 2);

        ProfileManager fresh = FreshProfileManager();
        // Chapter 2 in this scene stores the checkpoint "Stranger in the woods" and a highest
        // scene of 3.
        Assert.Equal("2|Stranger in the woods|3|75|Chapter1_04_Inderaloka",
            Slot(fresh, slot, "chapterNum checkPointName highestSceneNum playTime sceneName"));
        // Slot 1 was never saved in this test, so it keeps the new-game values -1, New Game and
        // 00_CutSceneManager.
        Assert.Equal("-1|New Game|00_CutSceneManager", Slot(fresh, 1, "chapterNum checkPointName sceneName"));
        Assert.Empty(Host.errors);
    }

    // An earlier scene moves the checkpoint back, not the highest scene.
    [Fact]
    public void HighestScene_OnlyGrows()
    {
        BootProfile(ProfileManager.UserAccount.Account01);
        SaveIn("Chapter1_04_Inderaloka", 1);
        // The second save is an earlier scene: sceneName follows it, but highestSceneNum stays at
        // the 3 reached first.
        SaveIn("Chapter1_02_AtokTreasureChest", 1);
        Assert.Equal("3|Chapter1_02_AtokTreasureChest", Slot(FreshProfileManager(), 1, "highestSceneNum sceneName"));
        Assert.Empty(Host.errors);
    }

    // Chapter 0 is stored as "Prologue" and read back as 0.
    [Fact]
    public void ChapterZero_SavedAsPrologue_ReadBackAsZero()
    {
        BootProfile(ProfileManager.UserAccount.Account01);
        // Chapter 0 is stored under "Chapter" as the text Prologue, and both the live and the
        // reloaded chapter number must come back as 0.
        SaveIn("Chapter1_01_TokDalangStore", 0);
        Assert.Equal("Prologue", Stored("Chapter"));
        Assert.Equal(0, ProfileManager.instance.chapterNumber);
        Assert.Equal(0, FreshProfileManager().user01_chapterNum);
        Assert.Empty(Host.errors);
    }

    // Boot and splash objects as the example wires them, run until the buttons show.
    static SplashScreenManager SplashUntilButtons()
    {
        // The language is preset to BM before the build, so the English click in the tests is what
        // changes it.
        SplashScreenManager.setLanguage = "BM";
        SplashScreenManager splash = null;
        Host.Build(() =>
        {
            BuildSoundManager();
            SaveManagers();
            // The MainCamera tag is what lets Camera.main find this camera; at z = -10 it faces
            // the buttons placed at z = 0.
            Add<Camera>("Main Camera", null, "MainCamera").transform.position = new Vector3(0f, 0f, -10f);
            splash = Add<SplashScreenManager>("SplashScreenManager");
            splash.logoCALSARIX = Obj("LogoCALSARIX"); splash.logoZENDETEC = Obj("LogoZENDETEC");
            // Both buttons are 3 units wide at x = -2 and x = 2, so they span -3.5 to -0.5 and 0.5
            // to 3.5 and a click cannot hit both.
            splash.languageBM = Button("LanguageBM", -2f); splash.languageEng = Button("LanguageEng", 2f);
            splash.textBM = Hidden("TextBM"); splash.textEng = Hidden("TextEng");
            splash.loadingIconBM = Hidden("LoadingBM"); splash.loadingIconEng = Hidden("LoadingEng");
            splash.languageButtonSound = Clip("LanguageButton", 0.5f);
            Add<SplashAnimationEvents>("SplashAnimation").gameObject.AddComponent<Splash>();
        });
        Host.Frame();
        // The buttons are shown by the animation event sent here, not by real animation playback;
        // 2.1 s then lets the splash finish showing them.
        GameObject.Find("SplashAnimation").SendMessage("ShowButtons");
        Host.Seconds(2.1f);
        return splash;
    }

    // English chosen by a click, then the house scene's player.
    static PlayerController EnglishThenHouse()
    {
        SplashScreenManager splash = SplashUntilButtons();
        Click(Camera.main, splash.languageEng.transform.position);
        while (SceneManager.GetActiveScene().name != "1_MainMenu") Host.Frame();
        // The static flag is cleared so that no earlier test's value carries into the trigger
        // checks.
        triggerObjects.isClose = false;
        PlayerController player = null;
        Host.Build(() =>
        {
            GameObject go = Obj("Player", null, "Player");
            go.AddComponent<CharacterController>();
            player = go.AddComponent<PlayerController>();
        });
        return player;
    }

    static T Trigger<T>(string name) where T : Component
    {
        T trigger = Add<T>(name);
        // The trigger collider lets Enter, Stay and Exit from the test helpers reach the
        // component.
        trigger.gameObject.AddComponent<BoxCollider>().isTrigger = true;
        return trigger;
    }

    static GameObject Button(string name, float x)
    {
        GameObject button = Hidden(name);
        button.transform.position = new Vector3(x, 0f, 0f);
        button.AddComponent<BoxCollider>().size = new Vector3(3f, 1f, 1f);
        return button;
    }

    /// <summary>
    /// Objects start inactive so that the code under test is what shows them.
    /// </summary>
    static GameObject Hidden(string name) { GameObject go = Obj(name); go.SetActive(false); return go; }

    // One Action press in the trigger, optionally one more stay to show the new line.
    static void Action(Component trigger, Component player, bool thenStay)
    {
        // The button is held for one frame and Stay is delivered while it is still down; it is
        // then released and another frame runs, so each call counts as a single press.
        Input.SetButton("Action", true);
        Host.Frame();
        Stay(trigger, player);
        Input.SetButton("Action", false);
        Host.Frame();
        if (thenStay) Stay(trigger, player);
    }

    // Save managers (slot texts kept with AccountsManager) and a chosen slot.
    static tk2dTextMesh[] BootProfile(ProfileManager.UserAccount account)
    {
        tk2dTextMesh[] texts = null;
        Host.Build(() => { texts = SaveManagers(); });
        Host.Frame();
        // The account is chosen only after a frame has run on the newly built managers.
        ProfileManager.instance.userAccount = account;
        return texts;
    }

    static tk2dTextMesh[] SaveManagers()
    {
        Add<ProfileManager>("ProfileManager");
        AccountsManager accounts = Add<AccountsManager>("AccountsManager");
        accounts.tk2dSlotText = new tk2dTextMesh[3];
        // The slot texts are parented under AccountsManager and returned, so tests can read the
        // text each slot shows.
        for (int i = 0; i < 3; i++) accounts.tk2dSlotText[i] = Add<tk2dTextMesh>("Slot" + i, accounts.transform);
        return accounts.tk2dSlotText;
    }

    // A chapter scene whose ProfileValueSetter saves on its first frame.
    static void SaveIn(string scene, int chapter)
    {
        SceneManager.LoadScene(scene);
        // A frame runs after the load so the chapter scene is active before the setter is added to
        // it; the frame after the build lets the setter save.
        Host.Frame();
        Host.Build(() => { Add<ProfileValueSetter>("ProfileValueSetter").localChapterNum = chapter; });
        Host.Frame();
    }

    // The app restarted: a new ProfileManager reads the stored slots.
    static ProfileManager FreshProfileManager()
    {
        SceneManager.LoadScene("1_MainMenu");
        // The old ProfileManager is destroyed and a frame runs, so the new one built next becomes
        // ProfileManager.instance and reads from storage.
        Object.Destroy(ProfileManager.instance.gameObject);
        Host.Frame();
        Host.Build(() => { Add<ProfileManager>("ProfileManager"); });
        Host.Frame();
        return ProfileManager.instance;
    }

    // Stored fields of slot 1, or a slot's fields in a ProfileManager, joined with "|".
    static string Stored(string fields)
    {
        // Each space-separated key is read from slot 1 with default 0; for example "Chapter
        // Checkpoint Highest" yields three values joined with "|".
        return string.Join("|", fields.Split(' ').Select(f => AccountsManager.instance.getValue(f, 1, 0)));
    }

    static string Slot(ProfileManager pm, int slot, string fields)
    {
        // Field names are built by reflection, so slot 2 with "playTime" reads user02_playTime
        // from the given manager.
        return string.Join("|", fields.Split(' ').Select(f => typeof(ProfileManager).GetField("user0" + slot + "_" + f).GetValue(pm)));
    }
}
