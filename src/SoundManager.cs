using UnityEngine;

/// <summary>
/// The game's one sound player, kept across scene loads, with its own source for music, ambience,
/// jingles and sound effects.
/// </summary>
public class SoundManager : MonoBehaviour
{
    public static SoundManager instance = null;

    [Header("Audio Sources")]
    public AudioSource musicSource;
    public AudioSource ambienceSource;
    public AudioSource jingleSource;
    public AudioSource soundSource;

    [Header("Random Pitch")]
    public float fLowPitch = 0.95f;
    public float fHighPitch = 1.05f;

    void Awake()
    {
        // Scene managers play their music from Awake, so the first copy, made in the first scene,
        // survives scene loads; later copies destroy themselves.
        if (instance == null)
        {
            DontDestroyOnLoad(this.gameObject);
            instance = this;
            musicSource.loop = true;
            ambienceSource.loop = true;
        }
        else if (instance != this)
        {
            Destroy(this.gameObject);
        }
    }

    public void PlayMusic(AudioClip clip)
    {
        Play(musicSource, clip);
    }

    public void PlayAmbience(AudioClip clip)
    {
        Play(ambienceSource, clip);
    }

    public void StopMusic(AudioClip clip)
    {
        musicSource.Stop();
    }

    public void PlayJingle(AudioClip clip)
    {
        Play(jingleSource, clip);
    }

    public void PlaySound(AudioClip clip)
    {
        soundSource.pitch = 1f;
        soundSource.PlayOneShot(clip);
    }

    /// <summary>
    /// Plays one of the clips, picked at random, at a slightly varied pitch.
    /// </summary>
    public void RandomiseSound(params AudioClip[] clips)
    {
        soundSource.pitch = Random.Range(fLowPitch, fHighPitch);
        soundSource.PlayOneShot(clips[Random.Range(0, clips.Length)]);
    }

    /// <summary>
    /// A new clip replaces the one playing; the same clip asked for again while it plays goes on
    /// (some managers ask every frame).
    /// </summary>
    void Play(AudioSource source, AudioClip clip)
    {
        if (source.clip == clip && source.isPlaying)
        {
            return;
        }
        source.clip = clip;
        source.Play();
    }
}
