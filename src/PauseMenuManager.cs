using UnityEngine;

/// <summary>
/// Holds the in-game buttons and controls; HideUI and ShowUI turn them all off and on.
/// </summary>
public class PauseMenuManager : MonoBehaviour
{
    public static PauseMenuManager instance;

    [Header("In Game UI")]
    public GameObject[] goInGameUI;

    void Awake()
    {
        instance = this;
    }

    public void HideUI()
    {
        for (int i = 0; i < goInGameUI.Length; i++)
        {
            goInGameUI[i].SetActive(false);
        }
    }

    public void ShowUI()
    {
        for (int i = 0; i < goInGameUI.Length; i++)
        {
            goInGameUI[i].SetActive(true);
        }
    }
}
