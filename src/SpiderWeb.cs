/*
 * Controls a web obstacle that is cleared by fire. While the player is inside its trigger, one of
 * two prompt bubbles follows the player, picked by whether GetFireCracker reports a fire ball
 * picked up. Other scripts set isShoot, which plays two slingshot sounds and then a fire sound on
 * successive frames before showing the fire objects. They then set isFire, which fades the web and
 * the fire sprites out together and finally disables the web and this object. iBelalangShoot
 * counts the steps of the shot sequence.
 */
using UnityEngine;

public class SpiderWeb : MonoBehaviour
{
    [Header("Player Controller Component")]
    public PlayerController sPlayerController;
    public bool isPressedOnce;

    [Header("Trigger Bubble")]
    public Transform tTriggerBubble;
    public Transform tTriggerbubble01;

    [Header("Player")]
    public Transform tPlayerPos;

    [Header("Bool")]
    public bool isTrigger;
    public bool isChange;
    public bool isShoot;
    public bool isFire;

    [Header("Switch")]
    public int iBelalangShoot;

    [Header("Audio")]
    public AudioClip acShootSlingShot;
    public AudioClip acFire;

    [Header("Alpha")]
    public GameObject goWeb;
    public GameObject[] goFire;
    public float fAlphaSpeed;
    private float fAlphaTime;

    [Header("Component")]
    public dailogTriggerBubble sDailogTriggerBubble;
    public GetFireCracker sGetFireCracker;
    // Use this for initialization

    void Start()
    {
        sPlayerController = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>();
        isPressedOnce = false;
        isTrigger = false;
    }

    // Update is called once per frame
    void Update()
    {
        // Bubbles follow the player only while the dialogue bubble has no info out, and the bubble
        // for the other pickup state is hidden so only one can be visible.
        if (isTrigger && !sDailogTriggerBubble.isInfoOut)
        {
            if (sGetFireCracker.isPickUpFireBall)
            {
                tTriggerBubble.gameObject.SetActive(false);
                tTriggerbubble01.position = tPlayerPos.position;
            }
            else
            {
                tTriggerbubble01.gameObject.SetActive(false);
                tTriggerBubble.position = tPlayerPos.position;
            }
        }

        if (isShoot)
        {
            // One case runs per frame, so the three sounds play on three consecutive frames; case
            // 3 leaves iBelalangShoot at 3, so setting isShoot again would go straight to showing
            // the fire.
            switch (iBelalangShoot)
            {
                case 0:
                    SoundManager.instance.PlaySound(acShootSlingShot);
                    iBelalangShoot++;
                    break;
                case 1:
                    SoundManager.instance.PlaySound(acShootSlingShot);
                    iBelalangShoot++;
                    break;
                case 2:
                    SoundManager.instance.PlaySound(acFire);
                    iBelalangShoot++;
                    break;
                case 3:
                    for(int i = 0; i < goFire.Length; i++)
                    {
                        goFire[i].SetActive(true);
                    }
                    isShoot = false;
                    break;
            }
        }

        if (isFire)
        {
            // fAlphaTime starts at 0 and only grows while isFire is set, so the fade is measured
            // from the frame isFire first turns on.
            fAlphaTime += Time.deltaTime;
            //Change Alpha
            Color cWebColor = goWeb.GetComponent<Renderer>().material.color;
            // Mathf.Lerp clamps its parameter to 0-1, so alpha reaches exactly 0 once fAlphaTime *
            // fAlphaSpeed reaches 1; with fAlphaSpeed 0.5 that is after two seconds.
            cWebColor.a = Mathf.Lerp(1.0f, 0.0f, fAlphaTime * fAlphaSpeed);
            goWeb.GetComponent<Renderer>().material.color = cWebColor;
            
            for (int i = 0; i < goFire.Length; i++)
            {
                Color cFireColor = goFire[i].GetComponent<tk2dSprite>().color;
                cFireColor.a = Mathf.Lerp(1.0f, 0.0f, fAlphaTime * fAlphaSpeed);
                goFire[i].GetComponent<tk2dSprite>().color = cFireColor;
            }

            // The clamp yields exactly 0, so this check can pass; disabling this object then stops
            // any further Update calls.
            if (goWeb.GetComponent<Renderer>().material.color.a == 0.0f)
            {
                goWeb.SetActive(false);
                isFire = false;
                gameObject.SetActive(false);
            }
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            isTrigger = true;

            // The bubble shown on entry and hidden on exit is chosen by the pickup state at that
            // moment.
            if (sGetFireCracker.isPickUpFireBall)
            {
                tTriggerbubble01.gameObject.SetActive(true);
            }
            else
            {
                tTriggerBubble.gameObject.SetActive(true);
            }
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player")
        {
            isTrigger = false;

            if (sGetFireCracker.isPickUpFireBall)
            {
                tTriggerbubble01.gameObject.SetActive(false);
            }
            else
            {
                tTriggerBubble.gameObject.SetActive(false);
            }
        }
    }
}
