/*
 * Handles the player touching a warp NPC portal. Touching the NPC named NPC_IPIN stops movement
 * and starts the end sequence. Touching any other NPC calms its portal, plays a sound, makes its
 * follower follow and raises the shared level counter that LevelMover reads. If such a portal
 * reaches the DetectionArea collider untouched, movement stops and the player loses health.
 */
using UnityEngine;
using DG.Tweening;

public class Warp_CollisionScript : MonoBehaviour {

	//Game components
	[Header ("Game Component")]
	specialWarpController playerController;
	PlayerHealth sPlayerHealth;
    FollowerScript follower;

	//Level change
	[Header ("Level Change")]
	public int iCurLevelChange;
	/// <summary>
	/// This field is static, so every instance shares one level count, and the scene manager sets
	/// it back to 0 on game over.
	/// </summary>
	public static int iLevelChange;

    [Header ("AUDIO")]
    public AudioClip saveFriendSound;




	// Use this for initialization
	void Start () {
		playerController = GameObject.FindGameObjectWithTag ("Player").GetComponent<specialWarpController> ();
		sPlayerHealth = GameObject.FindGameObjectWithTag ("Player").GetComponent<PlayerHealth> ();
        follower = GetComponent<FollowerScript>();
	}
	
	// Update is called once per frame
	void Update () {

		iCurLevelChange = iLevelChange;
	
	}

	//OnTriggerEnter to find out which object is attach to it
	void OnTriggerEnter(Collider col)
	{

		if (col.tag == "Player") {

			if (gameObject.tag == "TriggerDamage") {

			}

			if (gameObject.tag == "warp_NPC") {


				if (gameObject.name == "NPC_IPIN") {
					GameManager.instance.stopMoving = true;
					GameManager.instance.startEndSequence = true;
				} else {
					gameObject.GetComponent<BoxCollider>().enabled = false;
					gameObject.GetComponent<Animator>().SetTrigger("portalCalm");
                    SoundManager.instance.PlaySound(saveFriendSound);

					follower.followNow = true;
					iLevelChange += 1;
				}


			}


		} else if(col.name == "DetectionArea"){

			if (gameObject.tag == "warp_NPC" && gameObject.name != "NPC_IPIN") {
				GameManager.instance.stopMoving = true;
				StartCoroutine(sPlayerHealth.MinusHealth(0f));
			}
		}


	}



}
