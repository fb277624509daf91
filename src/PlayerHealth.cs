/*
 * Tracks the player's hearts through three kinds of trigger named in sTriggerName: index 0
 * damages, index 1 heals and index 2 empties all hearts at once. Trigger events change the
 * counters and fire heart animations. Update clamps the counters each frame and toggles the first
 * three heart objects from isShow. Once the internal count is zero, Update disables the player
 * controller and triggers the lose animation. Start must find an object tagged Player that carries
 * the controller type chosen by isSpecialController.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class PlayerHealth : MonoBehaviour
{

    [Header("Player Controller Component")]
    public PlayerController sPlayerController;
    public specialWarpController sSpecialWarpController;
    public bool isSpecialController;

    [Header("Do Once")]
    public int iDoOnce;

    [Header("Game Object Tag")]
    public string[] sTriggerName;

    [Header("Gameobject")]
    public GameObject[] goHeart;

    [Header("Game Object Button and Info")]
    public bool isShow;
    public bool isInsideTrigger;
    public bool isHeartFull;
    public bool isHeartZero;
    public bool isHit;

    [Header("Animation")]
    public Animator[] aHearts;
    public Animator aUpin;

    [Header("HeartCount")]
    public int iHeart;
    public int iHeartAmount;
    /// <summary>
    /// Runs one above iHeart. With iHeartAmount 3 it starts at 4, so three damage exits bring
    /// iHeart to 0 while the player is still playing, and a fourth brings this count to 0 and ends
    /// the game.
    /// </summary>
    private int iHeartInternal;

    [Header("Camera")]
    public Transform tCamera;
    public float fAmountShake;
    public float fDefaultX, fDefaultY, fDefaultZ;

    [Header("AUDIO")]
    public AudioClip[] hitSound;


    // Use this for initialization
    void Start ()
    {
        iHeart = iHeartAmount;
        iHeartInternal = iHeartAmount + 1;


        if (isSpecialController == false)
        {
            sPlayerController = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>();
        }
        else
        {
            sSpecialWarpController = GameObject.FindGameObjectWithTag("Player").GetComponent<specialWarpController>();
        }
        
	}

    // Update is called once per frame
    void Update()
    {
        if (isShow == true)
        {
            goHeart[0].SetActive(true);
            goHeart[1].SetActive(true);
            goHeart[2].SetActive(true);
        }

        if (isShow == false)
        {
            goHeart[0].SetActive(false);
            goHeart[1].SetActive(false);
            goHeart[2].SetActive(false);
        }

        if (iHeart >= iHeartAmount)
        {
            isHeartFull = true;

            iHeart = iHeartAmount;
        }
        else
        {
            isHeartFull = false;
        }

        if (iHeart <= 0)
        {
            iHeart = 0;
        }

        if (iHeartInternal <= 0)
        {
            iHeartInternal = 0;

            isHeartZero = true;
        }
        else
        {
            isHeartZero = false;
        }

        // Runs every frame while the internal count is zero, so the controller stays disabled and
        // the lose trigger is set again each frame.
        if (isHeartZero == true)
        {



            if (isSpecialController == false)
            {
                sPlayerController.enabled = false;
            }
            else
            {
                sSpecialWarpController.enabled = false;
            }

            aUpin.SetTrigger("triggerLose");
        }

        // Healing can push the internal count past its starting value; this caps it back at
        // iHeartAmount + 1.
        if (iHeartInternal > iHeartAmount + 1)
        {
            iHeartInternal = iHeartAmount + 1;
        }

    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == sTriggerName[0] && gameObject.tag == "Player")
        {
            isInsideTrigger = true;

            isHit = true;

            StartCoroutine(ShakeCamera(0f));

            SoundManager.instance.RandomiseSound(hitSound[0], hitSound[1]);

            //Heart Animation
            if (isInsideTrigger == true && iDoOnce == 0)
            {
                // The decrement comes on exit, so the heart about to be lost is at index iHeart - 1
                // (the first one again once none is shown).
                aHearts[Mathf.Max(iHeart - 1, 0)].SetTrigger("HeartDamage");
                iDoOnce += 1;
            }

        }

        if (other.tag == sTriggerName[1] && gameObject.tag == "Player")
        {
            isInsideTrigger = true;

            if (isInsideTrigger == true && iHeart < iHeartAmount && iDoOnce == 0)
            {

                // When the internal count is 0, only that count is raised and iHeart stays put.
                // For example, amount 3, internal 0 and iHeart 0 become internal 1 and iHeart 0.
                if (iHeartInternal > 0)
                {
                    iHeart += 1;
                    
                }

                iHeartInternal += 1;

                //Heart Animation: the heart just filled, at index iHeart - 1
                aHearts[Mathf.Max(iHeart - 1, 0)].SetTrigger("HeartHeal");

                iDoOnce += 1;
            }
        }

        if (other.tag == sTriggerName[2] && gameObject.tag == "Player")
        {
            isHeartZero = true;

            StartCoroutine(ShakeCamera(0f));

            // Instant loss: takes one from both counts per heart animator, then empties the internal
            // count so the lose state follows however many animators there are.
            for (int i = 0; i < aHearts.Length; i++)
            {
                iHeart -= 1;
                iHeartInternal -= 1;
                aHearts[i].SetTrigger("HeartDamage");
            }
            iHeartInternal = 0;


        }


    }

    private void OnTriggerExit(Collider other)
    {
        isInsideTrigger = false;

        iDoOnce = 0;

        // Damage is applied on exit, not on entry, so leaving the trigger is what removes a heart.
        if (other.tag == sTriggerName[0])
        {
            iHeart -= 1;
            iHeartInternal -= 1;
        }

    }

    /// <summary>
    /// Same instant loss as the index 2 trigger, but started by other code after a delay of fTime
    /// seconds.
    /// </summary>
    public IEnumerator MinusHealth(float fTime)
    {
        yield return new WaitForSeconds(fTime);

        isHeartZero = true;

        for (int i = 0; i < aHearts.Length; i++)
        {
            iHeart -= 1;
            iHeartInternal -= 1;
            aHearts[i].SetTrigger("HeartDamage");
        }
        iHeartInternal = 0;
    }

    /// <summary>
    /// Each pass offsets the camera's world position by a random point within fAmountShake, waits
    /// fTime seconds, then restores the default local position. Passes repeat until the summed
    /// frame times reach 0.5 seconds.
    /// </summary>
    private IEnumerator ShakeCamera(float fTime)
    {
        float fT = 0.0f;

        while (fT < 0.5)
        {
            fT += Time.deltaTime;

            Vector2 vShakePos = Random.insideUnitCircle * fAmountShake;
            tCamera.position = new Vector3(tCamera.position.x + vShakePos.x, tCamera.position.y + vShakePos.y, tCamera.position.z);

            yield return new WaitForSeconds(fTime);

            tCamera.localPosition = new Vector3(fDefaultX, fDefaultY, fDefaultZ);
        }
    }
}
