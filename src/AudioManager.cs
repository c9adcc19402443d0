/*
 * Holds the game's audio sources on one scene object and keeps their volumes in line with saved
 * settings. The instance getter finds that object on first access and calls init. SoundVolume and
 * MusicVolume later change the same volumes without saving them.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    static AudioManager self;
    static public AudioManager instance
    {
        get
        {
            if (null == self)
            {
                self = FindObjectOfType(typeof(AudioManager)) as AudioManager;
                if (self != null)
                {
                    self.init();
                }
            }
            return self;
        }
    }

    void OnApplicationQuit()
    {
        self = null;
    }

    private void init()
    {
        AudioListener.volume = PlayerPrefs.GetFloat("sound", 1f);
        // Both music sources read the same "music" setting, with a default of 0.8, while the
        // global listener reads "sound", with a default of 1.
        bossMusic.volume = PlayerPrefs.GetFloat("music", 0.8f);
        music.volume = PlayerPrefs.GetFloat("music", 0.8f);
    }

    static public void SoundVolume(float value)
    {
        AudioListener.volume = value;
    }

    static public void MusicVolume(float value)
    {
        instance.bossMusic.volume = value;
        instance.music.volume = value;
    }

    public AudioSource music;
    public AudioSource bossMusic;
    public AudioSource reloadStart;
    public AudioSource reloadComplete;
    public AudioSource headShot;
    public AudioSource gameover;
    public AudioSource argh;
    public AudioSource death;
    public AudioSource button;
    public AudioSource gore;
}
