using UnityEngine;

/// <summary>
/// Plays the race's sound effects on this object's AudioSource; silent while GameConfig.Voice is off.
/// </summary>
public class SoundsManager : MonoBehaviour
{
    public static SoundsManager self;

    public AudioClip getItem;
    public AudioClip yinshen;
    public AudioClip jiasudai;
    public AudioClip wudi;
    public AudioClip boom;
    public AudioClip haha;
    public AudioClip coin;

    private AudioSource _audio;

    void Awake()
    {
        self = this;
        _audio = GetComponent<AudioSource>();
    }

    public void PlayGetItem()
    {
        Play(getItem, 1f);
    }

    public void PlayYinshen()
    {
        Play(yinshen, 1f);
    }

    public void Playjiasudai()
    {
        Play(jiasudai, 1f);
    }

    public void PlayWuDi()
    {
        Play(wudi, 1f);
    }

    public void PlayBoom()
    {
        Play(boom, 1f);
    }

    public void PlayHaha()
    {
        Play(haha, 1f);
    }

    /// <summary>
    /// The coin tone rises with the coin's place in its row.
    /// </summary>
    public void playCoinSounds(float pitch)
    {
        Play(coin, pitch);
    }

    private void Play(AudioClip clip, float pitch)
    {
        if (GameConfig.Voice)
        {
            _audio.pitch = pitch;
            _audio.PlayOneShot(clip);
        }
    }
}
