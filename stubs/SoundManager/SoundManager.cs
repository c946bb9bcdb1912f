// Stand-in for the Sound Manager Pro plug-in's static API (global class SoundManager). There is no audio output:
// sound effects play silently (not at all while muted), a group yields a blank clip named after it, the music
// switches to the named connection (logged once per change) and the mute switches are kept and logged.
// SoundDuckingSetting and SoundPocketType are declared by the game's own code, not here.
using UnityEngine;

public static class SoundManager
{
    private static bool s_SfxMuted;
    private static bool s_MusicMuted;
    private static string s_CurrentConnection;

    /// <summary>Plays a clip from the sound-effect library by name; float.MaxValue volume means the default.</summary>
    public static void PlaySFX(string clipName, bool looping = false, float delay = 0f, float volume = float.MaxValue)
    {
        if (string.IsNullOrEmpty(clipName))
        {
            Debug.LogError("SoundManager: no sound effect name given");
            return;
        }
        if (s_SfxMuted)
        {
            return;
        }
        // No speaker here: the effect plays silently.
    }

    /// <summary>Plays the clip; float.MaxValue volume means the default.</summary>
    public static void PlaySFX(AudioClip clip, bool looping = false, float delay = 0f, float volume = float.MaxValue)
    {
        if (clip == null)
        {
            Debug.LogError("SoundManager: no clip to play");
            return;
        }
        if (s_SfxMuted)
        {
            return;
        }
        // No speaker here: the effect plays silently.
    }

    /// <summary>A clip of the named sound-effect group (a blank placeholder named after the group).</summary>
    public static AudioClip LoadFromGroup(string groupName)
    {
        return new AudioClip { name = groupName };
    }

    public static void MuteSFX(bool mute)
    {
        if (s_SfxMuted != mute)
        {
            Debug.Log("[sound] effects " + (mute ? "muted" : "on"));
        }
        s_SfxMuted = mute;
    }

    public static void MuteMusic(bool mute)
    {
        if (s_MusicMuted != mute)
        {
            Debug.Log("[sound] music " + (mute ? "muted" : "on"));
        }
        s_MusicMuted = mute;
    }

    /// <summary>Switches the music to the named connection; asking for the one playing changes nothing.</summary>
    public static void PlayConnection(string connectionName)
    {
        if (connectionName == s_CurrentConnection)
        {
            return;
        }
        s_CurrentConnection = connectionName;
        Debug.Log("[sound] music connection " + connectionName + (s_MusicMuted ? " (muted)" : string.Empty));
    }
}
