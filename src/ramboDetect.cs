/*
 * While the player stays in this trigger and this object's tag equals sTriggerName, shows an info
 * popup and a character icon and hides four controller images. After about one second of
 * accumulated presence, it closes the popup and sets isRamboDetected. goInfoCharacter needs at
 * least three entries and goController at least four.
 */
using UnityEngine;
using UnityEngine.UI;

public class ramboDetect : MonoBehaviour
{
    [Header("Do Once")]
    private int iDoOnce;

    [Header("Animation")]
    public Animator aInfoOut;

    [Header("Game Object Tag")]
    public string sTriggerName;

    [Header("Game Object Button and Info")]
    public GameObject[] goInfoCharacter;
    public bool isInfoOut;
    public bool isInsideTrigger;

    [Header("Rembo Detected")]
    public float fWait;
    public bool isRamboDetected;

    [Header("Turn Of Controller")]
    public GameObject[] goController;

    void OnTriggerStay(Collider other)
    {
        if (other.tag == "Player")
        {
            isInsideTrigger = true;

            if (isInsideTrigger && gameObject.tag == sTriggerName && !isInfoOut)
            {
                // iDoOnce only ever rises, so infoOpen fires once in this component's lifetime.
                if (iDoOnce == 0)
                {
                    aInfoOut.SetTrigger("infoOpen");
                    iDoOnce++;
                }

                goInfoCharacter[2].SetActive(true);

                goController[0].GetComponent<Image>().enabled = false;
                goController[1].GetComponent<Image>().enabled = false;
                goController[2].GetComponent<Image>().enabled = false;
                goController[3].GetComponent<Image>().enabled = false;

                // Time adds up one physics step at a time; at 0.02 s per step, 50 steps reach 1.
                // Every later step repeats the close and the flag.
                fWait += Time.deltaTime;
                if (fWait >= 1)
                {
                    aInfoOut.SetTrigger("infoClose");
                    goInfoCharacter[2].SetActive(false);
                    isRamboDetected = true;
                }
            }
        }
    }
}
