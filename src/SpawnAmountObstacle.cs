using UnityEngine;
using System.Collections;

/// <summary>
/// Hides every object in goSpawn, then shows a random number of them again each time a
/// detectionArea is entered.
/// </summary>
public class SpawnAmountObstacle : MonoBehaviour {

	//GameObject
	[Header ("Object")]
	public GameObject[] goSpawn;

	//Amount
	[Header ("Amount to spawn")]
	public int iAmount;

	//Min and Max
	[Header ("Min and Max to spawn")]
	public int iMin;
	public int iCurMax;
	/// <summary>
	/// Static, so every spawner shares one ceiling; LevelMover sets it per level.
	/// </summary>
	public static int iMax;

	// Use this for initialization
	void Start () {
		StartCoroutine(SpawnObject(0f));
	}
	
	// Update is called once per frame
	void Update () {
		// Only mirrors the shared maximum for viewing in the Inspector.
		iCurMax = iMax;
	}

	//OnTriggerEnter
	void OnTriggerEnter(Collider col)
	{
		if (col.tag == "detectionArea") {
			StartCoroutine(SpawnObject(0f));
		}
	}

	//Coroutine
	IEnumerator SpawnObject(float fWaitTime)
	{
		//turn off amount
		iAmount = 0;

		// iAmount stays 0 during these waits, which SpawnObstacle reads as the signal to despawn.
		yield return new WaitForSeconds(0.05f);

		//apply to spawn object to false
		for(int a = 0; a < goSpawn.Length; a += 1)
		{
			goSpawn[a].SetActive(false);

		}

		yield return new WaitForSeconds (0.05f);

		//spawn object
		iAmount =  Random.Range(iMin, iMax);

		for (int b = 0; b <  iAmount; b += 1)
		{
			// Indices can repeat, so fewer distinct objects may end up active than iAmount.
			goSpawn[Random.Range(0, goSpawn.Length)].SetActive(true);

		}
	}
}
