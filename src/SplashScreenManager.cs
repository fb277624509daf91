/*
 * Runs the splash scene's language choice. SplashScreen starts a sequence that hides the two logos
 * after one second and shows both language buttons and their texts one second later. In Update, a
 * mouse release whose ray from the main camera hits a button's collider within 100 units does
 * three things: it sets the static setLanguage to "BM" or "English", shows that language's loading
 * icon and starts the scene change.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SplashScreenManager : MonoBehaviour
{
    public static SplashScreenManager instance = null;

    public RaycastHit hit;
    public static string setLanguage;

    [Header("GUI OBJECTS")]
    public GameObject logoCALSARIX;
    public GameObject logoZENDETEC;
    public GameObject languageBM;
    public GameObject languageEng;
    Collider languageBMCollider;
    Collider languageEngCollider;
    public GameObject textEng;
    public GameObject textBM;

    public GameObject loadingIconEng;
    public GameObject loadingIconBM;

    [Header("SOUNDS")]
    public AudioClip calsarixSound;
    public AudioClip languageButtonSound;

    /// <summary>
    /// Keeps the first instance so SplashAnimationEvents can reach it; this object is not marked to
    /// survive scene loads.
    /// </summary>
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
        }
    }
    // Start is called before the first frame update
    void Start()
    {
        // Both language objects need a Collider, or Update throws when it raycasts against a null
        // collider.
        languageBMCollider = languageBM.GetComponent<Collider>();
        languageEngCollider = languageEng.GetComponent<Collider>();
    }

    // Update is called once per frame
    void Update()
    {

        if(Input.GetMouseButtonUp(0))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

            if (languageBMCollider.Raycast(ray, out hit, 100))
            {
                setLanguage = "BM";
                loadingIconBM.SetActive(true);
                StartCoroutine(PlaySoundBeforeLoadScene(languageButtonSound));
            }

            if (languageEngCollider.Raycast(ray, out hit, 100))
            {
                setLanguage = "English";
                loadingIconEng.SetActive(true);
                StartCoroutine(PlaySoundBeforeLoadScene(languageButtonSound));
            }
        }
    }

    /// <summary>
    /// Hides the buttons and texts, then waits the clip's length so the sound finishes before
    /// LoadScene replaces the scene with "1_MainMenu".
    /// </summary>
    public IEnumerator PlaySoundBeforeLoadScene(AudioClip clip)
    {
        languageBM.SetActive(false);
        languageEng.SetActive(false);
        textBM.SetActive(false);
        textEng.SetActive(false);

        SoundManager.instance.PlaySound(clip);

        yield return new WaitForSeconds(clip.length);

        SceneManager.LoadScene("1_MainMenu");
    }

    public IEnumerator WaitBeforeShowingButton()
    {
        yield return new WaitForSeconds(1f);

        logoCALSARIX.SetActive(false);
        logoZENDETEC.SetActive(false);

        yield return new WaitForSeconds(1f);

        languageBM.SetActive(true);
        languageEng.SetActive(true);
        textBM.SetActive(true);
        textEng.SetActive(true);
    }

    public void SplashScreen()
    {
        StartCoroutine(WaitBeforeShowingButton());
    }
}
