/*
 * Scrolls the ring group, and when enabled the obstacle and friend groups, toward negative local z
 * each frame unless GameManager has stopped movement. It reads the shared level counter from
 * Warp_CollisionScript and turns it into a difficulty tier. Each tier sets the scroll speed,
 * WorldCurver's curve range and change threshold, and the static obstacle cap that
 * SpawnAmountObstacle reads.
 */
using UnityEngine;

public class LevelMover : MonoBehaviour {

	//RingModel
	[Header ("Move Object")]
	public Transform tRing;
	public Transform tObstacle;
	public Transform tFriend;

	//Speed
	[Header ("Mode Speed")]
	public float levelMoveSpeed;

	//Bool
	[Header ("Who can Move")]
	public bool isRing;
	public bool isObstacle;

	//Level
	[Header ("Level Gameplay")]
	public int iLevel;

	//WorldCurver Component
	[Header ("Game Component")]
	public WorldCurver sWorldCurver;

	// Use this for initialization
	void Start () {
		// Rings move from the start, while obstacles stay still until another script sets
		// isObstacle.
		isRing = true;
		isObstacle = false;
		iLevel = 0;
	}
	
	// Update is called once per frame
	void Update () {
		if (!GameManager.instance.stopMoving) {
			//Move Rings-Checkpoints & Special Collectables
			if (isRing) {
				tRing.Translate (0f, 0f, -levelMoveSpeed * Time.deltaTime);
			}

			//Move Obstacle
			if (isObstacle) {
				tObstacle.Translate (0f, 0f, -levelMoveSpeed * Time.deltaTime);
				tFriend.Translate (0f, 0f, -levelMoveSpeed * Time.deltaTime);
			}


			//Level Change
			iLevel = Warp_CollisionScript.iLevelChange;
		}


        //Add Difficulty to Level
        switch (iLevel) {
        // The tier is written every frame, even while stopped. A level past 2 falls to default and
        // keeps the last written values, so level 3 reached from level 2 keeps speed 140.
        case 0:
                levelMoveSpeed = 100f;
                sWorldCurver.fMin = -0.0003f;
                sWorldCurver.fMax = 0.0003f;
                sWorldCurver.iChangeAmount = 3;
                SpawnAmountObstacle.iMax = 4;


                break;

        case 1:
                levelMoveSpeed = 120f;
                sWorldCurver.fMin = -0.0004f;
                sWorldCurver.fMax = 0.0004f;
                sWorldCurver.iChangeAmount = 2;
                SpawnAmountObstacle.iMax = 5;
                break;

            case 2:
                levelMoveSpeed = 140f;
                sWorldCurver.fMin = -0.0006f;
                sWorldCurver.fMax = 0.0006f;
                SpawnAmountObstacle.iMax = 6;
                
            break;

        default:
            break;
        }

	}
}
