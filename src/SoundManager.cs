//* @file                   SoundManager.cs
//* @brief                  This class Manage all sound functionality in the game             
//* @date                   20-Aug-2018

using UnityEngine;

/// <summary>
/// This class contains all sounds functionality of the game.
/// </summary>
public class SoundManager : MonoBehaviour
{

    public AudioSource[] SoundEffect;

    // Store path of default sound file.
    private const string DefaultSoundsPath = "Sounds/";

    /// <summary>
    /// Each access searches the scene and returns whichever SoundManager is found.
    /// </summary>
    public static SoundManager Instance
    {
        get
        {
            return FindObjectOfType<SoundManager>();
        }
    }

    void OnEnable()
    {
        // Any SoundManager that is not the one found destroys its whole GameObject when enabled.
        if (Instance != this)
        {
            DestroyImmediate(this.gameObject);
        }
    }

    /// <summary>
    /// This function is used to play audio clip.
    /// This function accept the name of the audio clip / sound file.
    /// </summary>
    /// <param name="audioEffect">sound effect file name</param>
    public void PlayAudioClip(string audioEffect, int index)
    {
        if (GameManager.Instance.EnableSound)
        {
            // The clip is loaded from Resources/Sounds on every play. index must be within
            // SoundEffect.
            SoundEffect[index].clip = Resources.Load(DefaultSoundsPath + audioEffect) as AudioClip; // use to Play audio
            SoundEffect[index].Play();
        }
    }
    public void PlayUiButtonSound()
    {
        if (GameManager.Instance.EnableSound)
        {
            // This uses source 1 with the "move" clip, so SoundEffect needs at least two entries.
            // PlayAudioClip with index 1 shares this source.
            SoundEffect[1].clip = Resources.Load(DefaultSoundsPath + "move") as AudioClip; // use to Play audio
            SoundEffect[1].Play();
        }
    }
}
