/*
 * Walks tCharacter to the single waypoint tWaypoint[iWaypointSwitch] after a wait of fWait
 * seconds, then stops and fires an Animator trigger. StartWalk plays at full animation speed with
 * smoke at 10 particles a second. StartSneek sets isStartSneek, fixes the speed at 20, uses half
 * animation speed and 2 particles a second, so arrival fires FallDown instead of pushing. Both
 * disable the SmokeParticle component, whose per-frame rate would otherwise overwrite theirs.
 */
using System.Collections;
using UnityEngine;

public class MailWalking : MonoBehaviour {


    [Header("Do Once")]
    public int iDoOnce;


    [Header("Wait Time")]
    public float fWait;

    [Header("Animation")]
    public Animator aCharacter;

    [Header("Character")]
    public Transform tCharacter;

    public GameObject goParticle;
    public SmokeParticle sSmokeParticle;

    public ParticleSystem pSmokeWalk;

    [Header("Movement")]
    public float fSpeedCurrent;
    float fSpeed;

    public float fRotateSpeed;

    [Header("Rotate")]
    Vector3 vRelativePositionCharacter;
    Quaternion qRotationCharacter;

    [Header("Distance to Waypoint Node")]
    public float fDistanceCharacter;

    [Header("Waypoint Node Upin")]
    public int iWaypointSwitch;
    public Transform[] tWaypoint;
    public Transform tCurrentWaypoint;

    [Header("Bool")]
    public bool isStart;
    public bool isStartSneek;


    void Start()
    {
        // The smoke object stays hidden until a walk's wait has ended.
        goParticle.SetActive(false);
       
    }

    // Update is called once per frame
    void Update()
    {
        if (isStart)
        {
            fSpeed = fSpeedCurrent * Time.deltaTime;
            tCharacter.Translate(Vector3.forward * fSpeed); 
            

            if (tWaypoint != null)
            {
                fDistanceCharacter = Vector3.Distance(tCharacter.position, tCurrentWaypoint.position);

                vRelativePositionCharacter = tCurrentWaypoint.position - tCharacter.position;
                qRotationCharacter = Quaternion.LookRotation(vRelativePositionCharacter);

                tCharacter.rotation = Quaternion.Slerp(tCharacter.rotation, qRotationCharacter, fRotateSpeed * Time.deltaTime);

            }


            // Arriving within 2 units ends the walk. The distance is updated in the block above
            // only while tWaypoint is set.
            if (fDistanceCharacter < 2f)
            {
                isStart = false;
                if(!isStartSneek)
                {
                    aCharacter.SetTrigger("pushing");
                }
                else
                {
                    aCharacter.SetTrigger("FallDown");
                }
                goParticle.SetActive(false);
            }
        }
        
    }

    public IEnumerator StartWalk()
    {
        // The pushing bool is cleared first so the character leaves any push pose before walking.
        aCharacter.SetBool("pushing", false);
        tCurrentWaypoint = tWaypoint[iWaypointSwitch];

        sSmokeParticle.enabled = false;

        yield return new WaitForSeconds(fWait);
        isStart = true;
        aCharacter.SetFloat("speedPercent", 1);

        var emision = pSmokeWalk.emission;
        emision.rateOverTime = 10;

        goParticle.SetActive(true);
    }

    public IEnumerator StartSneek()
    {
        isStartSneek = true;
        // This overrides the inspector speed and stays in effect for any later StartWalk.
        fSpeedCurrent = 20;
        aCharacter.SetBool("pushing", false);
        tCurrentWaypoint = tWaypoint[iWaypointSwitch];

        sSmokeParticle.enabled = false;

        yield return new WaitForSeconds(fWait);
        isStart = true;
        aCharacter.SetFloat("speedPercent", 0.5f);

        var emision = pSmokeWalk.emission;
        emision.rateOverTime = 2;

        goParticle.SetActive(true);
    }

}
