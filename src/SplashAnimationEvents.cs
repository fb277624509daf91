/*
 * Forwards to SplashScreenManager to start the button reveal, and plays eventSound through
 * SoundManager.
 */
using UnityEngine;

public class SplashAnimationEvents : MonoBehaviour
{
    public AudioClip eventSound;

    public void ShowButtons()
    {
        SplashScreenManager.instance.SplashScreen();
    }

    void PlaySound()
    {
        SoundManager.instance.PlaySound(eventSound);
    }
}
