/*
 * Plays the old man cutscene as a step machine in iScene, with fWait counting time within each
 * step. In order, it opens the dialogue bubble, swaps in the second info text, turns the player
 * toward the old man and shows the player info, then hands off to dialogue 02. When that dialogue
 * closes, it sends the NcpRun walkers off. When all three tNpc objects are inactive, it shows two
 * more NPC objects and moves Jenin to a saved pose. It then rests at iScene 8, which is what the
 * scene 4 manager waits for.
 */
using UnityEngine;

public class OldManTalk : MonoBehaviour {

	[Header("Timer")]
	public float fWait;

	[Header("Transform")]
	public Transform tPlayer;
	public Transform tOldMan;
	public Transform tJenin;
	public Transform tPlayerInfoOut;
	public Transform tLastPositionJenin;

	[Header("gameobject")]
	public GameObject goPlayerInfo;
	public GameObject goDaiogBubble;
	public GameObject[] tNpc;
	public GameObject[] goNpcObject;

	[Header("Animation")]
	public Animator aDailogBubble;
	public Animator aInfoPlayerOut;

	[Header("Game Component")]
	public NcpRun[] sNcpRun;
	public dailogWithoutTrigger sDailogWithoutTrigger02;

	[Header("Scene Switch")]
	public int iScene;

	[Header("Text Info")]
	public int iInfoText;
	public string[] sInfoText;
	public tk2dTextMesh tk2dInfoText;

	[Header("NPC Movement")]
	public float fRotateSpeed;

	[Header("NPC Rotate")]
	Vector3 vRelativePosition;
	Quaternion qRotation;

	// Use this for initialization
	void Start () {
		iScene = 0;
		fWait = 0;
	}
	
	// Update is called once per frame
	void Update () {

		// Runs every frame; sInfoText needs at least two entries, because step 2 switches to index
		// 1.
		tk2dInfoText.text = sInfoText[iInfoText];

		// fWait grows in every step and is reset on each advance, so each wait below counts from
		// the start of its own step.
		fWait += Time.deltaTime;

		switch (iScene)
		{
		case 0:

			if (fWait > 1)
			{
				fWait = 0;
				iScene++;
			}

			break;

		case 1:

			aDailogBubble.SetTrigger("DailogBubbleOpen");

			if (fWait > 1)
			{
				fWait = 0;
				iScene++;
			}

			break;

		case 2:

			iInfoText = 1;

			if (fWait > 1)
			{
				fWait = 0;
				iScene++;
			}

			break;

		case 3:

			aDailogBubble.SetTrigger("DailogBubbleClose");
			goDaiogBubble.SetActive(false);

			goPlayerInfo.SetActive(true);
			aInfoPlayerOut.SetTrigger ("infoOpen");
			vRelativePosition = tOldMan.position - tPlayer.position;
			qRotation = Quaternion.LookRotation (vRelativePosition);
			// Step 3 repeats for about two seconds, so this Slerp turns the player gradually
			// rather than in one jump.
			tPlayer.rotation = Quaternion.Slerp (tPlayer.rotation, qRotation, fRotateSpeed * Time.deltaTime);

			if (fWait > 2)
			{
				fWait = 0;
				iScene++;
			}

			break;

		case 4:

			goPlayerInfo.SetActive(false);
			aInfoPlayerOut.SetTrigger ("infoClose");
			iScene++;

			break;

		case 5:

			sDailogWithoutTrigger02.isBoxOut = true;
			iScene++;

			break;

		case 6:

			if (sDailogWithoutTrigger02.isInfoOut == false)
			{
				for (int i = 0; i < sNcpRun.Length; i++)
				{
					sNcpRun[i].enabled = true;
					sNcpRun[i].isRun = true;
				}
			
				iScene++;
			}

			break;

		case 7:

			// tNpc needs three entries; the step waits until every one of them has deactivated
			// itself, as NcpRun does after its last waypoint.
			if (tNpc[0].activeSelf == false && tNpc[1].activeSelf == false && tNpc[2].activeSelf == false)
			{
				goNpcObject[0].SetActive(true);
				goNpcObject[1].SetActive(true);
				tJenin.position = tLastPositionJenin.position;
				tJenin.rotation = tLastPositionJenin.rotation;
				iScene++;
			}

			break;

		}
	}
}
