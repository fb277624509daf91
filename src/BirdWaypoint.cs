/*
 * Flies tCharacter through the tWaypoint nodes once StartFly has waited fWait seconds. Each frame
 * the bird moves forward at fSpeedCurrent units a second and turns toward tCurrentWaypoint by
 * Slerp. iFlyCase picks the route. In case 0 the bird moves to the next node once it is within 3
 * units, and at node 3 it stops and turns goBirdTrigger01 on. In case 1 it uses a 9-unit reach and
 * stops at node 5, turning the trigger off.
 */
using System.Collections;
using UnityEngine;

public class BirdWaypoint : MonoBehaviour {


    [Header("Do Once")]
    public int iDoOnce;


    [Header("Fly Case")]
    public int iFlyCase;



    [Header("Wait Time")]
    public float fWait;

    [Header("Game Object Trigger")]
    public GameObject goBirdTrigger01;

    [Header("Animation")]

    [Header("Character")]
    public Transform tCharacter;
    public Transform tMail;
    public Transform tMailHolder;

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
    public bool isRunWithMail;


    /// <summary>
    /// The bird stays still until StartFly sets isStart.
    /// </summary>
    void Start()
    {
        isRunWithMail = false;
        isStart = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (isStart)
        {
            fSpeed = fSpeedCurrent * Time.deltaTime;
            // Translate works in local space, so the bird flies where it faces while the Slerp
            // bends it toward the node, giving an arc rather than a straight line.
            tCharacter.Translate(Vector3.forward * fSpeed);

            if (tWaypoint != null)
            {
                // The switch below compares this distance within the same frame.
                fDistanceCharacter = Vector3.Distance(tCharacter.position, tCurrentWaypoint.position);

                vRelativePositionCharacter = tCurrentWaypoint.position - tCharacter.position;
                qRotationCharacter = Quaternion.LookRotation(vRelativePositionCharacter);

                tCharacter.rotation = Quaternion.Slerp(tCharacter.rotation, qRotationCharacter, fRotateSpeed * Time.deltaTime);

            }

            switch (iFlyCase)
            {
                case 0:

                    if (fDistanceCharacter <= 3f)
                    {
                        if (iWaypointSwitch != 3)
                        {
                            iWaypointSwitch++;

                        }
                        else
                        {
                            isStart = false;
                            goBirdTrigger01.SetActive(true);
                        }

                        // For example, in case 0 with node 2 reached, the index becomes 3 and node
                        // 3 becomes the target. At node 3 the index stays 3 and the flight stops.
                        tCurrentWaypoint = tWaypoint[iWaypointSwitch];
                    }

                    break;

                case 1:

                    if (fDistanceCharacter <= 9f)
                    {
                        if (iWaypointSwitch != 5)
                        {
                            iWaypointSwitch++;

                        }
                        else
                        {
                            isStart = false;
                            goBirdTrigger01.SetActive(false);
                        }

                        tCurrentWaypoint = tWaypoint[iWaypointSwitch];
                    }

                    break;


            }



            
        }
    }

    public IEnumerator StartFly()
    {

        // The target is set before the wait so Update has a node to measure the moment isStart
        // turns true.
        tCurrentWaypoint = tWaypoint[iWaypointSwitch];

        yield return new WaitForSeconds(fWait);
        isStart = true;


    }

}
