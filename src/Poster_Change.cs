/*
 * Handles one poster the player can interact with: while the player is inside its trigger, each
 * new press of the PlayerController action either counts the poster for Manager_Poster or steps a
 * close-up camera. In minigame mode a press swaps the bad poster for the good one, spawns
 * tPosterFx and deactivates this object. Otherwise iCamChange steps 1 and 2 switch between the
 * poster camera and the player camera, hiding and restoring the on-screen controls and setting the
 * shared triggerObjects.isClose flag.
 */
using UnityEngine.UI;
using UnityEngine;

public class Poster_Change : MonoBehaviour
{
    [Header("Player Controller Component")]
    public PlayerController sPlayerController;
    /// <summary>
    /// Cleared whenever the action is released, so holding the action down counts as a single
    /// press.
    /// </summary>
    public bool isPressedOnce;

    [Header("Gameobject poster")]
    public GameObject goPosterBad;
    public GameObject goPosterGood;
    public GameObject goPosterMarker;


    [Header("Transform PosterFx")]
    public Transform tPosterFx;

    [Header("Poster Amount")]
    public Manager_Poster sManager_Poster;

    [Header("Bool")]
    public bool isInsideTrigger;
    public bool isPosterMiniGame;
    public bool isPosterReplace;
    /// <summary>
    /// 0 is idle, 1 shows the poster camera, and 2 restores the player camera and goes back to 0 in
    /// the same frame.
    /// </summary>
    public int iCamChange;

    [Header("Camera")]
    public Transform tCameraPosterPos;
    public GameObject goCameraPlayer;
    public Transform tCameraPoster;

    [Header("Turn Off Controller")]
    public GameObject[] goController;


    // Use this for initialization
    void Start()
    {
        // Requires an object tagged Player that carries a PlayerController when Start runs.
        sPlayerController = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>();
        isPressedOnce = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (!sPlayerController.doAction)
        {
            isPressedOnce = false;
        }

        if (isInsideTrigger && sPlayerController.doAction)
        {

            if (!isPressedOnce)
            {
                isPressedOnce = true;

                if (isPosterMiniGame)
                {
                    sManager_Poster.iPosterCount++;

                    goPosterBad.SetActive(false);
                    goPosterGood.SetActive(true);
                    goPosterMarker.SetActive(false);
                    // The effect keeps only the bad poster's yaw, with pitch and roll set to zero.
                    Instantiate(tPosterFx,
                    goPosterBad.transform.position,
                    Quaternion.Euler(0f, goPosterBad.transform.eulerAngles.y, 0f));
                    isInsideTrigger = false;
                    isPosterReplace = true;
                    // Deactivating this object stops its Update, so it takes no further presses
                    // while it stays inactive.
                    gameObject.SetActive(false);
                }
                else
                {
                    iCamChange++;
                }
            }
        }

        switch (iCamChange)
        {
            case 1:
                // Runs every frame while iCamChange is 1 and copies the anchor pose to the poster
                // camera. goController needs at least four entries: the first three keep running
                // with their Image hidden, and the fourth is deactivated.
                tCameraPoster.position = tCameraPosterPos.position;
                tCameraPoster.rotation = tCameraPosterPos.rotation;
                goCameraPlayer.SetActive(false);
                tCameraPoster.gameObject.SetActive(true);
                goController[0].GetComponent<Image>().enabled = false;
                goController[1].GetComponent<Image>().enabled = false;
                goController[2].GetComponent<Image>().enabled = false;
                goController[3].SetActive(false);
                triggerObjects.isClose = true;

                if (isPosterReplace)
                {
                    print("HERE");
                }

                break;
            case 2:
                goCameraPlayer.SetActive(true);
                tCameraPoster.gameObject.SetActive(false);
                goController[0].GetComponent<Image>().enabled = true;
                goController[1].GetComponent<Image>().enabled = true;
                goController[2].GetComponent<Image>().enabled = true;
                goController[3].SetActive(true);
                triggerObjects.isClose = false;
                iCamChange = 0;
                break;
        }
    }
    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            isInsideTrigger = true;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player")
        {
            // Leaving clears isClose but does not reset iCamChange, so while iCamChange is 1 the
            // next Update sets isClose again.
            isInsideTrigger = false;
            triggerObjects.isClose = false;
        }
    }
}
