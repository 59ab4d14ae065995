/*
 * Plays the game's effect and radio clips and applies volumes stored in PlayerPrefs, and other
 * scripts reach it through the static instance. source1 carries effects and radio, and source2
 * carries music. Most play methods first read the "sounds" key and stay silent when it is 0, while
 * the radio reads "music".
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundManager : MonoBehaviour
{
    public AudioSource source1;  // for all sounds
    public AudioSource source2;  // for background music

    public AudioClip buttonclick;
    public AudioClip HornSoundclip;
    public AudioClip blinksound;

    public AudioClip[] radiosounds;
    int count = 0;

    public AudioClip doorSound;
    public AudioClip busdoorOpen;

    public AudioClip hitsound;
    public AudioClip rimChangesound;

    /// <summary>
    /// This is set in Start, so callers can reach this object only after its Start has run.
    /// </summary>
    public static SoundManager instance;

    private void Start()
    {
        instance = this;

        SoundVolumeSetting();
        MusicVolumeSetting();

    }

    public void SoundVolumeSetting()
    {
        // GetFloat returns 0 for a missing key, so the volume is 0 until "sounds" has been saved.
        source1.volume = PlayerPrefs.GetFloat("sounds");
    }

    public void MusicVolumeSetting()
    {
        source2.volume = PlayerPrefs.GetFloat("music");
    }

    /// <summary>
    /// True enables the source and false disables it.
    /// </summary>
    public void PauseSound(bool isOn)
    {
        source1.enabled = isOn;
    }

    public void PauseMusic(bool isOn)
    {
        source2.enabled = isOn;
    }

  
    public void pauseSounds(bool isOn)
    {
        source1.enabled = isOn;
        source2.enabled = isOn;
    }

    public void ButtonClickSound()
    {
        // A "sounds" volume of 0 mutes effects, as does a missing key, which reads as 0.
        if(PlayerPrefs.GetFloat("sounds")!=0)
        source1.PlayOneShot(buttonclick);
    }


    public void HornSound()

    {
        if(PlayerPrefs.GetFloat("sounds")!=0)
        {
            // Assigning the clip and calling Play, unlike PlayOneShot, lets HornSoundoff end the
            // horn with Stop.
            source1.clip = HornSoundclip;
            source1.Play();
        }
      
    }

    public void HornSoundoff()
    {
        if (PlayerPrefs.GetFloat("sounds") != 0)
        {
            source1.clip = HornSoundclip;
            source1.Stop();
        }

    }
    public void signalBlinkSounds()
    {
        if (PlayerPrefs.GetFloat("sounds") != 0)
            source1.PlayOneShot(blinksound);
    }

    public void RadioSounds()
    {
        if (PlayerPrefs.GetFloat("music") != 0)
        {
            // Plays the clip at count and advances it cyclically: with 3 clips, count goes 0, 1,
            // 2, 0. The else branch resets an out-of-range count. An empty array also goes to the
            // else branch, so the modulo never divides by zero.
            if (count < radiosounds.Length)
            {
                source1.clip = radiosounds[count];
                source1.Play();
                count = (count + 1) % radiosounds.Length;
            }
            else
            {
                count = 0;
            }
        }

    }

    public void BusDoorSound()
    {
        if (PlayerPrefs.GetFloat("sounds") != 0)
            source1.PlayOneShot(doorSound);
    }

    public void BusDoorOpenSound(bool temp)
    {
        if (PlayerPrefs.GetFloat("sounds") != 0)
            source1.PlayOneShot(busdoorOpen);
    }

    public void HitSound()
    {
        if (PlayerPrefs.GetFloat("sounds") != 0)
            source1.PlayOneShot(hitsound);
    }

    public void RimChangeSound()
    {
        if (PlayerPrefs.GetFloat("sounds") != 0)
            source1.PlayOneShot(rimChangesound);
    }

}
