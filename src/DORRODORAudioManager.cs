using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Plays the guide's speeches, each clip named after its speech.
/// </summary>
public class DORRODORAudioManager : MonoBehaviour
{
    public enum DORRODORSpeech {cathederal_search_clue};

    public AudioSource Source;
    public AudioClip[] Speeches;

    // Raised with the clip's name when a speech played with notify ends.
    public event Action<string> OnSpeechDone;

    public void PlayDORRODORSpeech(DORRODORSpeech speech, bool notify)
    {
        Source.clip = Array.Find(Speeches, clip => clip.name == speech.ToString());
        Source.Play();
        if (notify)
        {
            StartCoroutine(NotifyWhenDone(Source.clip));
        }
    }

    private IEnumerator NotifyWhenDone(AudioClip clip)
    {
        yield return new WaitForSeconds(clip.length);
        OnSpeechDone?.Invoke(clip.name);
    }
}
