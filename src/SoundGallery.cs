using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The game's sounds by clip name, played through this object's AudioSource.
/// </summary>
public class SoundGallery : MonoBehaviour
{
    public static SoundGallery MainSoundGallery;
    public AudioClip[] Sounds;
    public Dictionary<string, AudioClip> SoundList = new Dictionary<string, AudioClip>();

    void Awake()
    {
        MainSoundGallery = this;
        foreach (AudioClip clip in Sounds)
            SoundList[clip.name] = clip;
    }

    public static void PlaySound(string name)
    {
        MainSoundGallery.GetComponent<AudioSource>().PlayOneShot(MainSoundGallery.SoundList[name]);
    }
}
