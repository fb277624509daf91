/*
 * Moves one NPC along a looping list of waypoints while switching its walk and idle animations and
 * its walking smoke. Each frame, Update either steps the NPC forward and turns it toward the
 * current waypoint, or marks it idle when stopped. It then calls Animation to apply the chosen
 * state and Talk to read the linked dialogue bubble. Talk decides whether the NPC walks on the
 * next frame.
 */
using UnityEngine;

public class NpcMoveToPos : MonoBehaviour {
	[Header("Do Once")]
	public int         iDoOnce		       ;

	[Header("Animation")]
	public Animator    aNPCVilliger		   ;

	[Header("VilligerSwitch")]
	public int         iAnimVilliger	       ;

	[Header("NPC")]
	public Transform   tNpcVilliger		   ;

	[Header("Particle Walk")]
	public GameObject  goSmokeWalk		   ;
	public ParticleSystem pSmokeWalk	   ;

	[Header("NPC Movement")]
	public float       fSpeedCurrent       ;
	private float      fSpeed		       ;
	public float       fRotateSpeed        ;

	[Header("NPC Rotate")]
	private Vector3    vRelativePosition   ;
	private Quaternion qRotation		   ;

	[Header("Distance to Waypoint Node")]
	public float       fDistance		   ;
	public bool        isRun 		       ;

	[Header("Waypoint Node")]
	public int         iWaypointSwitch     ;
	public Transform[] tWaypoint	       ;
	public Transform   tCurrentWaypoint    ;

	[Header("Total waypoint")]
	public int         iWaypointSwitchFinal;

	[Header("Dailog Bubble")]
	public dailogTriggerBubble sDailogTriggerBubble;

	void Start () {
		isRun = true;
		// The waypoint count marks where the index wraps. tWaypoint must be non-empty and
		// iWaypointSwitch must be in range, or the first lookup throws.
		iWaypointSwitchFinal = tWaypoint.Length;
		tCurrentWaypoint = tWaypoint[iWaypointSwitch];
	}
	
	// Update is called once per frame
	void Update () {
		if (isRun) {
			iDoOnce = 0;
			iAnimVilliger = 2;
			fSpeed = fSpeedCurrent * Time.deltaTime;
			tNpcVilliger.Translate(Vector3.forward * fSpeed);

			if (tCurrentWaypoint != null)
			{
				fDistance = Vector3.Distance (tNpcVilliger.position, tCurrentWaypoint.position);

				vRelativePosition = tCurrentWaypoint.position - tNpcVilliger.position;
				qRotation = Quaternion.LookRotation(vRelativePosition);
				tNpcVilliger.rotation = Quaternion.Slerp(tNpcVilliger.rotation, qRotation, fRotateSpeed * Time.deltaTime);
			}


			// Within 2 units the index advances and wraps. With three waypoints, index 2 becomes
			// 3, equals the count and resets to 0, so the route loops 0, 1, 2, 0.
			if (fDistance < 2)
			{
				if (iWaypointSwitch < iWaypointSwitchFinal) 
				{
					iWaypointSwitch++;
				}

				if (iWaypointSwitch == iWaypointSwitchFinal) 
				{
					iWaypointSwitch = 0;
				}

				tCurrentWaypoint = tWaypoint[iWaypointSwitch];
			}
		}

		else if(iDoOnce == 0)
		{
			// On the first stopped frame the state switches to idle. iDoOnce is cleared on every
			// walking frame, so this runs again after each new stop.
			iAnimVilliger = 1;
			iDoOnce ++;
		}

		Animation();
		Talk ();
	}

	void Animation()
	{
		switch (iAnimVilliger) 
		{
		case 1 :
			aNPCVilliger.SetTrigger("FiziIdle");
			goSmokeWalk.SetActive(false);
			break;
		case 2 :
			aNPCVilliger.SetTrigger("animWalk");
			goSmokeWalk.SetActive(true);
			var emission = pSmokeWalk.emission;
			emission.rateOverTime = 2.0f;
			break;
		}
	}

	void Talk ()
	{
		// Talk runs after Animation, so a change to isRun takes effect on the next frame. When
		// both checks hold, the second wins and the NPC keeps walking.
		if (sDailogTriggerBubble.isInfoOut) 
		{
			isRun = false;
		}

		if (!sDailogTriggerBubble.isDone) 
		{
			isRun = true;
		}

	}
}
