/*
 * Drives a boss enemy through a state machine in iEnemyMode that only runs once isStart is set.
 * Mode 0 faces the player and waits iRandomStart seconds. Mode 1 picks a charge time, and mode 2
 * walks toward the player for that long. Mode 3 rushes at fSpeedAttack, strikes when close, and
 * after a one-second recovery loops back to 0. A hit from OnTriggerEnter takes a heart, plays Hit,
 * shakes the model, animates a heart icon and holds the enemy in mode 4 for three seconds. The
 * iDoOnce counters keep animator triggers from firing every frame, and the recovery modes rearm
 * them.
 */
using UnityEngine;
using System.Collections;

public class EnemyNew : MonoBehaviour {

	[Header("DoOnce")]
	int iDoOnce;
	int iDoOnce2;
	int iDoOnce3;
	int iDoOnce4;
	int iDoOnce5;

	[Header("Timer")]
	public float fWait;

	[Header("Random Num")]
	int iRandomNum;
	/// <summary>
	/// Seconds mode 0 waits before charging. At the first start it is 0, 1 or 2. After each loop it
	/// is always 1, because the int overload of Random.Range(1,2) excludes its upper bound.
	/// </summary>
	int iRandomStart;

	[Header("Distance Enemy and Player")]
	public float fDistance;
	/// <summary>
	/// Stopping range. While charging, the enemy halts once it is within this distance. While
	/// rushing, it strikes once it is closer than this.
	/// </summary>
	public int iCurDistance;

	[Header("Enemy Mode")]
	public int iEnemyMode;

	[Header("Enemy")]
	public Transform tEnemy;
	public Transform tEnemyObject;

	[Header("Enemy Movement")]
	public float fSpeedMove;
	public float fSpeedAttack;
	float fSpeed;
	float fSpeedCurrent;
	public float fRotateSpeed;

	[Header("Enemy Rotate")]
	Vector3 vRelativePosition;
	Quaternion qRotation;

	[Header("Player")]
	public Transform tPlayer;

	[Header("GameObject Hit")]
	public string sTriggerName;

	[Header("animation")]
	public Animator aEnemy;
	public Animator[] aHearts;

	[Header("Bool")]
	public bool isStart;
	public bool isEnemyMove;
	public bool isAttack;
	public bool isEnemyAttack;
	public bool isEnemyHit;

	[Header("EFX")]
	public GameObject goTriggerAttack;
	public float fAmountShake;

	[Header("HeartCount")]
	public int iHeart;

	void Start () {
		isStart = false;
		goTriggerAttack.SetActive(false);

		isAttack = false;
		isEnemyAttack = false;
		isEnemyHit = false;

		tPlayer = GameObject.FindWithTag("Player").transform;

		iRandomStart = UnityEngine.Random.Range(0,3);

		iHeart = 3;
	}
	
