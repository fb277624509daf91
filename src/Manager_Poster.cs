/*
 * Runs a poster-replacement minigame: once the Tutorial pages are finished, it steps through a
 * Ready, three goNumber objects and Go countdown, one second per step. It then times the player
 * while each Poster_Change adds to iPosterCount, and stops when every one of them has been
 * counted. A shared one-second delay (isTime, fWait, isTimesUp) paces the countdown steps, and
 * elapsed time is shown as minutes, seconds and sixtieths of a second. The best time is kept in
 * PlayerPrefs under "FinalTimer", read in Awake and written when a finished run beats it. Outside
 * the minigame, isPosterTriggerOn keeps the poster triggers active.
 */
using UnityEngine;

public class Manager_Poster : MonoBehaviour
{
    [Header("Gameobject")]
    public GameObject[] goPosterMarker;
    public GameObject[] goPosterTrigger;
    public GameObject goGeneralTutorial;
    public GameObject goPosterGui;
    public GameObject goReady;
    public GameObject[] goNumber;
    public GameObject goGo;

    [Header("Bool")]
    public bool isPosterMiniGame;
    public bool isPosterTriggerOn;
    public bool isTimerStart;
    public bool isPosterDone;
    public bool isTutorialDone;

    [Header("Poster Count")]
    public int iPosterCase;
    public Poster_Change[] sPosterMiniGame;
    /// <summary>
    /// Raised by Poster_Change on each counted poster and compared with iPosterCountAmount, which
    /// Start sets to the number of Poster_Change entries.
    /// </summary>
    public int iPosterCount;
    public int iPosterCountAmount;

    [Header("Game Component")]
    public Tutorial sTutorial;

    [Header("Poster Timer")]
    private float ftimer;
    public int iPoster;
    public tk2dTextMesh tk2dTimer;
    public tk2dTextMesh tk2dRecord;
    public tk2dTextMesh tk2dPoster;

    private float fFinalTimer;
    /// <summary>
    /// Best time, read only in Awake; PlayerPrefs returns 0 when the key is absent, which the save
    /// check treats as no record.
    /// </summary>
    private float fRecord;

    [Header("Timer")]
    public bool isTime;
    public float fWait;
    public bool isTimesUp;

    void Awake()
    {
        fRecord = PlayerPrefs.GetFloat("FinalTimer");

        // The divisions by 60 on the next two lines are integer divisions of values below 60, so
        // they add 0: the result is whole seconds mod 60 and whole minutes mod 60. For example,
        // 75.5 s gives sixtieths 30, seconds 15 and minutes 1, shown as 01'15'30.
        int sixtieths = Mathf.FloorToInt(fRecord * 60F) % 60;
        int seconds = Mathf.FloorToInt(fRecord + sixtieths / 60) % 60;
        int minutes = Mathf.FloorToInt(fRecord + seconds / 60) / 60 % 60;

        tk2dRecord.text = string.Format("{0:00}'{1:00}'{2:00}", minutes, seconds, sixtieths);
        tk2dRecord.Commit();
    }

    // Use this for initialization
    void Start()
    {
        iPosterCase = 0;
        iPosterCountAmount = sPosterMiniGame.Length;
        isPosterDone = false;
    }

