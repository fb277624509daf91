/*
 * Moves a character forward along a chain of waypoints while isGameStart is true. It steers toward
 * the current waypoint and switches to the next once within 2 units. When it enters a jump trigger
 * it plays a jump animation and spawns a smoke effect. Awake gathers the waypoints from the
 * holder's children, Start fixes the speed and the waypoint count, and Update does the per-frame
 * motion.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class AngsaChase : MonoBehaviour
{
    [Header("Bool")]
    public bool isGameStart;
    public bool isJump;

    [Header("Animation")]
    public Animator aNpcAngsa;

    [Header("Angsa")]
    public Transform tNpcAngsa;

    [Header("Particle Jump")]
    public Transform tSmokeJump;
    public GameObject goSmokeJump;
    public GameObject goSmokeWalk;

    [Header("Angsa Movement")]
    public float fSpeedUp;
    public float fSpeedNormal;
    public float fSpeedCurrent;
    float fSpeed;
    public float fRotateSpeed;

    [Header("Angsa Rotate")]
    Vector3 vRelativePosition;
    Quaternion qRotation;

    [Header("Distance to Waypoint Node")]
    public float fDistance;

    [Header("Game Object Tag")]
    public string[] sTriggerName;

    [Header("Waypoint Node")]
    public int iWaypointSwitch;
    public GameObject wayPointHolder;
    public Transform[] tWaypoint;
    public Transform tCurrentWaypoint;

    [Header("Total waypoint")]
    public int iWaypointSwitchFinal;
    /// <summary>
    /// Waypoints are taken in the child order of wayPointHolder, so reordering the children changes
    /// the route.
    /// </summary>
    private void Awake()
    {
        aNpcAngsa = gameObject.GetComponent<Animator>();

        tNpcAngsa = gameObject.GetComponent<Transform>();
        tWaypoint = new Transform[wayPointHolder.gameObject.transform.childCount];

        for (int i = 0; i < tWaypoint.Length; i++)
        {
            tWaypoint[i] = wayPointHolder.transform.GetChild(i).gameObject.transform;
        }

    }
    void Start()
    {
        isGameStart = false;

        iWaypointSwitchFinal = tWaypoint.Length;

        // Overrides any inspector value; the character then moves this many units per second along
        // its local forward axis.
        fSpeedCurrent = 110f;

    }
    void Update()
    {
        if (isGameStart)
        {

            fSpeed = fSpeedCurrent * Time.deltaTime;

            tNpcAngsa.Translate(Vector3.forward * fSpeed);

            //rotate towards target waypoint node
            if (tCurrentWaypoint != null)
            {
                fDistance = Vector3.Distance(tNpcAngsa.position, tCurrentWaypoint.position);

                vRelativePosition = tCurrentWaypoint.position - tNpcAngsa.position;
                qRotation = Quaternion.LookRotation(vRelativePosition);

                tNpcAngsa.rotation = Quaternion.Slerp(tNpcAngsa.rotation, qRotation, fRotateSpeed * Time.deltaTime);
            }

            // fDistance starts at 0, so on the first started frame with no target this picks
            // tWaypoint[0]. After that the index only advances up to the last element: with 5
            // waypoints it stops at 4, and the last waypoint stays the target.
            if (fDistance < 2f)
            {
                tCurrentWaypoint = tWaypoint[iWaypointSwitch];
                if (iWaypointSwitch < iWaypointSwitchFinal - 1)
                {
                    iWaypointSwitch++;
                }
            }

        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "TriggerJump" && gameObject.tag == "Angsa")
        {
            aNpcAngsa.SetTrigger("AngsaJump");

            Instantiate(goSmokeJump, new Vector3(tSmokeJump.position.x, tSmokeJump.position.y, tSmokeJump.position.z), goSmokeJump.transform.rotation);

            isJump = true;
        }
    }

    /// <summary>
    /// Any collider leaving clears the flag, not only the jump trigger.
    /// </summary>
    private void OnTriggerExit(Collider other)
    {
        isJump = false;
    }
}
