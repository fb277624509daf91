/*
 * Opens an info prompt when the player enters and closes it on exit. The static isClose, which the
 * dialogue scripts share, holds back the opening. When isObjectInfo is set, a true isClose also
 * closes an open prompt. isCurClose copies the static value every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class triggerObjects : MonoBehaviour
{
    [Header("Do Once")] public int doOnce;
    
    [Header("InfoGUI animator")]
    public Animator aInfoGui;
    
    [Header("Info GUi")] 
    public bool isObjectInfo;
    public bool isCurClose;
    /// <summary>
    /// Shared by every instance and by the dialogue scripts, which set it while a dialogue is open.
    /// </summary>
    public static bool isClose;

    private void Start()
    {
        // Each instance's Start clears the shared flag for all instances.
        isClose = false;
        doOnce = 0;
    }

    private void Update()
    {
        isCurClose = isClose;
    }

    void OnTriggerStay(Collider other)
    {
        if(other.tag == "Player")
        {
            // doOnce 1 marks the prompt as open, so it opens once per entry.
            if (doOnce == 0 && !isClose)
            {
                aInfoGui.SetTrigger("infoOpen");
                doOnce++;
            }
            
            if(isObjectInfo && doOnce == 1 && isClose)
            {
                aInfoGui.SetTrigger("infoClose");
                doOnce = 0;
            }
        }      
    }

    void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player")
        {
            aInfoGui.SetTrigger("infoClose");
            
            // Leaving clears the shared flag for every instance, not just this one.
            isClose = false;
            doOnce = 0;
        }
    }
}
