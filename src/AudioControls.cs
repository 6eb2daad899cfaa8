using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the game's sounds by clip name. Each clip has its own source, so a clip that is still
/// playing is not started again while other clips can play over it.
/// </summary>
public class AudioControls : MonoBehaviour
{
    [SerializeField]
    private AudioClip[] clips;
    private Dictionary<string, AudioSource> sources = new Dictionary<string, AudioSource>();

    void Start()
    {
        foreach (AudioClip clip in clips)
        {
            AudioSource source = gameObject.AddComponent<AudioSource>();
            source.clip = clip;
            sources.Add(clip.name, source);
        }
    }

    public void playAudios(string clipName)
    {
        AudioSource source = sources[clipName];
        if (!source.isPlaying)
        {
            source.Play();
        }
    }

    // Level buttons: pointer entering a button, and clicking it
    public void PlayBtnHovAudio()
    {
        playAudios("hover");
    }

    public void PlayBtnClkAudio()
    {
        playAudios("click");
    }
}
