using UnityEngine;

/// <summary>
/// Keeps which special items were found (static, so they last across scenes), shows the found
/// prompt of an item and the story-book buttons of the found items.
/// Item numbers: 1 Bandana, 2 Onion, 3 Grasshopper, 4 Banana Rock, 5 Ship, 6 Red Bowl.
/// </summary>
public class SpecialItemManager : MonoBehaviour
{
    public static SpecialItemManager instance;

    public static bool specialBandana;
    public static bool specialGrassHopper;
    public static bool specialOnion;
    public static bool specialRedBowl;
    public static bool specialShip;
    public static bool specialBananaRock;

    [Header("Prompt Box (item 1 to 6)")]
    public GameObject[] goPromptBox;

    [Header("Story Book")]
    public GameObject goStoryWindow;
    public GameObject[] goStoryButton;

    void Awake()
    {
        instance = this;
    }

    public void ShowPromptBox(int iItem)
    {
        goPromptBox[iItem - 1].SetActive(true);
    }

    public void CheckStoryButtons()
    {
        goStoryButton[0].SetActive(specialBandana);
        goStoryButton[1].SetActive(specialOnion);
        goStoryButton[2].SetActive(specialGrassHopper);
        goStoryButton[3].SetActive(specialBananaRock);
        goStoryButton[4].SetActive(specialShip);
        goStoryButton[5].SetActive(specialRedBowl);
    }

    /// <summary>
    /// The buttons are checked again on opening, so items found in earlier scenes show too.
    /// </summary>
    public void ShowStoryWindow()
    {
        CheckStoryButtons();
        goStoryWindow.SetActive(true);
    }
}
