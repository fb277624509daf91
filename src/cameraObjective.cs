/*
 * Runs an objective walkthrough through a GUI camera. Each left click whose ray, up to 100 units,
 * hits a collider tagged "DailogButton" plays a sound and advances iSceneSwitch. Update reapplies
 * the current step every frame, holding the objective camera at tPos1, tPos2 or tPos3. Step 3
 * restores the world camera and deactivates this object, which stops its Update. The scene manager
 * reads iSceneSwitch to see how far the walkthrough has got.
 */
using UnityEngine;
using UnityEngine.UI;


public class cameraObjective : MonoBehaviour {

	[Header("GUI Component")]
	public Camera cCamGUI;

	RaycastHit rHit;
	Ray rRay;

	[Header("GameObject")]
	public GameObject[] goTarget;
	public GameObject[] goMarker;

	public GameObject goGuide;

	[Header("Transform")]
	public Transform tPos1;
	public Transform tPos2;
	public Transform tPos3;

	public Transform tCameraPos;

	[Header("Scene Switch")]
	public int iSceneSwitch;

	[Header("Game Component")]
	public Transform goCameraObjective;
	public GameObject goCameraWorld;

	[Header("Sound")]
	public AudioClip dialogueSound;


	[Header("Room")]
	public GameObject [] goRoom;

	[Header("Character")]
	public Transform tUpin;
	public Transform tIpin;

	// Use this for initialization
	void Start () {
	goCameraWorld.SetActive(false);
	goCameraObjective.gameObject.SetActive(true);
	}
	
	// Update is called once per frame
	void Update () {

		rRay = cCamGUI.ScreenPointToRay (Input.mousePosition);

		// GetMouseButtonDown is true only on the frame of the press, so one click advances exactly
		// one step.
		if(Input.GetMouseButtonDown(0) && Physics.Raycast(rRay, out rHit, 100) && rHit.collider.gameObject.tag == "DailogButton")
		{
			SoundManager.instance.PlaySound(dialogueSound);
			iSceneSwitch++;
		}

		switch(iSceneSwitch)
		{
			case 0: //Check all Objective Int/Extor

				// Step 0 runs every frame until the first click, keeping the rooms, markers,
				// targets and guide shown and the camera pinned to tPos1.
				for(int i = 0; i < goRoom.Length; ++i)
				{
					goRoom[i].SetActive(true);
				}

				// Only the x coordinate of each character changes; y and z are kept.
				tUpin.position = new Vector3(200, tUpin.position.y, tUpin.position.z);
				tIpin.position = new Vector3(200, tIpin.position.y, tIpin.position.z);

				goMarker[0].SetActive(true);
				goMarker[1].SetActive(true);
				goMarker[2].SetActive(true);

				goTarget[0].SetActive(true);
				goTarget[1].SetActive(true);
				goTarget[2].SetActive(true);

				goGuide.SetActive(true);
				goCameraObjective.position = tPos1.position;
				goCameraObjective.rotation = tPos1.rotation;
				break;

			case 1: //Check all Objective
				goCameraObjective.position = tPos2.position;
				goCameraObjective.rotation = tPos2.rotation;
				break;

			case 2: //Final
				goCameraObjective.position = tPos3.position;
				goCameraObjective.rotation = tPos3.rotation;
				break;

			case 3:
				for(int i = 0; i < goRoom.Length; ++i)
				{
					goRoom[i].SetActive(false);
				}

				tUpin.position = new Vector3(74.2f, tUpin.position.y, tUpin.position.z);
				tIpin.position = new Vector3(74.2f, tIpin.position.y, tIpin.position.z);

				goCameraWorld.SetActive(true);
				goCameraObjective.gameObject.SetActive(false);

				tPos2.gameObject.SetActive(false);
				tPos3.gameObject.SetActive(false);

				// Deactivating this object ends the sequence; with Update no longer called, the
				// counter stays at 3.
				this.gameObject.SetActive(false);

				break;
		}
	}
}
