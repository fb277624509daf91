/*
 * Switches the house view between per-area cameras. Each public method names a pair of areas and
 * passes them to ChangeCamera, which turns the first camera object off and the second on. Awake
 * sets instance so other scripts can call these methods. The pairs join the room and lounge to the
 * hall, and the Opah and KakRos areas to the lounge, each in both directions.
 */
using UnityEngine;

/// <summary>
/// One camera per area of the house; each change turns the first area's camera off and the
/// second's on.
/// </summary>
public class BilikOpahManager : MonoBehaviour
{
    public static BilikOpahManager instance;

    [Header("Camera")]
    public GameObject goRoomCamera;
    public GameObject goHallCamera;
    public GameObject goLoungeCamera;
    public GameObject goOpahCamera;
    public GameObject goKakRosCamera;

    void Awake()
    {
        instance = this;
    }

    public void ChangeCameraRoomToHall()
    {
        ChangeCamera(goRoomCamera, goHallCamera);
    }

    public void ChangeCameraHallToRoom()
    {
        ChangeCamera(goHallCamera, goRoomCamera);
    }

    public void ChangeCameraHallToLounge()
    {
        ChangeCamera(goHallCamera, goLoungeCamera);
    }

    public void ChangeCameraLoungeToHall()
    {
        ChangeCamera(goLoungeCamera, goHallCamera);
    }

    public void ChangeCameraLoungeToOpah()
    {
        ChangeCamera(goLoungeCamera, goOpahCamera);
    }

    public void ChangeCameraOpahToLounge()
    {
        ChangeCamera(goOpahCamera, goLoungeCamera);
    }

    public void ChangeCameraLoungeToKakRos()
    {
        ChangeCamera(goLoungeCamera, goKakRosCamera);
    }

    public void ChangeCameraKakRosToLounge()
    {
        ChangeCamera(goKakRosCamera, goLoungeCamera);
    }

    void ChangeCamera(GameObject goFrom, GameObject goTo)
    {
        // The camera is turned off before the target is turned on, so the target still ends up on
        // even when goFrom and goTo are the same object.
        goFrom.SetActive(false);
        goTo.SetActive(true);
    }
}
