/*
 * Moves two characters, Upin and the NPC Ipin, along short waypoint routes after the player stands
 * in this object's trigger and presses the action input. OnTriggerEnter and OnTriggerExit keep
 * isInsideTrigger current. Update turns a fresh action press into the StartWalk coroutine.
 * StartWalk freezes the player's controllers, waits fWait seconds, then sets isStart. From then
 * on, Update moves each character forward along its own facing and turns it toward its current
 * waypoint.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class UpinIpinWalk : MonoBehaviour {

	[Header("Do Once")]
	public int iDoOnce;

	[Header("Player Controller Component")]
	public PlayerController sPlayerController;
	public CharacterController SCharacterController;
	/// <summary>
	/// Edge latch for the action input: it is set when a walk is requested and cleared whenever
	/// doAction is false, so holding the button down makes at most one request.
	/// </summary>
	public bool isPressedOnce;

	[Header("Wait Time")]
	public float fWait;

	[Header("Game Object Tag")]
	public string sTriggerName;

	[Header("Animation")]
	public Animator aUpin;
	public Animator aIpin;

	[Header("Character")]
	public Transform tUpin;
	public Transform tNpcIpin;
	public GameObject goParticle;
	public SmokeParticle sSmokeParticle;
	public ParticleSystem pSmokeWalk;

	[Header("Movement")]
	public float fSpeedCurrent;
	float fSpeed;
	public float fRotateSpeed;

	[Header("Rotate")]
	Vector3 vRelativePositionUpin;
	Vector3 vRelativePositionIpin;
	Quaternion qRotationUpin;
	Quaternion qRotationIpin;

	[Header("Distance to Waypoint Node")]
	public float fDistanceUpin;
    public float fDistanceIpin;

	[Header("Waypoint Node Upin")]
	public	int iWaypointSwitchUpin;
	public Transform[] tWaypointUpin;
	public Transform tCurrentWaypointUpin;

	[Header("Waypoint Node Upin")]
	public	int iWaypointSwitchIpin;
	public Transform[] tWaypointIpin;
	public Transform tCurrentWaypointIpin;

	[Header("Bool")]
	public bool isInsideTrigger;
	/// <summary>
	/// Set by StartWalk after the wait; nothing in this class clears it, so once it is set the walk
	/// runs every frame.
	/// </summary>
	public bool isStart;

	// Use this for initialization
	void Start () {
		sPlayerController = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>();
		SCharacterController = GameObject.FindGameObjectWithTag("Player").GetComponent<CharacterController>();
		isPressedOnce = false;
		goParticle.SetActive(false);
	}

	// Update is called once per frame
	void Update () {

		if(sPlayerController.doAction == false)
		{
			isPressedOnce = false ;
		}

		if(isInsideTrigger == true && isStart == false && sPlayerController.doAction == true && isPressedOnce == false)
		{
			isPressedOnce = true;

			StartCoroutine(StartWalk());
		}

		if(isStart == true)
		{
			// Scaling by deltaTime makes fSpeedCurrent a rate in units per second: a value of 3 at
			// 0.02 s per frame moves 0.06 units.
			fSpeed = fSpeedCurrent * Time.deltaTime;
			// Translate works in local space by default, so each character advances along its own
			// forward axis and the rotation below is what steers it.
			tUpin.Translate( Vector3.forward * fSpeed );
			tNpcIpin.Translate( Vector3.forward * fSpeed );

			if(tWaypointUpin != null)
			{
				fDistanceUpin = Vector3.Distance(tUpin.position, tCurrentWaypointUpin.position);

				vRelativePositionUpin = tCurrentWaypointUpin.position - tUpin.position;
				qRotationUpin = Quaternion.LookRotation(vRelativePositionUpin);
				// The Slerp factor is a fraction of the remaining turn taken each frame:
				// fRotateSpeed 5 at 0.02 s turns 10 percent of the way toward the waypoint.
				tUpin.rotation = Quaternion.Slerp(tUpin.rotation, qRotationUpin, fRotateSpeed  * Time.deltaTime) ;
			}

			if(tWaypointIpin != null)
			{
				fDistanceIpin = Vector3.Distance(tNpcIpin.position, tCurrentWaypointIpin.position);

				vRelativePositionIpin = tCurrentWaypointIpin.position - tNpcIpin.position;
				qRotationIpin = Quaternion.LookRotation(vRelativePositionIpin);
				tNpcIpin.rotation = Quaternion.Slerp(tNpcIpin.rotation, qRotationIpin, fRotateSpeed  * Time.deltaTime) ;
			}

			// Within 2 units the target advances. Index 0 becomes 1 and waypoint 1 is targeted; on
			// reaching waypoint 1 the index stays at 1, so the character keeps aiming at that last
			// waypoint.
			if(fDistanceUpin < 2)
			{	
				if(iWaypointSwitchUpin < 1)
				{
					iWaypointSwitchUpin++;
				}

				tCurrentWaypointUpin = tWaypointUpin[iWaypointSwitchUpin];
				
			}

			if(fDistanceIpin < 2)
			{	
				if(iWaypointSwitchIpin < 1)
				{
					iWaypointSwitchIpin++;
				}

				tCurrentWaypointIpin = tWaypointIpin[iWaypointSwitchIpin];
				
			}
		}


	}

	IEnumerator StartWalk()
	{
		tCurrentWaypointUpin = tWaypointUpin[iWaypointSwitchUpin];
		tCurrentWaypointIpin = tWaypointIpin[iWaypointSwitchIpin];

		// Disabling the PlayerController and the CharacterController takes the player's input and
		// movement out of play during the scripted walk.
		sPlayerController.enabled = false;

		SCharacterController.enabled = false;
		sSmokeParticle.enabled = false;
		yield return new WaitForSeconds(fWait);
		isStart = true;
		aIpin.SetTrigger("RunScared");
	


		aUpin.SetFloat("speedPercent", 0.5f);

		// The emission module is a struct handle whose setters write straight to the particle
		// system, so setting rateOverTime through this local copy takes effect.
		var emision = pSmokeWalk.emission;
		emision.rateOverTime = 2f;

		goParticle.SetActive(true);
	}

	void OnTriggerEnter(Collider other)
	{
		// Both checks must hold: the entering collider must be tagged Player, and this object's
		// own tag must equal sTriggerName.
		if(other.tag == "Player" && gameObject.tag == sTriggerName)
		{
			isInsideTrigger = true;
		}
	}

	void OnTriggerExit(Collider other)
	{
		// Clears the flag when any collider leaves, with no tag check.
		isInsideTrigger = false;
	}
}
