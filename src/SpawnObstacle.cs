using UnityEngine;
using System.Collections;

/// <summary>
/// Shows one random child obstacle with a random spin whenever the shared amount becomes non-zero.
/// </summary>
public class SpawnObstacle : MonoBehaviour {

	//Obstacle
	[Header ("Obstacle")]
	public GameObject[] goObstacle;
	public int iAmount;

	//Rotate setting
	[Header ("Rotate Object")]
	public float fRotateSpeed;
	public int iRandomRangeX;
	public int iRandomRangeY;
	public int iRandomRangeZ;

	//Bool
	[Header ("Bool")]
	public bool isSpawn;

	//Component
	[Header ("Component")]
	public SpawnAmountObstacle sSpawnMount;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
		//spawn after despawn or when first spawnned
		if (sSpawnMount.iAmount == 0) {
			// Starts a despawn coroutine every frame while the amount is zero.
			StartCoroutine (Despawn (0f));

		}

		// isSpawn makes the spawn run once per cycle until the next despawn clears it.
		if (sSpawnMount.iAmount != 0 && !isSpawn) {
			StartCoroutine (Spawn (0f));
			isSpawn = true;

		}

		//auto rotate
		transform.Rotate(
			iRandomRangeX * Time.deltaTime * fRotateSpeed,
			iRandomRangeY * Time.deltaTime * fRotateSpeed,
			iRandomRangeZ * Time.deltaTime * fRotateSpeed);


	}

	//Spawn an Object
	IEnumerator Spawn(float fWaitTime)
	{
		yield return new WaitForSeconds (fWaitTime);

		//Randomize rotation
		iRandomRangeX = Random.Range(0, 2);
		iRandomRangeY = Random.Range(0, 2);
		iRandomRangeZ = Random.Range(0, 2);

		//Randomize speed
		fRotateSpeed = Random.Range (10, 101);

		//Spawn Object
		iAmount = Random.Range (0, goObstacle.Length);
		goObstacle [iAmount].SetActive (true);
	}

	//despawn an Object
	IEnumerator Despawn(float fWaitTime)
	{
		
		//Despawn Object
		goObstacle [iAmount].SetActive (false);
		isSpawn = false;
		yield return new WaitForSeconds (fWaitTime);
	}
}
