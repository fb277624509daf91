using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Opens an info panel the first time the player enters, then after one second closes it and raises
/// isNearMatJenin for the scene manager.
/// </summary>
public class Trigger_MatJenin : MonoBehaviour
{

    [Header("Do Once")]
    private int iDoOnce;

    [Header("Animation")]
    public Animator aInfoOut;

    [Header("Game Object Tag")]
    public string sTriggerName;

    [Header("Game Object Button and Info")]
    public GameObject[] goInfoCharacter;
    public bool isInsideTrigger;
    public bool isInfoOut;
    public bool isLookAtJenin;


    [Header("Jenin Detected")]
    public float fWait;
    public bool isNearMatJenin;

    [Header("Turn Of Controller")]
    public GameObject[] goController;

    void Start()
    {
        fWait = 0;
        isInsideTrigger = false;
        isLookAtJenin = false;
        isNearMatJenin = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (isLookAtJenin)
        {
            fWait += Time.deltaTime;

            if (fWait >= 1)
            {
                // Fires one second after the first entry; the panel object at index 2 is hidden
                // together with the close animation.
                aInfoOut.SetTrigger("infoClose");
                goInfoCharacter[2].SetActive(false);
                isNearMatJenin = true;
                isLookAtJenin = false;
            }
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            isInsideTrigger = true;

            if (isInsideTrigger && gameObject.tag == sTriggerName && !isInfoOut)
            {
                // iDoOnce is never reset, so the open animation plays only on the first entry per
                // scene load.
                if (iDoOnce == 0)
                {
                    aInfoOut.SetTrigger("infoOpen");
                    ++iDoOnce;
                }
                
                // Runs on every entry even after the first, so index 2 is shown again without the
                // open animation on re-entry, and the one-second count goes on from where it was.
                goInfoCharacter[2].SetActive(true);
                isLookAtJenin = true;

                goController[0].GetComponent<Image>().enabled = false;
                goController[1].GetComponent<Image>().enabled = false;
                goController[2].GetComponent<Image>().enabled = false;
                goController[3].GetComponent<Image>().enabled = false;
            }

        }
    }

    /// <summary>
    /// The player leaving pauses the count; fWait is not reset here, so it goes on at the next
    /// entry.
    /// </summary>
    private void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player")
        {
            isInsideTrigger = false;
            isLookAtJenin = false;
            isNearMatJenin = false;
        }
    }
}
