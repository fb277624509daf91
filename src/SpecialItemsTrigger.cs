/*
 * When the player enters, shows an item window. The world item is hidden and its collider
 * disabled, the jingle plays, and the pause-menu UI is hidden. A left click released over the
 * close button, seen through guiCamera, closes the window, restores that UI and plays a sound.
 */
using UnityEngine;

public class SpecialItemsTrigger : MonoBehaviour
{
    public RaycastHit hit;
    public Camera guiCamera;

    public AudioClip specialItemJingle;
    public GameObject specialItemWindow;
    public GameObject specialItem;

    public GameObject closeItemButton;
    private Collider closeItemButtonCollider;

    [Header("Audio Clip")]
    public AudioClip closeButtonSound;

	// Use this for initialization
	void Start () 
    {
        closeItemButtonCollider = closeItemButton.GetComponent<Collider> ();
	}

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            specialItem.SetActive(false);
            specialItem.GetComponent<Collider>().enabled = false;
            SoundManager.instance.PlayJingle(specialItemJingle);
            specialItemWindow.SetActive(true);
            PauseMenuManager.instance.HideUI();
        }
    }

	// Update is called once per frame
	void Update () {
        if (Input.GetMouseButtonUp(0))
        {
            Ray ray = guiCamera.ScreenPointToRay(Input.mousePosition);
            // The ray is tested only against the button's own collider, up to 100 units, so other
            // colliders in front of it can't block the click.
            if (closeItemButtonCollider.Raycast(ray, out hit, 100.0F))
            {
                PauseMenuManager.instance.ShowUI();
                specialItemWindow.SetActive(false);
                SoundManager.instance.PlaySound(closeButtonSound);
            }
        }		
	}
}
