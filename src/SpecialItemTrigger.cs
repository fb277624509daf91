/*
 * Collects a special item when the player touches it. It hides the item, plays its jingle, and
 * then, by triggerSpecialItem, sets the matching static flag on SpecialItemManager. It then shows
 * that item's prompt box and calls CheckStoryButtons. Because the flags are static, they are
 * shared across instances and outlive this object.
 */
using UnityEngine;

public class SpecialItemTrigger : MonoBehaviour 
{
    public AudioClip specialItemJingle;

    public string triggerSpecialItem;
    
    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            // Deactivating this object stops further trigger callbacks, so the item can't be
            // collected twice. The rest of this method still runs.
            gameObject.SetActive(false);

            SoundManager.instance.PlayJingle(specialItemJingle);

            // Prompt indices: Bandana 1, Onion 2, Grasshopper 3, BananaRock 4, Ship 5, RedBowl 6.
            // A name with no branch still hides the item and plays the jingle, but sets no flag.
            if (triggerSpecialItem == "Bandana")
            {
                SpecialItemManager.specialBandana = true;
                SpecialItemManager.instance.ShowPromptBox(1);
                SpecialItemManager.instance.CheckStoryButtons(); 
            }

            if (triggerSpecialItem == "Grasshopper")
            {
                SpecialItemManager.specialGrassHopper = true;
                SpecialItemManager.instance.ShowPromptBox(3);
                SpecialItemManager.instance.CheckStoryButtons(); 
            }

            if (triggerSpecialItem == "Onion")
            {
                SpecialItemManager.specialOnion = true;
                SpecialItemManager.instance.ShowPromptBox(2);
                SpecialItemManager.instance.CheckStoryButtons(); 
            }

            if (triggerSpecialItem == "RedBowl")
            {
                SpecialItemManager.specialRedBowl = true;
                SpecialItemManager.instance.ShowPromptBox(6);
                SpecialItemManager.instance.CheckStoryButtons(); 
            }

            if (triggerSpecialItem == "Ship")
            {
                SpecialItemManager.specialShip = true;
                SpecialItemManager.instance.ShowPromptBox(5);
                SpecialItemManager.instance.CheckStoryButtons(); 
            }

            if (triggerSpecialItem == "BananaRock")
            {
                SpecialItemManager.specialBananaRock = true;
                SpecialItemManager.instance.ShowPromptBox(4);
                SpecialItemManager.instance.CheckStoryButtons(); 
            }

            if (triggerSpecialItem == "Hair")
            {
                SpecialItemManager.specialBananaRock = true;
                SpecialItemManager.instance.ShowPromptBox(4);
                SpecialItemManager.instance.CheckStoryButtons(); 
            }
        }   
    }
}