    // Update is called once per frame
    void Update()
    {
        // This check runs before the step switch, so a step that clears isTime is reset on the
        // following frame before the next step sets it again; each step therefore lasts just over
        // one second.
        if (isTime)
        {
            fWait += Time.deltaTime;
            if (fWait > 1f)
            {
                isTimesUp = true;
            }
        }
        else
        {
            fWait = 0f;
            isTimesUp = false;
        }

        if (isTimerStart)
        {
            ftimer += Time.deltaTime;

            int sixtieths = Mathf.FloorToInt(ftimer * 60F) % 60;
            int seconds = Mathf.FloorToInt(ftimer + sixtieths / 60) % 60;
            int minutes = Mathf.FloorToInt(ftimer + seconds / 60) / 60 % 60;

            tk2dTimer.text = string.Format("{0:00}'{1:00}'{2:00}", minutes, seconds, sixtieths);
            tk2dTimer.Commit();
        }

        if (isPosterMiniGame)
        {
            if (!isTutorialDone)
            {
                // Until the last page is reached, the tutorial is told to stay out every frame;
                // the countdown begins only once iPage equals iPageAmount.
                if (sTutorial.iPage == sTutorial.iPageAmount)
                {
                    isTutorialDone = true;
                }
                else
                {
                    sTutorial.isTutorialOut = true;
                }

            }
            else
            {
                switch (iPosterCase)
                {
                    case 0:
                        isTime = true;
                        if (isTimesUp)
                        {
                            goGeneralTutorial.SetActive(false);
                            isTime = false;
                            iPosterCase++;
                        }
                        break;
                    case 1:
                        isTime = true;
                        if (isTimesUp)
                        {
                            goNumber[0].SetActive(false);
                            isTime = false;
                            iPosterCase++;
                        }
                        else
                        {
                            goReady.SetActive(true);
                            goNumber[0].SetActive(true);
                        }
                        break;
                    case 2:
                        isTime = true;
                        if (isTimesUp)
                        {
                            goNumber[1].SetActive(false);
                            isTime = false;
                            iPosterCase++;
                        }
                        else
                        {
                            goNumber[1].SetActive(true);
                        }
                        break;
                    case 3:
                        isTime = true;
                        if (isTimesUp)
                        {
                            goReady.SetActive(false);
                            goNumber[2].SetActive(false);
                            isTime = false;
                            iPosterCase++;
                        }
                        else
                        {
                            goNumber[2].SetActive(true);
                        }
                        break;
                    case 4:
                        // The GUI and timer are switched on every frame of this step; the timer
                        // keeps running after the step advances because only step 5 clears
                        // isTimerStart.
                        goPosterGui.SetActive(true);
                        isTimerStart = true;
                        isTime = true;
                        if (isTimesUp)
                        {
                            goGo.SetActive(false);
                            isTime = false;
                            iPosterCase++;
                        }
                        else
                        {
                            goGo.SetActive(true);
                        }
                        break;
                    case 5:
                        // Ends only when the count exactly equals the number of Poster_Change
                        // components, then puts every poster into replaced mode and stops the run.
                        if (iPosterCount == iPosterCountAmount)
                        {
                            for (int i = 0; i < sPosterMiniGame.Length; i++)
                            {
                                sPosterMiniGame[i].isPosterMiniGame = false;
                                sPosterMiniGame[i].isPosterReplace = true;
                            }

                            isTimerStart = false;
                            isPosterDone = true;
                            isPosterMiniGame = false;
                            iPosterCase++;
                        }
                        else if (iPosterCount <= 0)
                        {
                            for (int i = 0; i < goPosterMarker.Length; i++)
                            {
                                goPosterMarker[i].SetActive(true);
                            }
                            for (int i = 0; i < sPosterMiniGame.Length; i++)
                            {
                                sPosterMiniGame[i].isPosterMiniGame = true;
                            }
                        }

                        // The counter is shown as two digits, e.g. 3 as 03.
                        tk2dPoster.text = string.Format("{0:00}", iPosterCount);
                        tk2dPoster.Commit();
                        break;
                }
            }

        }
        else if (isPosterTriggerOn)
        {
            // Outside the minigame, the triggers are reactivated every frame while
            // isPosterTriggerOn is set.
            for (int i = 0; i < goPosterTrigger.Length; i++)
            {
                goPosterTrigger[i].SetActive(true);
            }
        }

        if (isPosterDone)
        {
            // Runs every frame after completion. Because fRecord is never updated after Awake, the
            // stopped ftimer is compared with the record from scene start and written again each
            // frame it beats that record. A stored value of 0 or less counts as no record.
            if (fRecord <= 0f || ftimer < fRecord)
            {
                PlayerPrefs.SetFloat("FinalTimer", ftimer);
            }
        }
    }
}
