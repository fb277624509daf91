/*
 * Turns PlayerController.doAction into a throw. While doAction is held, the player only rotates,
 * the aim line shows, and one throw object is spawned at tThrowPrefab. On release, isThrowNow
 * stays set for one second; SpawnThrowObject reads it to launch, and then rotation lock is lifted.
 * A hit from PlayerHealth cancels everything and keeps the lock for one second before clearing
 * isHit.
 */
using UnityEngine;

public class Player_ThrowController : MonoBehaviour {

	[Header("DoOnce")]
	int iDoOnce;

	[Header("Timer")]
	public float fWait;

	[Header("Player Controller Component")]
	public PlayerController sPlayerController;
	public PlayerHealth sPlayerHealth;

	[Header("Prefab Throw")]
	public Transform tThrowObject;
	public Transform tThrowPrefab;

	[Header("Throw Line")]
	public GameObject goThrowLine;

	[Header("Bool")]
	public bool isThrow;
	public bool isThrowReady;
	public bool isThrowNow;

	[Header("Player Component Value")]
	public float fWalkSpeed;
	public float fRunSpeed;

	void Start () {
		isThrow = false;
		isThrowReady = false;
		isThrowNow = false;

		// Only the controller is looked up; sPlayerHealth must be assigned beforehand, since
		// Update reads it every frame.
		sPlayerController = GameObject.FindWithTag("Player").GetComponent<PlayerController>();
		fWalkSpeed = sPlayerController.walkSpeed;
		fRunSpeed = sPlayerController.runSpeed;
	}
	
	// Update is called once per frame
	void Update () {

		if (sPlayerHealth.isHit == true)
		{
			sPlayerController.doAction = false;
			goThrowLine.SetActive(false);
			isThrowReady = false;
			// A hit during the post-throw wait starts its own full second.
			if (isThrowNow)
			{
				fWait = 0;
			}
			isThrowNow = false;
			isThrow = false;
			iDoOnce = 0;
			fWait += Time.deltaTime;
			if (fWait > 1)
			{
				sPlayerController.rotateOnly = false;
				sPlayerHealth.isHit = false;
				fWait = 0;
			}
		}

		else
		{
			if (sPlayerController.doAction && isThrowNow == false)
			{
				sPlayerController.rotateOnly = true;
				goThrowLine.SetActive(true);
				isThrow = true;
			}

			else
			{
				isThrow = false;
				// Resetting iDoOnce here rearms the spawn, so the next press creates a new object.
				iDoOnce = 0;
				if (isThrowReady)
				{
					goThrowLine.SetActive(false);
					isThrowNow = true;

					fWait += Time.deltaTime;
					if (fWait > 1)
					{
						sPlayerController.rotateOnly = false;
						isThrowReady = false;
						isThrowNow = false;
						fWait = 0;
					}
				}
			}

			// iDoOnce limits this to one spawned object per press, even though isThrow stays true
			// each frame the action is held.
			if (isThrow)
			{
				if (iDoOnce == 0)
				{
					Instantiate(tThrowObject, tThrowPrefab.position, tThrowPrefab.rotation);
					isThrowReady = true;
					iDoOnce++;
				}
			}
		}
	}
}
