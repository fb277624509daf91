/*
 * Plays the same box-and-portrait conversation as dailogTrigger without a trigger zone of its own.
 * It starts when another script, such as triggerBlock, sets isBoxOut. Update opens the box and
 * hides the controls, renders the current line once, and advances the parallel indices on each
 * "DailogButton" click. After the last line it resets, shows the pause button, restores the
 * controls unless isDailogCutscene is set, and deactivates its own GameObject. Because Start runs
 * once, iDailogAmount is not recounted when the object is reactivated.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class dailogWithoutTrigger : MonoBehaviour
{
    [Header("GUI Component")]
    public Camera cCamGUI;
    private RaycastHit rHit;
    private Ray rRay;

    /// <summary>
    /// doOnce gates the one-time render of the current line. Each advancing click sets it back to
    /// 0.
    /// </summary>
    private int doOnce, orthosize;

    public GameObject dialogueBlackSquare;
    public GameObject pauseButton;

    [Header("Animation")]
    public Animator aDailogBox;
    public int iCharacter;
    public Animator[] aCharacter;
    public int iAnimClip;
    public string[] sAnimTrigger;

    [Header("Game Object Button and Info")]
    public GameObject goDailogBox;
    public bool isInfoOut;
    public bool isBoxOut;
    public bool isBoxOutNow;
    
    [Header("Text Info")]
    public int iInfoText;
    public string[] sInfoText;
    public string[] sInfoTextBM;
    public string[] sInfoTextEng;
    public tk2dTextMesh tk2dInfoText;

    [Header("Text Name")]
    public int iNameText;
    public string[] sNameText;
    public tk2dTextMesh tk2dNameText;

    [Header("Dailog PopUp (AUTOMATIC SET UP)")]
    public int iDailogAmount;
    int iDailog;
    
    [Header("Camera Face")]
    public int iFaceMask;
    public LayerMask[] lmFaceMask;
    public Camera cFaceCamera;
    
    [Header("Camera Face Pos")]
    public int iFaceCamera;
    public Transform[] tFaceCamera;

    [Header("Turn Off Controller")]
    public GameObject[] goController;

    [Header("Audio")] public AudioClip dialogueSound;

    [Header("Dailog Cutscene")] 
    public bool isDailogCutscene;
    public bool isDailogInfo;

    void Start()
    {
        // Needs the English, name, mask, character, trigger and face-pose arrays to be at least as
        // long as the BM array.
        iDailogAmount = sInfoTextBM.Length;
    }

    void Update()
    {
        // Cleared right away, so the open trigger and control hiding run once for each request.
        if (isBoxOut)
        {
            aDailogBox.SetTrigger("DailogBoxOpen");
            isBoxOutNow = true;
            isBoxOut = false;

            if (!isDailogInfo)
            {
                dialogueBlackSquare.SetActive(true);
            }

            goController[0].GetComponent<Image>().enabled = false; // joystabg
            goController[1].GetComponent<Image>().enabled = false; // mobilejoystick
            goController[2].GetComponent<Image>().enabled = false; // jump button 
            goController[3].GetComponent<Image>().enabled = false; // action button

            // A cutscene keeps the pause button visible while the box is open.
            if (!isDailogCutscene)
            {
                pauseButton.SetActive(false);
            }
        }

        // StopAllCoroutines ends any earlier typing before the new line starts. Only "BM" and
        // "English" type a line.
        if (isBoxOutNow && doOnce < 1)
        {
            StopAllCoroutines();
            
            if (SplashScreenManager.setLanguage == "BM")
            {
                StartCoroutine(TypeSentence(sInfoTextBM[iInfoText]));
            }

            if (SplashScreenManager.setLanguage == "English")
            {
                StartCoroutine(TypeSentence(sInfoTextEng[iInfoText]));
            }

            tk2dNameText.text = sNameText[iNameText];

            cFaceCamera.cullingMask = lmFaceMask[iFaceMask];

            aCharacter[iCharacter].SetTrigger(sAnimTrigger[iAnimClip]);

            cFaceCamera.gameObject.transform.position = tFaceCamera[iFaceCamera].position;
            cFaceCamera.gameObject.transform.rotation = tFaceCamera[iFaceCamera].rotation;

            // Only "renderKakRos", "renderOpah" and "renderJenin" single-layer masks get size 20,
            // as in dailogTrigger; every other mask uses 14.
            if (cFaceCamera.cullingMask == 1<<LayerMask.NameToLayer("renderKakRos") ||
                cFaceCamera.cullingMask == 1<<LayerMask.NameToLayer("renderOpah") ||
                cFaceCamera.cullingMask == 1<<LayerMask.NameToLayer("renderJenin"))
            {
                cFaceCamera.orthographicSize = 20.0f;
            }
            
            else
            {
                cFaceCamera.orthographicSize = 14.0f;
            }

            doOnce++;
        }

        rRay = cCamGUI.ScreenPointToRay(Input.mousePosition);
        // Clicks count only while the box is open, and only on a "DailogButton" collider within
        // 100 units of the GUI-camera ray.
        if (Input.GetMouseButtonDown(0) && isBoxOutNow && iDailog != iDailogAmount)
        {
            if (Physics.Raycast(rRay, out rHit, 100))
            {
                if (rHit.collider.gameObject.tag == "DailogButton")
                {
                    // Resetting doOnce makes the next frame render the newly indexed line.
                    doOnce = 0;
                    SoundManager.instance.PlaySound(dialogueSound);

                    cFaceCamera.gameObject.SetActive(true);

                    if (iDailog != iDailogAmount)
                    {
                        iInfoText++;
                        iNameText++;
                        iFaceMask++;
                        iCharacter++;
                        iAnimClip++;
                        iFaceCamera++;
                    }

                    iDailog++;
                    if (iDailog == iDailogAmount)
                    {
                        dialogueBlackSquare.SetActive(false);
                        
                        isInfoOut = false;
                        cFaceCamera.gameObject.SetActive(true);

                        isBoxOutNow = false;
                        iInfoText = 0;
                        iNameText = 0;
                        iFaceMask = 0;
                        iCharacter = 0;
                        iAnimClip = 0;
                        iFaceCamera = 0;

                        iDailog = 0;

                        tk2dInfoText.text = string.Empty;
                        tk2dNameText.text = string.Empty;

                        aDailogBox.SetTrigger("DailogBoxClose");

                        // A cutscene leaves the controls hidden, while the pause button is shown
                        // again in both cases.
                        if (!isDailogCutscene)
                        {
                            goController[0].GetComponent<Image>().enabled = true; // joystabg
                            goController[1].GetComponent<Image>().enabled = true; // mobilejoystick
                            goController[2].GetComponent<Image>().enabled = true; // jump button 
                            goController[3].GetComponent<Image>().enabled = true; // action button
                        }
                            
                        pauseButton.SetActive(true);
                        
                        gameObject.SetActive(false);
                    }
                }
            }
        }
    }
    
    /// <summary>
    /// Adds one character per 0.01-second wait, so a line of n characters takes at least n
    /// hundredths of a second.
    /// </summary>
    IEnumerator TypeSentence(string sentence)
    {
        tk2dInfoText.text = string.Empty;
        
        foreach (char letter in sentence.ToCharArray())
        {
            tk2dInfoText.text += letter;
            yield return new WaitForSeconds(0.01f);
        }
    }
}
