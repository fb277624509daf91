/*
 * Starts a fade sequence when a click through the GUI camera hits a collider tagged TriggerButton.
 * The sequence drives the FadeEffects square sprite to full alpha and back to zero, then raises
 * isLoadBackInGame.
 */
using UnityEngine;

public class TapAnywhereInGame : MonoBehaviour
{
    [Header("GUI Component")]
    public Camera cCamGUI;
    RaycastHit rHit;
    Ray rRay;

    [Header("Level Name")]
    public bool isLoadBackInGame;
    public bool isSceneLoader;
    public int iFadeSwitch;

    [Header("Game Component")]
    public FadeEffects sFadeEffects;

    [Header("Audio Clip")]
    public AudioClip loadLevelButtonSound;

    // Use this for initialization
    void Start()
    {
        isSceneLoader = false;
        isLoadBackInGame = false;
        iFadeSwitch = 0;
    }

    // Update is called once per frame
    void Update()
    {
        rRay = cCamGUI.ScreenPointToRay(Input.mousePosition);

        // Clicks are ignored while a sequence is running, and the ray only reaches 100 units.
        if (Input.GetMouseButtonDown(0) && !isSceneLoader)
        {

            if (Physics.Raycast(rRay, out rHit, 100f))
            {
                if (rHit.collider.gameObject.tag == "TriggerButton")
                {
                    isLoadBackInGame = false;
                    iFadeSwitch = 0;
                    isSceneLoader = true;
                    SoundManager.instance.PlaySound(loadLevelButtonSound);
                }
            }
        }

        if (isSceneLoader)
        {
            switch (iFadeSwitch)
            {
                case 0:
                    // Alpha must be exactly 1 to move on; until then, a new FadeSprite(2)
                    // coroutine is started every frame.
                    if (sFadeEffects.squareSprite.GetComponent<tk2dSprite>().color.a == 1)
                    {
                        iFadeSwitch++;
                    }
                    else
                    {
                        StartCoroutine(sFadeEffects.FadeSprite(2));
                    }
                    break;
                case 1:
                    if (sFadeEffects.squareSprite.GetComponent<tk2dSprite>().color.a == 0)
                    {
                        iFadeSwitch++;
                    }
                    else
                    {
                        // Each frame until alpha is exactly 0, unused assets are unloaded and
                        // FadeSprite(1) is started.
                        Resources.UnloadUnusedAssets();
                        StartCoroutine(sFadeEffects.FadeSprite(1));
                    }
                    break;
                case 2:
                    // This final step raises the flag and ends the sequence; iFadeSwitch stays at
                    // 2 until the next accepted click resets it to 0.
                    isLoadBackInGame = true;
                    isSceneLoader = false;
                    break;
            }

        }
    }
}
