/*
 * Drives an NPC that the player flushes out in stages. Each action press inside its trigger closes
 * the info popup and plays an alert, and after fWait seconds the NPC runs to the next waypoint,
 * where it goes idle again. Update advances iAnimRembo from distance checks, and Animation() fires
 * each odd value's one-shot action before stepping to the next even waiting value. iInfoGUI drives
 * the popup the same way. Markers tagged TriggerRemboHide and TriggerRemboAuto hide the NPC in a
 * bush or send it straight on.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ramboHideSeek : MonoBehaviour
{
    [Header("Do Once")]
    public int iInfoGUI;
    public int iAnimRembo;

    [Header("Wait Time")]
    public float fWait;

    [Header("Player Controller Component")]
    public PlayerController sPlayerController;
    public bool isPressedOnce;

    [Header("Animation")]
    public Animator aInfoOut;
    public Animator aNpcRembo;
    public Animator aBush;

    [Header("Rambo")]
    public Transform tTriggerRambo;
    public Transform tNpcRembo;
    public GameObject goRamboSkin;
    public GameObject goLeafExplode;

    [Header("Rambo Movement")]
    public float fSpeedCurrent;
    private float fSpeed;
    public float fRotateSpeed;

    [Header("Rambo Rotate")]
    private Vector3 vRelativePosition;
    private Quaternion qRotation;

    [Header("Distance to Waypoint Node")]
    public float fDistance;
    public bool isRun;

    [Header("Game Object Tag")]
    public string sTriggerName;

    [Header("Player Trigger")]
    public bool isInsideTrigger;
    public bool isTriggerAuto;
    private bool isHide;

    [Header("Waypoint Node")]
    public int iWaypointSwitch;
    public Transform[] tWaypoint;
    public Transform tCurrentWaypoint;

    [Header("Particle Jump")]
    public Transform tSmokeJump;
    public GameObject goSmokeJump;
    public GameObject goSmokeWalk;

    [Header("Total waypoint")]
    public int iWaypointSwitchFinal;

    void Start()
    {
        sPlayerController = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>();

        isPressedOnce = false;
    }

    void Update()
    {
        if (!sPlayerController.doAction)
        {
            isPressedOnce = false;
        }

        if (isInsideTrigger)
        {
            if (sPlayerController.doAction && !isPressedOnce)
            {
                // Reveals the hidden NPC with a leaf burst, sets the bush back to idle and then
                // freezes its animator.
                if (isHide)
                {
                    goRamboSkin.SetActive(true);
                    goLeafExplode.SetActive(true);
                    aBush.SetTrigger("BushIdle");
                    aBush.enabled = false; 
                }

                iWaypointSwitch++;
                isPressedOnce = true;

                // RamboAnim runs up to its first yield before this Update continues, so iAnimRembo
                // is already 3 when Animation() is called below.
                StartCoroutine(RamboAnim());
            }
        }

        // Until a waypoint is set, fDistance keeps its last value. Its initial 0 counts as
        // arrived, so the first frame moves iAnimRembo from 0 into idle.
        if (tCurrentWaypoint != null)
        {
            fDistance = Vector3.Distance(tNpcRembo.position, tCurrentWaypoint.position);
            vRelativePosition = tCurrentWaypoint.position - tNpcRembo.position;
            qRotation = Quaternion.LookRotation(vRelativePosition);
            tNpcRembo.rotation = Quaternion.Slerp(tNpcRembo.rotation, qRotation, fRotateSpeed * Time.deltaTime);
        }

        // Trace: idle waits at 2. A press makes 3 (alert), then 4. Once the waypoint is 2 or more
        // units away, 4 becomes 5 (run), then 6. On arriving within 2 units, 6 resets to 0, and
        // the next frame 0 becomes 1 (idle), then 2.
        if (fDistance < 2)
        {
            if (iAnimRembo == 0)
            {
                iAnimRembo++;
            }
            else if (iAnimRembo == 6)
            {
                iAnimRembo = 0;
            }
            
            isRun = false;
        }
        else
        {
            if (iAnimRembo == 4)
            {
                iAnimRembo++;
            }

            isRun = true;
        }

        if (isRun)
        {
            fSpeed = fSpeedCurrent * Time.deltaTime;
            // Translate moves along the NPC's own forward axis, so the NPC reaches the waypoint by
            // turning with the Slerp above.
            tNpcRembo.Translate(Vector3.forward * fSpeed);
        }

        Animation();
    }

    void Animation()
    {
        switch (iAnimRembo)
        {
            case 1:
                {
                    aNpcRembo.SetTrigger("RemboIdle");
                    goSmokeWalk.SetActive(false);
                    // The trigger volume is scaled to 50 while idle and to zero from the alert
                    // onward, until the NPC stops again.
                    tTriggerRambo.localScale = new Vector3(50, 50, 50);
                    iAnimRembo++;
                    break;
                }
            case 3:
                {
                    aNpcRembo.SetTrigger("RemboAlert");
                    goSmokeWalk.SetActive(false);

                    Instantiate(goSmokeJump, new Vector3(tSmokeJump.position.x, tSmokeJump.position.y, tSmokeJump.position.z), goSmokeJump.transform.rotation);
                    tTriggerRambo.localScale = new Vector3(0, 0, 0);
                    iAnimRembo++;
                    break;
                }
            case 5:
                {
                    aNpcRembo.SetTrigger("RemboRun");
                    goSmokeWalk.SetActive(true);
                    iAnimRembo++;
                    break;
                }
        }

        // Popup cycle: entering turns 0 (or 4) into 1, which opens the popup and makes 2. Leaving
        // or a press makes 3, which closes it and makes 4.
        switch (iInfoGUI)
        {
            case 1:
                {
                    aInfoOut.SetTrigger("infoOpen");
                    iInfoGUI++;
                    break;
                }
            case 3:
                {
                    aInfoOut.SetTrigger("infoClose");
                    iInfoGUI++;
                    break;
                }
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player" && gameObject.tag == sTriggerName)
        {
            if (iInfoGUI == 0)
            {
                iInfoGUI++;
            }
            else if (iInfoGUI == 4)
            {
                iInfoGUI = 0;
                iInfoGUI++;
            }

            isInsideTrigger = true;
        }

        if (!isHide)
        {
            if (other.tag == "TriggerRemboHide" && gameObject.tag == sTriggerName)
            {
                isHide = true;
                goRamboSkin.SetActive(false);
                aBush.SetTrigger("BushShake");
            }
        }

        if (other.tag == "TriggerRemboAuto" && gameObject.tag == sTriggerName)
        {
            // Setting 6 skips the idle and alert stages, so the NPC keeps running and retargets at
            // once, without waiting fWait.
            iAnimRembo = 6;
            isTriggerAuto = true;
            iWaypointSwitch++;
            // tWaypoint needs an entry for every increment of iWaypointSwitch, whether from
            // presses or auto markers, or this indexing throws.
            tCurrentWaypoint = tWaypoint[iWaypointSwitch];
        }
    }

    void OnTriggerExit(Collider other)
    {
        isInsideTrigger = false;
        isTriggerAuto = false;

        if (iInfoGUI == 2)
        {
            iInfoGUI++;
        }
    }

    IEnumerator RamboAnim()
    {
        // The popup closes at once, but the NPC holds at stage 4 until the waypoint is assigned
        // after fWait seconds.
        aInfoOut.SetTrigger("infoClose");
        if (iAnimRembo == 2)
        {
            iAnimRembo++;
        }
        if (iInfoGUI == 2)
        {
            iInfoGUI++;
        }
        yield return new WaitForSeconds(fWait);
        tCurrentWaypoint = tWaypoint[iWaypointSwitch];
    }
}
