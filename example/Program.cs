/*
 * Drives the game's first scenes one step at a time and prints what results. The Build lambdas
 * create each scene's objects and store them in Main's locals, which the later steps read. The
 * splash step sends the animation events, taps the English button and runs frames until the main
 * menu loads. The chapter step selects save slot 1, loads its chapter scene, adds a
 * ProfileValueSetter for chapter 1, waits three seconds and sends a pause. Slot 1's saved values
 * are then read back through AccountsManager.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The start: does Unity's part for the game's first scenes. It builds each scene's objects from
/// the game's classes, as the scenes hold them, sends what the host sends (animation events, taps,
/// the app going to the background) and runs frames.
/// </summary>
static class Program
{
    static void Main()
    {
        // Boot and splash screen.
        SplashScreenManager splash = null;
        // These start as null, and the code after Build reads them, so it relies on the lambda
        // having run by the time Build returns.
        GameObject splashAnimation = null;
        Camera camera = null;
        Host.Build(() =>
        {
            GameObject sound = new GameObject("SoundManager");
            SoundManager soundManager = sound.AddComponent<SoundManager>();
            soundManager.musicSource = sound.AddComponent<AudioSource>();
            soundManager.ambienceSource = sound.AddComponent<AudioSource>();
            soundManager.jingleSource = sound.AddComponent<AudioSource>();
            soundManager.soundSource = sound.AddComponent<AudioSource>();
            new GameObject("ProfileManager").AddComponent<ProfileManager>();
            // An empty slot-text array makes the loop in UpdateText run zero times, since this
            // scene has no slot texts.
            new GameObject("AccountsManager").AddComponent<AccountsManager>().tk2dSlotText = new tk2dTextMesh[0];

            camera = new GameObject("Main Camera").AddComponent<Camera>();
            // The MainCamera tag makes this Camera.main, which PlayerController reads to turn
            // stick input. At z = -10, looking along +z, it sees the buttons placed at z = 0.
            camera.gameObject.tag = "MainCamera";
            camera.transform.position = new Vector3(0f, 0f, -10f);

            splash = new GameObject("SplashScreenManager").AddComponent<SplashScreenManager>();
            splash.logoCALSARIX = new GameObject("LogoCALSARIX");
            splash.logoZENDETEC = new GameObject("LogoZENDETEC");
            // The buttons sit at x = -2 and x = 2 and are 3 wide, so they span -3.5 to -0.5 and
            // 0.5 to 3.5 and do not overlap.
            splash.languageBM = Button("LanguageBM", -2f);
            splash.languageEng = Button("LanguageEng", 2f);
            splash.textBM = Hidden("TextBM");
            splash.textEng = Hidden("TextEng");
            splash.loadingIconBM = Hidden("LoadingIconBM");
            splash.loadingIconEng = Hidden("LoadingIconEng");
            // 22050 samples at 44100 Hz on one channel make a half-second clip.
            splash.languageButtonSound = AudioClip.Create("LanguageButton", 22050, 1, 44100, false);

            splashAnimation = new GameObject("SplashAnimation");
            splashAnimation.AddComponent<SplashAnimationEvents>();
            splashAnimation.AddComponent<Splash>();
        });
        Host.Frame();

        // The splash animation's events: the logos are shown, then the animation is done.
        splashAnimation.SendMessage("ShowButtons");
        splashAnimation.SendMessage("AnimationFinish", 1);
        Host.Seconds(2.1f);
        Console.WriteLine("Language buttons shown: " + splash.languageEng.activeSelf);

        // The tap aims at the English button's screen point and holds the button for exactly one
        // frame before releasing it.
        Input.mousePosition = camera.WorldToScreenPoint(splash.languageEng.transform.position);
        Input.SetMouseButton(0, true);
        Host.Frame();
        Input.SetMouseButton(0, false);
        // The loop has no frame limit, so Main waits here for as long as the scene takes to load.
        RunUntilScene("1_MainMenu");
        // LanguageManager.language is derived from setLanguage: "English" gives English, and any
        // other value gives BahasaMalaysia.
        Console.WriteLine("Language chosen: " + SplashScreenManager.setLanguage + " (" + LanguageManager.language + ")");

        // Main menu: the first save slot is chosen, and its chapter starts.
        ProfileManager.instance.userAccount = ProfileManager.UserAccount.Account01;
        // Account01 makes changeValue write keys for slot 1, such as "Chapter1_0", which Slot
        // reads back below.
        SceneManager.LoadScene("Chapter1_01_TokDalangStore");
        RunUntilScene("Chapter1_01_TokDalangStore");

        ProfileValueSetter setter = null;
        Host.Build(() =>
        {
            setter = new GameObject("ProfileValueSetter").AddComponent<ProfileValueSetter>();
            setter.localChapterNum = 1;
        });
        Host.Seconds(3f);
        // SendMessage reaches every component on the setter's object that has OnApplicationPause.
        setter.gameObject.SendMessage("OnApplicationPause", true);

        // A field that was never saved prints its empty default: "----", "New Game" or "0".
        Console.WriteLine("Slot 1: chapter " + Slot("Chapter") + ", checkpoint " + Slot("Checkpoint")
            + ", play time " + Slot("Time") + " s, highest scene " + Slot("Highest"));
    }

    /// <summary>
    /// The collider is 3 by 1 by 1 so a tap can hit the button, but the button stays inactive until
    /// something turns it on.
    /// </summary>
    static GameObject Button(string name, float x)
    {
        GameObject button = Hidden(name);
        button.transform.position = new Vector3(x, 0f, 0f);
        button.AddComponent<BoxCollider>().size = new Vector3(3f, 1f, 1f);
        return button;
    }

    static GameObject Hidden(string name)
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        return go;
    }

    static void RunUntilScene(string name)
    {
        while (SceneManager.GetActiveScene().name != name) Host.Frame();
        Console.WriteLine("Scene loaded: " + name);
    }

    /// <summary>
    /// This reads column 0 of slot 1. For example, Slot("Time") reads the key "Time1_0".
    /// </summary>
    static string Slot(string field) { return AccountsManager.instance.getValue(field, 1, 0); }
}