	void Update () {

		if (isStart)
		{
			if (isEnemyHit == false)
			{
				fDistance = Vector3.Distance(tEnemy.position, tPlayer.position);

				if (isEnemyMove == true)
				{
					// fSpeedCurrent is chosen further down, so the speed picked in one frame moves
					// the enemy on the next frame.
					fSpeed = fSpeedCurrent * Time.deltaTime;
					tEnemy.Translate(Vector3.forward * fSpeed);

					if (isAttack == false)
					{
						if (iDoOnce == 0)
						{
							aEnemy.SetTrigger("Charge");
							iDoOnce++;
						}

						if (fDistance > iCurDistance)
						{
							fSpeedCurrent = fSpeedMove;
						}

						else
						{
							fSpeedCurrent = 0;
						}

						vRelativePosition = tPlayer.position - tEnemy.position;

						// Zeroing y keeps the turn horizontal, so the enemy doesn't pitch toward a
						// player standing higher or lower.
						vRelativePosition.y = 0;
						qRotation = Quaternion.LookRotation (vRelativePosition);
						tEnemy.rotation = Quaternion.Slerp (tEnemy.rotation, qRotation, fRotateSpeed * Time.deltaTime);
					}

					else
					{
						fSpeedCurrent = fSpeedAttack;

						if (fDistance < iCurDistance)
						{
							goTriggerAttack.SetActive(true);

							if (iDoOnce2 == 0)
							{
								aEnemy.SetTrigger("Attack");
								iDoOnce2++;
							}

							// Clearing isEnemyMove stops all movement, and it is the signal mode 3
							// waits for before its recovery.
							isEnemyMove = false;
						}
					}
				}
			}

			else
			{

				isEnemyMove = false;
				goTriggerAttack.SetActive(false);

				// The mode check makes only the first trigger contact of a hit count, so no more
				// hearts are lost while mode 4 runs. At zero hearts nothing more is taken.
				if (iDoOnce4 == 0 && iHeart != 0 && iEnemyMode != 4)
				{
					iHeart--;
					aEnemy.SetTrigger ("Hit");
					iEnemyMode = 4;

					iDoOnce4++;
					iDoOnce5 = 0;
				}
			}

			switch (iEnemyMode)
			{
			case 0:

				iRandomNum = 0;
				iDoOnce3 = 0;
				isAttack = false;
				isEnemyAttack = false;
				isEnemyHit = false;

				// Unlike the charge, y is not flattened here, so the enemy can tilt toward the
				// player while it waits.
				vRelativePosition = tPlayer.position - tEnemy.position;
				qRotation = Quaternion.LookRotation(vRelativePosition);
				tEnemy.rotation = Quaternion.Slerp (tEnemy.rotation, qRotation, 20 * Time.deltaTime);

				fWait += Time.deltaTime;
				// With iRandomStart 2, fWait passes 2 after about two seconds of frames, resets to
				// 0 and moves on to mode 1.
				if (fWait >= iRandomStart)
				{
					fWait = 0;
					iEnemyMode++;
				}

				break;

			case 1:

				iRandomStart = 0;
				// Charge time for mode 2, 1 or 2 seconds.
				iRandomNum = UnityEngine.Random.Range(1,3);
				iEnemyMode++;

				break;

			case 2:

				// Mode 2 only raises isEnemyMove; the block at the top of Update does the steering
				// and moving. When iRandomNum seconds have passed, isAttack switches that block to
				// the rush.
				isEnemyMove = true;

				fWait += Time.deltaTime;
				if (fWait >= iRandomNum)
				{
					isAttack = true;
					fWait = 0;
					iEnemyMode++;
				}

				break;

			case 3:

				// Waits for the rush to reach the player and clear isEnemyMove. One second later
				// it closes the attack box, plays Idle and returns to mode 0 with a one-second
				// start delay.
				if (isEnemyMove == false)
					{

					iDoOnce = 0;
					iDoOnce2 = 0;
					iDoOnce3 = 0;
					iDoOnce4 = 0;

					fWait += Time.deltaTime;
					if (fWait >= 1)
					{
						goTriggerAttack.SetActive(false);

						if (iDoOnce3 == 0)
						{
							aEnemy.SetTrigger ("Idle");
							iDoOnce3++;
						}

						iRandomStart = UnityEngine.Random.Range(1,2);

						fWait = 0;
						iEnemyMode = 0;
					}
					}

				break;

			case 4:


				// At zero hearts the enemy stays in mode 4 for good and only plays the final shake
				// and heart animation.
				if (iHeart == 0)
				{
					// iDoOnce5 starts the shake and the heart once per hit, though the mode stays at 4.
					if (iDoOnce5 == 0)
					{
						StartCoroutine(ShakeCamera(0));
						StartCoroutine(MinusHealth(0));
						iDoOnce5++;
					}
				}

				else
				{

				iDoOnce = 0;
				iDoOnce2 = 0;
				iDoOnce3 = 0;
				iDoOnce4 = 0;
				isEnemyHit = false;

				if (iDoOnce5 == 0)
				{
					StartCoroutine(ShakeCamera(0));
					StartCoroutine(MinusHealth(0));
					iDoOnce5++;
				}

				fWait += Time.deltaTime;
				// The recovery lasts three seconds before the enemy returns to mode 0 and a new
				// attack cycle begins.
				if (fWait >= 3)
				{
					if (iDoOnce3 == 0)
					{
						aEnemy.SetTrigger ("Idle");
						iDoOnce3++;
					}

					iRandomStart = UnityEngine.Random.Range(1,2);

					fWait = 0;
					iEnemyMode = 0;
				}
				}

				break;

			case 5:

				break;

			case 6:

				// Modes 5 and 6 are reached only when set from outside this class; mode 6 stops
				// the enemy and plays Idle.
				iDoOnce = 0;
				iDoOnce2 = 0;
				iDoOnce4 = 0;
				isEnemyHit = false;

				isEnemyMove = false;

				// iDoOnce3 is armed by case 0, so the Idle trigger is set once on entering this mode.
				if (iDoOnce3 == 0)
				{
					aEnemy.SetTrigger ("Idle");
					iDoOnce3++;
				}

				break;
			}
		}
	}

	void OnTriggerEnter(Collider other)
	{
		// Both tags must match: the other collider's tag equals sTriggerName, and this enemy
		// object itself is tagged TriggerDamage.
		if (other.tag == sTriggerName && this.gameObject.tag == "TriggerDamage")
		{
			isEnemyHit = true;
		}
	}


	/// <summary>
	/// Turns the attack box collider on for 1 and off for 2. Any other value does nothing.
	/// </summary>
	public void AttackTrigger(int num)
	{
		if (num == 1)
		{
			goTriggerAttack.GetComponent<BoxCollider>().enabled = true;
		}
		if (num == 2)
		{
			goTriggerAttack.GetComponent<BoxCollider>().enabled = false;
			num = 0;
		}
	}

	IEnumerator MinusHealth(float fTime)
	{
		// Indexed after the decrement, so with 3 hearts the hits animate aHearts[2], then [1],
		// then [0]; the array needs at least three entries.
		aHearts[iHeart].SetTrigger ("HeartDamage");
		yield return new WaitForSeconds (fTime);
	}

	IEnumerator ShakeCamera(float fTime)
	{

		float fT = 0;

		// Shakes for about 0.5 s. Each step offsets y by up to fAmountShake for a frame, then
		// snaps localPosition back to zero.
		while (fT < 0.5f)
		{
			fT += Time.deltaTime;

			Vector2 vShakePos = UnityEngine.Random.insideUnitCircle * fAmountShake;

			tEnemyObject.transform.position = new Vector3(tEnemyObject.transform.position.x,
				tEnemyObject.transform.position.y + vShakePos.y,
				tEnemyObject.transform.position.z);

			yield return new WaitForSeconds (fTime);

			tEnemyObject.localPosition = new Vector3 (0,0,0);
		}
	}
}
