/*
 * When the player enters, calls the ChangeRoomManager singleton method for the room named by
 * roomTriggerName. Names are compared exactly and case-sensitively, and a name that matches no
 * branch does nothing. Each branch is a separate if, but a string can equal only one of these
 * literals, so at most one room change runs per entry. The manager is reached through its static
 * instance, which must be set before any player contact.
 */
using UnityEngine;

public class ChangeRoomTrigger : MonoBehaviour
{
    public string roomTriggerName;

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            if (roomTriggerName == "TriggerToHall")
            {
                ChangeRoomManager.instance.ChangeRoomToHall();
            }

            if (roomTriggerName == "TriggerToKakRos")
            {
                ChangeRoomManager.instance.ChangeRoomToKak();
            }

            if (roomTriggerName == "TriggerToKitchen")
            { 
                ChangeRoomManager.instance.ChangeRoomToKitchen();
            }

            if (roomTriggerName == "TriggerToLounge")
            {
                ChangeRoomManager.instance.ChangeRoomToLounge();
            }

            if (roomTriggerName == "TriggerToOpah")
            {
                ChangeRoomManager.instance.ChangeRoomToOpah();
            }

            if (roomTriggerName == "TriggerToOutside")
            {
            }

            if (roomTriggerName == "TriggerToRahsia")
            {
            }

            if (roomTriggerName == "TriggerToUpin")
            {
                ChangeRoomManager.instance.ChangeRoomToUpin();
            }
        }

    }
}
