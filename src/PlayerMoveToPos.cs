/*
 * Runs a one-shot group walk for four NPCs, driven by iCanWalkSwitch once isCanWalk is set from
 * outside. In state 0 all four turn toward their first targets. In state 1 they walk forward until
 * one of them is close enough. In state 2 each is snapped onto its second target and a one-second
 * timer runs. In state 3 the object deactivates itself. The timer fields are updated at the top of
 * every Update, before the state is handled.
 */
using UnityEngine;

public class PlayerMoveToPos : MonoBehaviour {
	[Header("Animation")]
	public Animator    aBelalang;
	public Animator	   aMail;
	public Animator    aFizi;
	public Animator	   aSusanti;

	[Header("NPC transform")]
	public Transform   tBelalang;
	public Transform   tMail;
	public Transform   tFizi;
	public Transform   tSusanti;

	[Header("NPC go Position")]
	public Transform[] tPosBelalang;
	public Transform[] tPosMail;
	public Transform[] tPosFizi;
	public Transform[] tPosSusanti;

	[Header("position")]
	public float      fBelalangPosition;

	[Header("NPC dailog box")]
	public GameObject goDailogBoxBelalang;
	public GameObject goDailogBoxMail;
	public GameObject goDailogBoxFizi;
	public GameObject goDailogBoxSusanti;

	[Header("NPC walk speed")]
	public float       fWalkSpeed;
	private float      fSpeed;
	public float       fRotateSpeed;

	[Header("Rotate")]
	private Vector3    vRelativePositionBelalang;
	private Vector3    vRelativePositionMail    ;
	private Vector3    vRelativePositionFizi    ;
	private Vector3    vRelativePositionSusanti ;

	private Quaternion qRotationBelalang        ;
	private Quaternion qRotationMail            ;
	private Quaternion qRotationFizi            ;
	private Quaternion qRotationSusanti         ;

	[Header("Bool")]
	public bool isCanWalk;

	[Header("Switch")]
	public int iCanWalkSwitch;

	[Header("Timer")]
	public bool  isTime;
	/// <summary>
	/// Seconds counted while isTime is set. It is reset to zero on any frame where isTime is
	/// cleared.
	/// </summary>
	public float fWait;
	public bool  isTimesUp;
	// Use this for initialization
	void Start () {
		isCanWalk = false;
	}
	
	// Update is called once per frame
	void Update () {
		if (isTime) {
			fWait += Time.deltaTime;

			if(fWait > 1.0f)
			{
				isTimesUp = true;
			}
		} else {
			fWait = 0;
			isTimesUp = false;
		}

		if (isCanWalk)
		{
			// Each state advances the switch by one, so the order 0, 1, 2, 3 is fixed.
			switch (iCanWalkSwitch)
			{
			case 0:
				vRelativePositionBelalang = tPosBelalang[0].position - tBelalang.position;
				qRotationBelalang = Quaternion.LookRotation (vRelativePositionBelalang);
				tBelalang.rotation = Quaternion.Slerp (tBelalang.rotation, qRotationBelalang, fRotateSpeed * Time.deltaTime);

				vRelativePositionMail = tPosMail[0].position - tMail.position;
				qRotationMail = Quaternion.LookRotation (vRelativePositionMail);
				tMail.rotation = Quaternion.Slerp (tMail.rotation, qRotationMail, fRotateSpeed * Time.deltaTime);

				vRelativePositionFizi = tPosFizi[0].position - tFizi.position;
				qRotationFizi = Quaternion.LookRotation (vRelativePositionFizi);
				tFizi.rotation = Quaternion.Slerp (tFizi.rotation, qRotationFizi, fRotateSpeed * Time.deltaTime);

				vRelativePositionSusanti = tPosSusanti[0].position - tSusanti.position;
				qRotationSusanti = Quaternion.LookRotation (vRelativePositionSusanti);
				tSusanti.rotation = Quaternion.Slerp (tSusanti.rotation, qRotationSusanti, fRotateSpeed * Time.deltaTime);

				// Only Mail's alignment is checked: a Dot above 0.9999 means the rotations nearly
				// match. The other three NPCs may still be turning when walking starts.
				if(Quaternion.Dot (tMail.rotation, qRotationMail) > 0.9999f)
				{
					iCanWalkSwitch ++;
				}

				break;
			case 1:
				fSpeed = fWalkSpeed * Time.deltaTime;
				// Translate uses each transform's local forward, so every NPC moves the way it
				// faces after the turn.
				tBelalang.Translate (Vector3.forward * fSpeed);
				tMail.Translate (Vector3.forward * fSpeed);
				tFizi.Translate (Vector3.forward * fSpeed);
				tSusanti.Translate (Vector3.forward * fSpeed);

				aBelalang.SetTrigger ("animWalk");
				aMail.SetTrigger ("animWalk");
				aFizi.SetTrigger ("animWalk");
				aSusanti.SetTrigger ("animWalk");

				fBelalangPosition = Vector3.Distance (tBelalang.position, tPosBelalang[0].position);
				// Only Belalang's distance to its first target ends the walk, once it is under 12
				// units.
				if(fBelalangPosition < 12)
				{
					iCanWalkSwitch ++;
				}
				break;
			case 2:
				aBelalang.SetTrigger ("FiziIdle");
				aMail.SetTrigger ("MailIdle");
				aFizi.SetTrigger ("FiziIdle");
				aSusanti.SetTrigger ("SudantiIdle");

				// All four NPCs are snapped to their second target's position and facing on every
				// frame while this state waits.
				tBelalang.position = tPosBelalang[1].position;
				tBelalang.rotation = tPosBelalang[1].rotation;

				tMail.position = tPosMail[1].position;
				tMail.rotation = tPosMail[1].rotation;

				tFizi.position = tPosFizi[1].position;
				tFizi.rotation = tPosFizi[1].rotation;

				tSusanti.position = tPosSusanti[1].position;
				tSusanti.rotation = tPosSusanti[1].rotation;
				// The timer needs more than one second here before the state moves on.
				// cp04_scene01Manager watches for state 2 to bring the controls back.
				isTime = true;

				if(isTimesUp)
				{
					iCanWalkSwitch ++;
				}
				break;
			case 3:
				isCanWalk = false;
				// Deactivating the object stops further Update calls, so the switch stays at 3.
				this.gameObject.SetActive(false);
				break;
			}
		}
	}
}
