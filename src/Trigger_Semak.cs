/*
 * Plays the aSemak sound once each time the player enters this trigger with a matching tag,
 * through SoundManager in the next Update.
 */
using UnityEngine;

public class Trigger_Semak : MonoBehaviour
{
    [Header("Do Once")]
    private int iDoOnce;


    [Header("Game Object Tag")]
    public string sTriggerName;

    [Header("Audio Semak")]
    public AudioClip aSemak;


    void Start()
    {
        iDoOnce = 0;
    }
    // Update is called once per frame
    void Update()
    {
        AudioManager();
    }
    void AudioManager()
    {
        // Only the value 1 plays the sound, and the step to 2 blocks repeats. Any collider leaving
        // resets the counter to 0.
        if (iDoOnce == 1)
        {
            SoundManager.instance.RandomiseSound(aSemak);
            ++iDoOnce;
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player" && gameObject.tag == sTriggerName)
        {
            ++iDoOnce;
        }
    }
    private void OnTriggerExit(Collider other)
    {
        iDoOnce = 0;
    }
}
