/*
 * Holds three audio sources and one clip per AudioType, filling in whatever the scene left unset,
 * then pushes the saved GameData settings onto them. Each setter writes GameData first and then
 * the sources; sound settings cover the effect and rotating-table sources, music settings only the
 * music source.
 */
using System;
using UnityEngine;

/// <summary>
/// Plays the game's sounds by AudioType and applies the saved sound and music settings.
/// </summary>
public class AudioController : MonoInstance<AudioController>
{
    public AudioSource audioSound;
    public AudioSource audioMusic;
    public AudioSource audioRotateTable;//抽奖转盘的声音，音调随转速变化
    public AudioClip[] clipList;//按AudioType顺序

    void Awake()
    {
        // The base Awake runs first, before any source or clip is filled in.
        base.Awake();
        // Sources the scene did not wire are added here; clips missing from the scene are blank
        // ones named after their type.
        if (audioSound == null)
        {
            audioSound = gameObject.AddComponent<AudioSource>();
        }
        if (audioMusic == null)
        {
            audioMusic = gameObject.AddComponent<AudioSource>();
            audioMusic.loop = true;
        }
        if (audioRotateTable == null)
        {
            audioRotateTable = gameObject.AddComponent<AudioSource>();
            audioRotateTable.loop = true;
        }
        if (clipList == null || clipList.Length == 0)
        {
            Array types = Enum.GetValues(typeof(AudioType));
            clipList = new AudioClip[types.Length];
            foreach (AudioType type in types)
            {
                clipList[(int)type] = new AudioClip { name = type.ToString() };
            }
        }
        // The setters touch the sources, so they come after the sources are ensured above.
        setSoundEnable(GameData.isSoundOn);
        setMusicEnable(GameData.isMusicOn);
        setSoundVolume(GameData.soundVolume);
        setMusicVolume(GameData.musicVolume);
    }

    public void play(AudioType type)
    {
        // The clip is looked up by the enum's integer value; PlayOneShot lets several sounds
        // overlap on the one source.
        audioSound.PlayOneShot(clipList[(int)type]);
    }

    public void setSoundEnable(bool enable)
    {
        GameData.isSoundOn = enable;
        audioSound.mute = !enable;
        audioRotateTable.mute = !enable;
    }

    public void setMusicEnable(bool enable)
    {
        GameData.isMusicOn = enable;
        audioMusic.mute = !enable;
    }

    public void setSoundVolume(float volume)
    {
        GameData.soundVolume = volume;
        audioSound.volume = volume;
        audioRotateTable.volume = volume;
    }

    public void setMusicVolume(float volume)
    {
        GameData.musicVolume = volume;
        audioMusic.volume = volume;
    }
}
