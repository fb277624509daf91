/*
 * Shows one room of the house at a time. Each public method passes one room object to ShowRoom,
 * and Awake sets instance so other scripts can call these methods.
 */
using UnityEngine;

/// <summary>
/// One object per room; changing room shows that room and hides all the others.
/// </summary>
public class ChangeRoomManager : MonoBehaviour
{
    public static ChangeRoomManager instance;

    [Header("Room")]
    public GameObject goHall;
    public GameObject goKakRos;
    public GameObject goKitchen;
    public GameObject goLounge;
    public GameObject goOpah;
    public GameObject goUpin;

    void Awake()
    {
        instance = this;
    }

    public void ChangeRoomToHall()
    {
        ShowRoom(goHall);
    }

    public void ChangeRoomToKak()
    {
        ShowRoom(goKakRos);
    }

    public void ChangeRoomToKitchen()
    {
        ShowRoom(goKitchen);
    }

    public void ChangeRoomToLounge()
    {
        ShowRoom(goLounge);
    }

    public void ChangeRoomToOpah()
    {
        ShowRoom(goOpah);
    }

    public void ChangeRoomToUpin()
    {
        ShowRoom(goUpin);
    }

    void ShowRoom(GameObject goRoom)
    {
        GameObject[] goRooms = { goHall, goKakRos, goKitchen, goLounge, goOpah, goUpin };

        for (int i = 0; i < goRooms.Length; i++)
        {
            // For example, ChangeRoomToKitchen turns goKitchen on and the other five rooms off. A
            // room object that is not one of the six would turn all six off.
            goRooms[i].SetActive(goRooms[i] == goRoom);
        }
    }
}
