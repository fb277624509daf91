/*
 * Walks an NPC through tWaypoint in order once fWaiTime seconds have passed, or once isRun is set
 * from outside. It steers toward the current node and advances when within 2 units, and after the
 * last node the object deactivates itself.
 */
using UnityEngine;

public class NcpRun : MonoBehaviour {

	[Header("Wait Time")]
	float fWait;
	public float fWaiTime;

	[Header("Animation")]
	public Animator aNPCVilliger;

	[Header("NPC")]
	public Transform tNpcVilliger;

	[Header("NPC Movement")]
	public float fSpeedCurrent;
	float fSpeed;
	public float fRotateSpeed;

	[Header("NPC Rotate")]
	Vector3 vRelativePosition;
	Quaternion qRotation;

	[Header("Distance to Waypoint Node")]
	public float fDistance;
	public bool isRun;

	[Header("Waypoint Node")]
	public int iWaypointSwitch;
	public Transform[] tWaypoint;
	public Transform tCurrentWaypoint;

	[Header("Total waypoint")]
	public int iWaypointSwitchFinal;

	// Use this for initialization
	void Start () {
		isRun = false;
		iWaypointSwitchFinal = tWaypoint.Length;
		// Needs a non-empty tWaypoint and an iWaypointSwitch inside it, or this throws.
		tCurrentWaypoint = tWaypoint[iWaypointSwitch];
	}
	
	// Update is called once per frame
	void Update () {

		fWait += Time.deltaTime;

		if (fWait >= fWaiTime)
		{
			isRun = true;
		}

		if (isRun)
		{
			fSpeed = fSpeedCurrent * Time.deltaTime;
			tNpcVilliger.Translate (Vector3.forward * fSpeed);
			aNPCVilliger.SetTrigger ("animWalk");

			if (tCurrentWaypoint != null)
			{
				fDistance = Vector3.Distance (tNpcVilliger.position, tCurrentWaypoint.position);
				vRelativePosition = tCurrentWaypoint.position - tNpcVilliger.position;
				qRotation = Quaternion.LookRotation (vRelativePosition);
				tNpcVilliger.rotation = Quaternion.Slerp (tNpcVilliger.rotation, qRotation, fRotateSpeed * Time.deltaTime);
			}

			// Example with 3 waypoints: reaching index 2 raises the index to 3, which equals the
			// length, so the NPC deactivates instead of reading past the end.
			if (fDistance < 2) {
				if (iWaypointSwitch < iWaypointSwitchFinal)
				{
					iWaypointSwitch++;
				}
				if (iWaypointSwitch == iWaypointSwitchFinal)
				{
					gameObject.SetActive (false);
				}
				else
				{
					tCurrentWaypoint = tWaypoint [iWaypointSwitch];
				}
			}
		}
	}
}
