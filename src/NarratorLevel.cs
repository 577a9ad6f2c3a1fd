/*
 * Plays the first-mission narrator clip through the scene's AudioManager, and every other phase
 * leaves it silent.
 */
using UnityEngine;

public class NarratorLevel : MonoBehaviour
{
    public enum NarratorPhases {Intro, FirstMission, SecondMission, CongratsFirstMission};

    public void PlayNarrator(NarratorPhases phase)
    {
        if (phase == NarratorPhases.FirstMission)
        {
            FindObjectOfType<AudioManager>().Play("narratorfirstmission",true);
        } 
    }
}
