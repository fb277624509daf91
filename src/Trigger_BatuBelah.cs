/*
 * Detects that the player has stayed in this trigger for one second. An entry with a matching tag
 * hides the images of four controller objects and starts a timer in Update. When the timer runs
 * out it raises isNearBatuBelah for a scene manager to read and clear.
 */
using UnityEngine;
using UnityEngine.UI;

public class Trigger_BatuBelah : MonoBehaviour {

    [Header("Do Once")]
    private int iDoOnce;


    [Header("Game Object Tag")]
    public string sTriggerName;

    [Header("Game Object Button and Info")]
    public bool isInsideTrigger;
    public bool isLookAtBatu;


    [Header("Batu Detected")]
    public float fWait;
    public bool isNearBatuBelah;

    [Header("Turn Of Controller")]
    public GameObject[] goController;

    void Start()
    {
        fWait = 0;
        isInsideTrigger = false;
        isLookAtBatu = false;
        isNearBatuBelah = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (isLookAtBatu)
        {
            fWait += Time.deltaTime;

            // With frames of 0.02 s, fWait reaches 1 after about 50 frames. isLookAtBatu is then
            // cleared, so the flag is raised once per entry.
            if (fWait >= 1)
            {
                isNearBatuBelah = true;
                isLookAtBatu = false;
            }
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            isInsideTrigger = true;

            // isInsideTrigger was just set, so only the tag test decides. goController needs at
            // least four entries, each with an Image, and those images are not re-enabled by this
            // script.
            if (isInsideTrigger && gameObject.tag == sTriggerName)
            {
                //turn off button controller characters
                goController[0].GetComponent<Image>().enabled = false;
                goController[1].GetComponent<Image>().enabled = false;
                goController[2].GetComponent<Image>().enabled = false;
                goController[3].GetComponent<Image>().enabled = false;
                isLookAtBatu = true;
            }



        }
    }

    /// <summary>
    /// The player leaving resets every flag and the timer.
    /// </summary>
    private void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player")
        {
            fWait = 0;
            isInsideTrigger = false;
            isLookAtBatu = false;
            isNearBatuBelah = false;
        }
    }
}
