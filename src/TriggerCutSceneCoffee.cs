/*
 * Plays a cutscene once the player enters this object's trigger. It hides the on-screen controls,
 * fades a sprite to opaque, switches from the walking camera to the talking camera, moves five
 * characters onto marker transforms, fades back in and then shows a dialog object. Update drives
 * this through iSceneSwitch, moving to the next step only when the fade sprite's alpha reaches
 * exactly 1 or 0. isCoffee is set by OnTriggerEnter and cleared when the dialog starts.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class TriggerCutSceneCoffee : MonoBehaviour {

    [Header("Character")]
    public Transform tIpin;
    public Transform tBelalang;
    public Transform tMail;
    public Transform tFizi;
    public Transform tSusanti;

    [Header("New Position")]
    public Transform tIpinPos;
    public Transform tBelalangPos;
    public Transform tMailPos;
    public Transform tFiziPos;
    public Transform tSusantiPos;

    [Header("Controller Graphic")]
    public GameObject goJoystickBG;
    public GameObject goMobileJoystick;
    public GameObject goJumpButton;
    public GameObject goActionbutton;
    public GameObject goPauseMenuButton;

    [Header("Dailog Component")]
    public GameObject goDailogWithoutTrigger01;
    public dailogWithoutTrigger sDailogWithoutTrigger01;

    [Header("Camera")]
    public GameObject goCameraWalk;
    public GameObject goCameraTalk;


    [Header("switch")]
    int iSceneSwitch;


    [Header("Bool")]
    public bool isCoffee;
    public bool isDailogNow;

    [Header("Component")]
    public FadeEffects sFadeEffects;

    // Use this for initialization
    void Start () {
        isCoffee = false;
        isDailogNow = false;
        iSceneSwitch = 0;
	}
	
	// Update is called once per frame
	void Update () {

        if(isCoffee)
        {
            goJoystickBG.GetComponent<Image>().enabled = false;
            goMobileJoystick.GetComponent<Image>().enabled = false;
            goJumpButton.GetComponent<Image>().enabled = false;
            goActionbutton.GetComponent<Image>().enabled = false;
            goPauseMenuButton.SetActive(false);

            switch (iSceneSwitch)
            {
                case 0:
                    // Moves on only when alpha equals exactly 1; until then, each frame takes the
                    // else branch.
                    if (sFadeEffects.squareSprite.GetComponent<tk2dSprite>().color.a == 1)
                    {
                        goCameraWalk.SetActive(false);
                        goCameraTalk.SetActive(true);

                        // Characters are moved while the screen is black, before the fade-in.
                        tIpin.position = tIpinPos.position;
                        tBelalang.position = tBelalangPos.position;
                        tMail.position = tMailPos.position;
                        tFizi.position = tFiziPos.position;
                        tSusanti.position = tSusantiPos.position;


                        tIpin.rotation = tIpinPos.rotation;
                        tBelalang.rotation = tBelalangPos.rotation;
                        tMail.rotation = tMailPos.rotation;
                        tFizi.rotation = tFiziPos.rotation;
                        tSusanti.rotation = tSusantiPos.rotation;

                        iSceneSwitch++;
                    }
                    else
                    {
                        // Starts a new FadeSprite coroutine on every frame this branch runs, not
                        // only once.
                        StartCoroutine(sFadeEffects.FadeSprite(2));
                    }
                        
                    break;

                case 1:
                    // Same exact-equality check as step 0, here waiting for full transparency.
                    if (sFadeEffects.squareSprite.GetComponent<tk2dSprite>().color.a == 0)
                    {
                        iSceneSwitch++;
                    }
                    else
                    {
                        StartCoroutine(sFadeEffects.FadeSprite(1));
                    }

                    break;

                case 2:
                    // Clearing isCoffee below stops this block from running. The control images
                    // stay disabled because nothing here enables them again.
                    goDailogWithoutTrigger01.SetActive(true);
                    isDailogNow = true;
                    isCoffee = false;
                    break;
            }
        }

	}
    private void OnTriggerEnter(Collider other)
    {
        // Only colliders tagged Player start the sequence.
        if (other.tag == "Player")
        {
            isCoffee = true;
        }   
    }


}
