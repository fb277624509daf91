/*
 * Moves the treasure chest through its locked, rattling and open states. After the scene manager
 * sets isObjectiveComplete, the chest rattles every fShakeTimeAmount seconds. This continues until
 * the player stands in the trigger and presses action, which opens it just once. The open chest
 * shows the special item after two seconds, hides it three seconds later and then deactivates its
 * own GameObject, leaving isTimeOpenSpecialItemClose set for the scene manager. Sounds are queued
 * by setting counters to 1, and AudioManager plays them at the top of the next Update.
 */
using UnityEngine;

public class questChestTrigger : MonoBehaviour {
    [Header("DoOnce")]
    int iDoOnce;

    [Header("Player Controller Component")]
    public PlayerController sPlayerController;
    public bool isPressedOnce;

    [Header("Game Object Tag")]
    public string sTriggerName;

    [Header("Game Object Button and Info")]
    public bool isTimeOpenSpecialItemClose;
    float fTimeOpenSpecialItem, ftimeOpenSpecialItem2;
    public GameObject goSpecialItem;

    public bool isObjectiveComplete;

    [Header("Animator")]
    public Animator animTresureChest;
    public Animator AnimSpecialItemsUnlock;

    [Header("Game Object Animation")]
    public bool isShake;
    public bool isOpen;
    float fShakeTime;
    public float fShakeTimeAmount;
    public bool isInsideTrigger;

    [Header("Character Position")]
    public Transform tCharacterupin;
    public Transform tCharacterIpin;
    public Transform tCharacterMail;
    public Transform tCharacterJarjit;
    public Transform tCharacterMei;
    public Transform tCharacterSusanti;
    public Transform tCharacterEhsan;
    public Transform tCharacterFizi;

    [Header("Character New Position")]
    public Transform tNewPosUpin;
    public Transform tNewPosIpin;
    public Transform tNewPosMail;
    public Transform tNewPosJarjit;
    public Transform tNewPosMei;
    public Transform tNewPosSusanti;
    public Transform tNewPosEhsan;
    public Transform tNewPosFizi;

    [Header("Game Camera")]
    public bool isCameraToChest;
    float fTimeCameraToChest;
    int iShakeOnce;

    [Header("Audio Time Complete Objective")]
    float fAudioUnlock;

    [Header("Audio Keris Chest")]
    public AudioClip aUnlockChest;
    public AudioClip aChestOpen;
    public AudioClip aChestRattle;
    private int iUnlockChest, iChestopen, iChestRattle;
    public AudioClip specialItemSound;

    void Start ()
    {
        sPlayerController = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>();
        isPressedOnce = false;
        isCameraToChest = false;
        iUnlockChest = 0;
        iChestopen = 0;
        iDoOnce = 0;
    }
	
	void Update ()
    {
        AudioManager();

        if (!isOpen)
        {
            if (isObjectiveComplete)
            {
                // The unlock sound plays once, when the objective is first complete.
                if (iUnlockChest == 0)
                {
                    iUnlockChest++;
                }

                // Setting iChestRattle to 0 and then 1 re-arms the rattle sound for each shake,
                // and it plays on the next frame.
                fShakeTime += Time.deltaTime;
                if (fShakeTime > fShakeTimeAmount)
                {
                    fShakeTime = 0;
                    iChestRattle = 0;
                    iChestRattle++;
                    isShake = true;
                }
            }
            else
            {
                isShake = false;
            }

            // A one-shot request: the flag is cleared at once, and all eight characters are
            // snapped to their new positions and rotations.
            if (isCameraToChest)
            {
                fAudioUnlock = 0;
                isCameraToChest = false;
                tCharacterupin.position = tNewPosUpin.position;
                tCharacterIpin.position = tNewPosIpin.position;
                tCharacterMail.position = tNewPosMail.position;
                tCharacterJarjit.position = tNewPosJarjit.position;
                tCharacterMei.position = tNewPosMei.position;
                tCharacterSusanti.position = tNewPosSusanti.position;
                tCharacterEhsan.position = tNewPosEhsan.position;
                tCharacterFizi.position = tNewPosFizi.position;

                tCharacterupin.rotation = tNewPosUpin.rotation;
                tCharacterIpin.rotation = tNewPosIpin.rotation;
                tCharacterMail.rotation = tNewPosMail.rotation;
                tCharacterJarjit.rotation = tNewPosJarjit.rotation;
                tCharacterMei.rotation = tNewPosMei.rotation;
                tCharacterSusanti.rotation = tNewPosSusanti.rotation;
                tCharacterEhsan.rotation = tNewPosEhsan.rotation;
                tCharacterFizi.rotation = tNewPosFizi.rotation;
            }

            if (isShake)
            {
                isShake = false;
                animTresureChest.SetTrigger("chestShake");
            }
        }
        else
        {
            // iChestopen climbs on every open frame, but AudioManager plays only at exactly 1. The
            // open sound therefore plays once, although the chestOpen trigger is set on every
            // frame.
            iChestopen++;
            animTresureChest.SetTrigger("chestOpen");
            triggerObjects.isClose = true;

            if (!isTimeOpenSpecialItemClose)
            {
                // ftimeOpenSpecialItem2 starts counting only after the first two seconds, so the
                // item closes about five seconds after opening. iDoOnce runs its sound and unlock
                // animation once.
                fTimeOpenSpecialItem += Time.deltaTime;
                if (fTimeOpenSpecialItem > 2f)
                {
                    ftimeOpenSpecialItem2 += Time.deltaTime;
                    goSpecialItem.SetActive(true);
                    if (iDoOnce == 0)
                    {
                        SoundManager.instance.PlaySound(specialItemSound);
                        AnimSpecialItemsUnlock.SetTrigger("ButtonPress");
                        iDoOnce++;
                    }
                }

                if (ftimeOpenSpecialItem2 > 3f)
                {
                    isTimeOpenSpecialItemClose = true;
                }
            }
            else
            {
                goSpecialItem.SetActive(false);
                // Deactivating this object stops its Update and trigger callbacks, and its public
                // flags keep their last values for other scripts.
                this.gameObject.SetActive(false);
            }
        }
	}

    void AudioManager()
    {
        // Each sound fires when its counter is exactly 1 and moves it to 2, so the counter must be
        // set back to 1 to play again.
        if (iUnlockChest == 1)
        {
            SoundManager.instance.PlaySound(aUnlockChest);
            iUnlockChest++;
        }
        if (iChestopen == 1)
        {
            SoundManager.instance.PlaySound(aChestOpen);
            iChestopen++;
        }
        if (iChestRattle == 1)
        {
            SoundManager.instance.PlaySound(aChestRattle);
            iChestRattle++;
        }
    }

    private void OnTriggerStay(Collider other)
    {
        // Opening needs the player inside a trigger tagged sTriggerName, a complete objective, a
        // shut chest and doAction. isPressedOnce then blocks any second open.
        if(other.tag == "Player" && gameObject.tag == sTriggerName)
        {
            isInsideTrigger = true;
            if (isInsideTrigger && isObjectiveComplete && !isOpen && sPlayerController.doAction && !isPressedOnce)
            {
                isPressedOnce = true;
                isOpen = true;
            }    
        }
    }

    private void OnTriggerExit(Collider other)
    {
        // Cleared for any collider that leaves, not only the player.
        isInsideTrigger = false;
    }
}
