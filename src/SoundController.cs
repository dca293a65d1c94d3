using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Plays the game's sounds: effect clip i by index (0 click, 1 blast, 2 gift, 3 death, 6 win)
/// and the looping footsteps while the player walks.
/// </summary>
public class SoundController : MonoBehaviour
{
    public static SoundController Ins;
    public List<AudioClip> Clips;
    public AudioSource EffectSource;
    public AudioSource FootstepSource;

    void Awake()
    {
        Ins = this;
    }

    public void PlaySoundEffect(int index)
    {
        EffectSource.PlayOneShot(Clips[index]);
    }

    public void PlaySoundEffect(SoundEffect effect)
    {
        PlaySoundEffect((int)effect);
    }

    public void PlayTiengBuocChan()
    {
        if (!FootstepSource.isPlaying)
            FootstepSource.Play();
    }

    public void TatTiengBuocChan()
    {
        FootstepSource.Stop();
    }
}

public enum SoundEffect
{
    ButtonClick = 0
}
