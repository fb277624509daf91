/*
 * Keeps one of four spawn markers active, chosen by iSpawnPoint, which other scripts set, and
 * returns the player to the active marker when they stay in this trigger. On entering, the
 * on-screen controls are hidden, one splash is spawned at height 0 under the player, and a timer
 * starts. Once more than one second has passed, the controls are shown again and the player is
 * placed on the active marker. Leaving stops and zeroes the timer and re-arms the splash.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpawnPoint : MonoBehaviour
{
    [Header("Timer")]
    public bool isTime;
    public float fWait;
    public bool isTimesUp;

    [Header("Do Once")]
    public int iDoOnce;

    [Header("Player")]
    public Transform tPlayer;

    [Header("Splash")]
    public GameObject goSplash;

    [Header("Spawn Point")]
    public Transform[] tSpawnPoint;
    public int iSpawnPointNumber;

    [Header("Bool")]
    public bool isInTrigger;

    [Header("Spawn Point Switch")]
    public int iSpawnPoint;

    [Header("Controller Graphic")]
    public GameObject goJoystickBG;
    public GameObject goMobileJoystick;
    public GameObject goJumpButton;
    public GameObject goActionbutton;

    // Use this for initialization
    void Start()
    {
        isInTrigger = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (isTime)
        {
            fWait += Time.deltaTime;
            // The threshold is a fixed one second here, unlike the configurable wait in the scene
            // manager.
            if (fWait > 1.0f)
            {
                isTimesUp = true;
            }
        }
        else
        {
            fWait = 0.0f;
            isTimesUp = false;
        }

        // tSpawnPoint needs at least four entries; a value outside 0-3 matches no case and leaves
        // the markers and iSpawnPointNumber as they were.
        switch (iSpawnPoint)
        {
            case 0:
                iSpawnPointNumber = 0;
                tSpawnPoint[0].gameObject.SetActive(true);
                tSpawnPoint[1].gameObject.SetActive(false);
                tSpawnPoint[2].gameObject.SetActive(false);
                tSpawnPoint[3].gameObject.SetActive(false);
                break;
            case 1:
                iSpawnPointNumber = 1;
                tSpawnPoint[0].gameObject.SetActive(false);
                tSpawnPoint[1].gameObject.SetActive(true);
                tSpawnPoint[2].gameObject.SetActive(false);
                tSpawnPoint[3].gameObject.SetActive(false);
                break;
            case 2:
                iSpawnPointNumber = 2;
                tSpawnPoint[0].gameObject.SetActive(false);
                tSpawnPoint[1].gameObject.SetActive(false);
                tSpawnPoint[2].gameObject.SetActive(true);
                tSpawnPoint[3].gameObject.SetActive(false);
                break;
            case 3:
                iSpawnPointNumber = 3;
                tSpawnPoint[0].gameObject.SetActive(false);
                tSpawnPoint[1].gameObject.SetActive(false);
                tSpawnPoint[2].gameObject.SetActive(false);
                tSpawnPoint[3].gameObject.SetActive(true);
                break;
        }

        if (isInTrigger)
        {
            // Controls are hidden every frame the player is inside and re-enabled in the same
            // frame once the timer has run, so the later writes decide what is shown.
            goJoystickBG.GetComponent<Image>().enabled = false;
            goMobileJoystick.GetComponent<Image>().enabled = false;
            goJumpButton.GetComponent<Image>().enabled = false;
            goActionbutton.GetComponent<Image>().enabled = false;

            isTime = true;
            if (isTimesUp)
            {
                goJoystickBG.GetComponent<Image>().enabled = true;
                goMobileJoystick.GetComponent<Image>().enabled = true;
                goJumpButton.GetComponent<Image>().enabled = true;
                goActionbutton.GetComponent<Image>().enabled = true;

                // iSpawnPointNumber is written by the switch above, so it stays within 0-3
                // whenever iSpawnPoint does.
                tPlayer.position = tSpawnPoint[iSpawnPointNumber].position;
            }

            // iDoOnce limits the splash to one instance per visit; the else branch resets it to 0
            // while the player is outside.
            if(iDoOnce == 0)
            {
                Instantiate(goSplash, new Vector3(tPlayer.position.x, 0, tPlayer.position.z), Quaternion.identity);
                iDoOnce++;
            }
        }
        else
        {
            isTime = false;
            iDoOnce = 0;
        }

        // A value above 3 matches no case in the frame it is seen and is clamped here, so marker 3
        // takes effect from the next frame; negative values are not clamped.
        if (iSpawnPoint > 3)
        {
            iSpawnPoint = 3;
        }

    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            isInTrigger = true;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player")
        {
            isInTrigger = false;
        }
    }
}
