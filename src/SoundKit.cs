using UnityEngine;

/// <summary>
/// Plays the background music and one-shot effects on two AudioSources of its own object. The two
/// volumes are the ones the settings panel sets.
/// </summary>
public class SoundKit : MonoSingleton<SoundKit>
{
    public float soundEffectVolume = 1f;
    public float soundMusicVoluem = 1f;

    private AudioSource musicSource;
    private AudioSource effectSource;
    private AudioClip buttonClickClip;
    // Volume the current music was started with; the settings volume scales it.
    private float musicVolume = 1f;

    public override void Init()
    {
        musicSource = gameObject.AddComponent<AudioSource>();
        effectSource = gameObject.AddComponent<AudioSource>();
    }

    public void loadButtonClickSound()
    {
        buttonClickClip = Resources.Load("sound/btnclick") as AudioClip;
    }

    public void PlayButtonClick()
    {
        playOneShot(buttonClickClip);
    }

    public void playOneShot(AudioClip clip, float volumeScale = 1f)
    {
        if (clip != null)
        {
            effectSource.PlayOneShot(clip, volumeScale * soundEffectVolume);
        }
    }

    public void playBackgroundMusic(AudioClip clip, float volume, bool loop)
    {
        musicVolume = volume;
        musicSource.clip = clip;
        musicSource.loop = loop;
        musicSource.volume = musicVolume * soundMusicVoluem;
        musicSource.Play();
    }

    public void StopBackGroundMusic()
    {
        musicSource.Stop();
    }

    public void SetBackGroudMusicVolume(float volume)
    {
        musicSource.volume = musicVolume * volume;
    }
}
