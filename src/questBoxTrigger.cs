/*
 * Checks a three-box colour puzzle. Each trigger volume accepts the box whose tag index matches
 * its own tag's index in the two tag arrays, and sets a static flag for that slot. The flags and
 * isPuzzleComplete are static, so every instance shares them and other code can read them without
 * a reference. When all three slots are filled, the player turns to a yaw of 135 degrees and
 * Upin's win pose plays. After fTimePuzzleCompleteAmount seconds, isPuzzleComplete is raised.
 */
using UnityEngine;

public class questBoxTrigger : MonoBehaviour {
    [Header("Animation")]
    public Animator aUpin;
    public Animator aIpin;

    [Header("Player Transform")]
    public Transform tPlayer;

    [Header("Push Pull Component")]
    public PlayerController sPlayerController;

    [Header("Game Object Tag")]
    public string[] sTriggerName;
    public string[] sTriggerObjectName;

    [Header("Box in Trigger")]
    public bool isBox1inDebug;
    public bool isBox2inDebug;
    public bool isBox3inDebug;
    /// <summary>
    /// Shared by every instance, and each instance's Start resets them to false.
    /// </summary>
    public static bool isBox1In;
    public static bool isBox2In;
    public static bool isBox3In;

    [Header("Box Trigger")]
    public GameObject goBoxTrigger;

    [Header("TargetGlow")]
    public GameObject goGlowYellow;
    public GameObject goGlowGreen;
    public GameObject goGlowPurple;

    [Header("ObjectGlow")]
    public GameObject goBoxGlowYellow;
    public GameObject goBoxGlowGreen;
    public GameObject goBoxGlowPurple;

    [Header("Push Pull Collider")]
    public GameObject goPushPullColliderYellow;
    public GameObject goPushPullColliderGreen;
    public GameObject goPushPullColliderPurple;

    [Header("info Push")]
    public GameObject goInfoYellow;
    public GameObject goInfoGreen;
    public GameObject goInfoPurple;

    [Header("Audio Puzzle Box")]
    public AudioClip aPuzzleCorrect;
    public AudioClip aPuzzleWrong;
    private int iPuzzleCorrect;
    private int iPuzzleWrong;

    [Header("Time After Puzzle Complete")]
    public float fTimePuzzleComplete;
    public float fTimePuzzleCompleteAmount;
    public static bool isPuzzleComplete;
    public bool isPuzzleCompleteDebug;

    void Start ()
    {
        aUpin.SetBool("WinPose", false);

        fTimePuzzleComplete = 0;

        iPuzzleCorrect = 0;
        iPuzzleWrong = 0;
        isPuzzleComplete = false;
        isBox1In = false;
        isBox2In = false;
        isBox3In = false;

        sPlayerController = GameObject.FindWithTag("Player").GetComponent<PlayerController>();
    }
	
	void Update ()
    {
        AudioManager();

        // Copies the shared static state into public instance fields on each frame.
        isBox1inDebug = isBox1In;
        isBox2inDebug = isBox2In;
        isBox3inDebug = isBox3In;

        isPuzzleCompleteDebug = isPuzzleComplete;

        if (isBox1In && isBox2In && isBox3In)
        {
            var euler = new Vector3(tPlayer.rotation.x, 135f, tPlayer.rotation.z);
            // Eases the player's angles toward the target and snaps once within 0.01, so the
            // lerp's shrinking steps do not go on indefinitely.
            if(Vector3.Distance(tPlayer.eulerAngles, euler) > 0.01f)
            {
                tPlayer.eulerAngles = Vector3.Lerp(tPlayer.eulerAngles, euler, 3 * Time.deltaTime);
            }
            else
            {
                tPlayer.eulerAngles = euler;
            }

            aUpin.SetBool("WinPose", true);

            // This timer is per instance and is never reset while all three flags stay set.
            fTimePuzzleComplete += Time.deltaTime;

            if (fTimePuzzleComplete > fTimePuzzleCompleteAmount)
            {
                isPuzzleComplete = true;
            }
        }

        // A filled slot turns off that box's push-pull collider and info prompt on each frame.
        if (isBox1In)
        {
            goPushPullColliderYellow.SetActive(false);
            goInfoYellow.SetActive(false);
        }
        if (isBox2In)
        {
            goPushPullColliderGreen.SetActive(false);
            goInfoGreen.SetActive(false);
        }
        if (isBox3In)
        {
            goPushPullColliderPurple.SetActive(false);
            goInfoPurple.SetActive(false);
        }

        // The box trigger is off while the player pushes or pulls on either axis, and back on once
        // they stop.
        if (sPlayerController.pushPullX || sPlayerController.pushPullZ)
        {
            goBoxTrigger.SetActive(false);
        }
        else
        {
            goBoxTrigger.SetActive(true);
        }
    }

    void AudioManager()
    {
        // OnTriggerStay raises the count to 1 however many physics steps come before this frame,
        // so the jingle plays once.
        if (iPuzzleCorrect == 1)
        {
            SoundManager.instance.PlayJingle(aPuzzleCorrect);
            iPuzzleCorrect++;
        }
        if (iPuzzleWrong == 1)
        {
            iPuzzleWrong++;
        }
    }

    /// <summary>
    /// Each block requires this object's tag to equal exactly the matching sTriggerName entry. For
    /// example, a box tagged sTriggerObjectName[1] inside a trigger tagged sTriggerName[1] sets
    /// isBox2In and hides the green glows, but inside one tagged sTriggerName[0] it raises
    /// iPuzzleWrong instead. The three blocks are independent, and both arrays need at least three
    /// entries.
    /// </summary>
    private void OnTriggerStay(Collider other)
    {
        if (other.tag == sTriggerObjectName[0])
        {
            if (gameObject.tag == sTriggerName[0] && gameObject.tag != sTriggerName[1] && gameObject.tag != sTriggerName[2])
            {
                // Mathf.Max keeps the count from dropping back to 1 after AudioManager has raised
                // it to 2, so staying in the trigger does not replay the jingle.
                iPuzzleCorrect = Mathf.Max(iPuzzleCorrect, 1);
                isBox1In = true;
                goGlowYellow.SetActive(false);
                goBoxGlowYellow.SetActive(false);
            }
            else
            {
                iPuzzleWrong++;
            }
        }
        if (other.gameObject.tag == sTriggerObjectName[1])
        {
            if (gameObject.tag != sTriggerName[0] && gameObject.tag == sTriggerName[1] && gameObject.tag != sTriggerName[2])
            {
                iPuzzleCorrect = Mathf.Max(iPuzzleCorrect, 1);
                isBox2In = true;
                goGlowGreen.SetActive(false);
                goBoxGlowGreen.SetActive(false);
            }
            else
            {
                iPuzzleWrong++;
            }
        }
        if (other.gameObject.tag == sTriggerObjectName[2])
        {
            if (gameObject.tag != sTriggerName[0] && gameObject.tag != sTriggerName[1] && gameObject.tag == sTriggerName[2])
            {
                iPuzzleCorrect = Mathf.Max(iPuzzleCorrect, 1);
                isBox3In = true;
                goGlowPurple.SetActive(false);
                goBoxGlowPurple.SetActive(false);
            }
            else
            {
                iPuzzleWrong++;
            }
        }
    }
}
