/*
 * Spawned by Player_ThrowController and held at the object named PrefabThrow until the throw. It
 * shows one random model from goThrowType. Once the controller's isThrowNow is set, it unparents
 * and flies forward while spinning. It is destroyed on touching a TriggerDamage collider or when
 * the player is hit.
 */
using UnityEngine;

public class SpawnThrowObject : MonoBehaviour {

	[Header("Throw info")]
	public float fSpeedThrow;
	float fRandomRotate;
	int iRandomRangeX;
	int iRandomRangeY;
	int iRandomRangeZ;
	int iRandomObject;

	[Header("Gameobjet")]
	public GameObject[] goThrowType;

	[Header("Bool")]
	public bool isThrow;

	[Header("Prefab Throw")]
	public Transform tThrowPrefab;

	[Header("ThrowComponenet")]
	public Player_ThrowController sThrowController;
	
	void Awake () {
		// The int overload of Random.Range(1,2) always gives 1, so every axis spins at
		// fRandomRotate degrees per second, from 100 to 199.
		iRandomRangeX = UnityEngine.Random.Range (1,2);
		iRandomRangeY = UnityEngine.Random.Range (1,2);
		iRandomRangeZ = UnityEngine.Random.Range (1,2);
		fRandomRotate = UnityEngine.Random.Range (100,200);
		// Awake runs before Start, so the index is chosen before it is used; goThrowType must not
		// be empty.
		iRandomObject = UnityEngine.Random.Range(0, goThrowType.Length);
	}

	void Start()
	{
		goThrowType [iRandomObject].SetActive(true);
		isThrow = false;
		tThrowPrefab = GameObject.Find ("PrefabThrow").transform;
		this.transform.parent = tThrowPrefab.transform;

		sThrowController = GameObject.FindWithTag ("Player").GetComponent<Player_ThrowController>();
	}

	void Update () {

		if (sThrowController.isThrowNow)
		{
			// isThrow latches: once launched, the object keeps flying after isThrowNow clears.
			isThrow = true;
		}

		if (isThrow)
		{
			this.transform.parent = null;
			this.transform.Translate (Vector3.forward * fSpeedThrow * Time.deltaTime);
			goThrowType[iRandomObject].transform.Rotate (iRandomRangeX * Time.deltaTime * fRandomRotate,
				iRandomRangeY * Time.deltaTime * fRandomRotate,
				iRandomRangeZ * Time.deltaTime * fRandomRotate);
		}

		if (sThrowController.sPlayerHealth.isHit == true)
		{
			Destroy (this.gameObject);
		}
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.tag == "TriggerDamage")
		{
			Destroy (this.gameObject);
		}
	}
}
