/*
 * Switches cameras on the BilikOpahManager singleton when the player touches this trigger, picking
 * the switch by exact match on triggerName. RoomToHall and HallToRoom make the same switch on
 * every entry. HallToLounge and LoungeToOpah flip a bool on each entry, so successive entries go
 * in opposite directions. LoungeToKakRos works by presence: it asks for the KakRos camera every
 * physics step while the player is inside, and for the lounge camera on exit.
 */
using UnityEngine;

public class ChangeCameraOnTrigger : MonoBehaviour
{
    public string triggerName;

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            if (triggerName == "RoomToHall")
            {
                BilikOpahManager.instance.ChangeCameraRoomToHall();
            }

            if (triggerName == "HallToRoom")
            {
                BilikOpahManager.instance.ChangeCameraHallToRoom();
            }

            if (triggerName == "HallToLounge")
            {
                // The bool starts false, so the first entry goes hall to lounge and the second
                // goes back to the hall. Because it is public, the current side shows in the
                // Inspector.
                isHallToLounge = !isHallToLounge;

                if (isHallToLounge)
                    BilikOpahManager.instance.ChangeCameraHallToLounge();
                else
                    BilikOpahManager.instance.ChangeCameraLoungeToHall();
            }

            if (triggerName == "LoungeToOpah")
            {
                isLoungeToOpah = !isLoungeToOpah;

                if (isLoungeToOpah)
                    BilikOpahManager.instance.ChangeCameraLoungeToOpah();
                else
                    BilikOpahManager.instance.ChangeCameraOpahToLounge();
            }

        }
    }

    void OnTriggerStay(Collider other)
    {
        if (other.tag == "Player")
        {
            if (triggerName == "LoungeToKakRos")
            {
                BilikOpahManager.instance.ChangeCameraLoungeToKakRos();
            }
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player")
        {
            if (triggerName == "LoungeToKakRos")
            {
                BilikOpahManager.instance.ChangeCameraKakRosToLounge();
            }
        }
    }

    #region In Editor Debug

    public bool isHallToLounge;
    public bool isLoungeToOpah;
    public bool isLoungeToKakRos;

    #endregion
}
