/*
 * Steps the player through a dialogue bubble one line per action press while the player is inside
 * this trigger. The text is in Bahasa Malaysia or English, as LanguageManager sets. Update clears
 * isPressedOnce once the action input is released, and OnTriggerStay acts only while it is clear,
 * so a held button advances a single line. iDailog counts presses and iInfoText indexes the text.
 * When iDailog reaches the line count, the next press closes the bubble, opens the story window
 * through SpecialItemManager and schedules a reset.
 */
using System.Collections;
using UnityEngine;

public class dialogueTriggerOpah : MonoBehaviour
{
    [Header("Player Controller Component")]
    public PlayerController sPlayerController;
    public bool isPressedOnce;

    [Header("Animation")]
    public Animator aDailogBubble;

    [Header("Game Object Tag")]
    public string sTriggerName;

    [Header("Game Object Button and Info")]
    public bool isInfoOut;
    public bool isInsideTrigger;

    [Header("Text Info")]
    public int iInfoText;
    public string[] sInfoText;
    public string[] sInfoTextBM;
    public string[] sInfoTextEnglish;
    public tk2dTextMesh tk2dInfoText;

    [Header("Dailog PopUp (AUTOMATIC SET UP)")]
    public int iDailogAmount;
    private int iDailog;

    [Header("Turn Of Controller")]
    public GameObject[] goController;
    public GameObject storyBookWindow;

    void Start()
    {
        // The line count comes from the BM array, so the English array needs at least that many
        // entries, or indexing it throws.
        iDailogAmount = sInfoTextBM.Length;
        sPlayerController = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>();
        isPressedOnce = false;
    }

    void Update()
    {
        if (!sPlayerController.doAction)
        {
            isPressedOnce = false;
        }
    }

    void OnTriggerStay(Collider other)
    {
        if (other.tag == "Player")
        {
            if (LanguageManager.language == Language.BahasaMalaysia)
            {
                tk2dInfoText.text = sInfoTextBM[iInfoText];
            }
            if (LanguageManager.language == Language.English)
            {
                tk2dInfoText.text = sInfoTextEnglish[iInfoText];
            }


            // goController needs at least three entries; these images are hidden on every step the
            // bubble is out.
            if (isInfoOut)
            {
                goController[0].GetComponent<UnityEngine.UI.Image>().enabled = false;
                goController[1].GetComponent<UnityEngine.UI.Image>().enabled = false;
                goController[2].GetComponent<UnityEngine.UI.Image>().enabled = false;
            }

            if (sPlayerController.doAction && !isPressedOnce)
            {
                isPressedOnce = true;
                if (iDailog != iDailogAmount && !isInfoOut)
                {
                    isInfoOut = true;
                    triggerObjects.isClose = true;
                    aDailogBubble.gameObject.SetActive(true);
                    aDailogBubble.SetTrigger("DailogBubbleOpen");
                }
                if (iDailog != 1 && iInfoText == 0)
                {
                    iInfoText = -1;
                }
                if (iDailog != iDailogAmount)
                {
                    iInfoText++;
                }
                if (iDailog == iDailogAmount)
                {
                    isInfoOut = false;
                    triggerObjects.isClose = false;
                    aDailogBubble.gameObject.SetActive(false);
                    StartCoroutine(WaitTimeReset());
                    SpecialItemManager.instance.ShowStoryWindow();
                }
                else
                {
                    iDailog++;
                }
            }
        }
    }

    /// <summary>
    /// Opens the story book window and schedules the same delayed counter reset used when the
    /// bubble closes.
    /// </summary>
    public void ShowStoryWindow()
    {
        storyBookWindow.SetActive(true);
        StartCoroutine(WaitTimeReset());
    }

    /// <summary>
    /// The player leaving resets the conversation and closes an open bubble.
    /// </summary>
    void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player")
        {
            if (isInfoOut)
            {
                triggerObjects.isClose = false;
                aDailogBubble.gameObject.SetActive(false);
            }
            // Unlike WaitTimeReset, this reset is immediate, so leaving mid-dialogue restarts from
            // the first line on return.
            iInfoText = 0;
            iDailog = 0;
            isInfoOut = false;
            isInsideTrigger = false;
            tk2dInfoText.text = string.Empty;
        }
    }

    IEnumerator WaitTimeReset()
    {
        yield return new WaitForSeconds(0.5f);
        iInfoText = 0;
        iDailog = 0;
        tk2dInfoText.text = string.Empty;
    }
}
