using System;
using UnityEngine;

/// <summary>
/// Plays the tour's music and narration, each clip found by its name.
/// </summary>
public class AudioManager : MonoBehaviour
{
    public AudioSource Source;
    public AudioClip[] Clips;

    public void Play(string clipName, bool loop)
    {
        Source.clip = Array.Find(Clips, clip => clip.name == clipName);
        Source.loop = loop;
        Source.Play();
    }

    public void PlayBgmClues()
    {
        Play("bgmclues", true);
    }
}
