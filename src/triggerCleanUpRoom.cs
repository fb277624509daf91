/*
 * Runs a bubble dialogue that ends in a scripted room clean-up. Lines step on fresh action presses
 * as in dailogTriggerBubble, with the text picked from LanguageManager. The press after the last
 * line closes the bubble and starts two coroutines. One resets the indices after 0.5 seconds. The
 * other hides the UI and this collider, fades out, plays a sound, then swaps the room objects
 * through Chapter0RumahOpahManager, fades back and restores the controls. The shared
 * triggerObjects.isClose stays true from the close until the swap.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class triggerCleanUpRoom : MonoBehaviour
{
    public bool isPressedOnce;
    
    [Header("Animation")]
    public Animator animDialogueBubble;

    [Header("Game Object Button and Info")] 
    public bool isInfoOut;
    public bool isInsideTrigger;

    [Header("Text Info")] 
    public int dialogueNum;
    public string[] dialogueSentence;
    public string[] dialogueSentenceBM;
    public string[] dialogueSentenceEnglish;
    public tk2dTextMesh dialogueText;

    [Header("Dailog PopUp (AUTOMATIC SET UP)")] 
    public int dialogueAmount;
    public int iDailog;

    [Header("Controller UI")] 
    public Image joystickBg;
    public Image mobileJoystick;
    public Image jumpButton;
    public Image actionButton;
    
    public GameObject pauseButton;
    public GameObject hintButton;

    [Header("2D Effects")] public FadeEffects fadeEffectBlack;

    [Header("Audio")] 
    public AudioClip cleaningUpSound;
    public AudioClip secretFoundJingle;

    private void Start()
    {
        // The count follows the BM array, so the English array needs at least as many entries.
        dialogueAmount = dialogueSentenceBM.Length;
        isPressedOnce = false;
    }

    private void Update()
    {
        // Releasing action frees the latch, so holding it advances only one line.
        if (!PlayerController.instance.doAction) // if player doAction || jump || etc, inidikator dailog TRUE
        {
            isPressedOnce = false;
        }
    }

    void OnTriggerStay(Collider other)
    {
        if (other.tag == "Player")
        {
            // Only BahasaMalaysia and English set the text, and they do so on every stay call, so
            // the current index shows at once.
            if (LanguageManager.language == Language.BahasaMalaysia)
            {
                dialogueText.text = dialogueSentenceBM[dialogueNum];
            }
            
            if (LanguageManager.language == Language.English)
            {
                dialogueText.text = dialogueSentenceEnglish[dialogueNum];
            }
            
            if (!isInfoOut)
            {
                joystickBg.enabled = true; // joystick background
                mobileJoystick.enabled = true; // joystick 
                jumpButton.enabled = true; // jump button
            }

            else
            {
                joystickBg.enabled = false; // joystick background
                mobileJoystick.enabled = false; // joystick 
                jumpButton.enabled = false; // jump button
            }

            if (PlayerController.instance.doAction && !isPressedOnce)
            {
                isPressedOnce = true;

                if (iDailog != dialogueAmount && !isInfoOut)
                {
                    isInfoOut = true;
                    triggerObjects.isClose = true;
                    animDialogueBubble.SetTrigger("DailogBubbleOpen");
                }

                if (iDailog != 1 && dialogueNum == 0)
                {
                    dialogueNum = -1;
                }

                if (iDailog != dialogueAmount)
                {
                    dialogueNum++;
                }

                if (iDailog == dialogueAmount)
                {
                    isInfoOut = false;
                    // isClose is set true here, so the info prompt stays closed during the
                    // clean-up.
                    triggerObjects.isClose = true;
                    animDialogueBubble.SetTrigger("DailogBubbleClose");
                    
                    
                    // Both coroutines run at the same time. WaitTimeReset finishes after 0.5
                    // seconds, while the clean-up waits for the full sound.
                    StartCoroutine(CleanUpEvent(cleaningUpSound));
                    StartCoroutine(WaitTimeReset());
                }

                else
                {
                    iDailog++;
                }
            }
        }
    }
    
    /// <summary>
    /// No tag check is made, so any collider leaving resets the dialogue.
    /// </summary>
    void OnTriggerExit(Collider other)
    {
        dialogueNum = 0;
        iDailog = 0;

        isInfoOut = false;
        isInsideTrigger = false;

        dialogueText.text = string.Empty;
    }
    
    IEnumerator WaitTimeReset()
    {
        yield return new WaitForSeconds(0.5f);

        dialogueNum = 0;
        iDailog = 0;
        dialogueText.text = string.Empty;
    }

    IEnumerator TypeSentence(string sentence)
    {
        dialogueText.text = string.Empty;
        
        foreach (char letter in sentence.ToCharArray())
        {
            dialogueText.text += letter;
            yield return new WaitForSeconds(0.01f);
        }
    }

    IEnumerator CleanUpEvent(AudioClip clip)
    {
        pauseButton.SetActive(false);
        hintButton.SetActive(false);
        // Turning off this collider stops further presses from restarting the sequence.
        this.gameObject.GetComponent<Collider>().enabled = false;
        
        joystickBg.enabled = false; // joystick background
        mobileJoystick.enabled = false; // joystick 
        jumpButton.enabled = false; // jump button
        actionButton.enabled = false;
        
        // The fade takes argument 2 before the wait and 1 after it.
        StartCoroutine(fadeEffectBlack.FadeSprite(2));
        SoundManager.instance.PlaySound(clip);
            
        // Waits in unscaled time, so a 3-second clip holds for 3 real seconds even if timeScale is
        // 0.
        yield return new WaitForSecondsRealtime(clip.length);
            
        // Needs Chapter0RumahOpahManager.instance to exist with all four objects assigned.
        Chapter0RumahOpahManager.instance.messyRoom.SetActive(false);
        Chapter0RumahOpahManager.instance.cleanedRoom.SetActive(true);
        Chapter0RumahOpahManager.instance.triggerSpecialItem.SetActive(true);
        Chapter0RumahOpahManager.instance.triggerKakRosDialogue02.SetActive(true);
        
        triggerObjects.isClose = false;
        
        StartCoroutine(fadeEffectBlack.FadeSprite(1));
        SoundManager.instance.PlayJingle(secretFoundJingle);
        
        joystickBg.enabled = true; // joystick background
        mobileJoystick.enabled = true; // joystick 
        jumpButton.enabled = true; // jump button
        actionButton.enabled = true;
    }
}
