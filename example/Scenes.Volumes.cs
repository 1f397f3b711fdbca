// The scenes' sound sources that take the saved volumes when they wake, as the scene files set
// them up: non-slider ChangeSoundVolume sources (master and voices too), VolumeEqualer and the
// transition's sound.
using UnityEngine;

public static partial class Scenes
{
    static void SavedVolume(AudioSource source, bool music, float baseValue)
    {
        ChangeSoundVolume v = source.gameObject.AddComponent<ChangeSoundVolume>();
        v.myAudio = source;
        v.myBaseValue = baseValue;
        v.isMusicAudio = music;
        v.isSoundEffects = !music;
    }

    // The saved master volume and voice mute, taken when the scene starts, not when Options opens.
    static void SavedMasterAndVoices()
    {
        Add<ChangeSoundVolume>("Saved Master Volume").isMasterVolume = true;
        ChangeSoundVolume voices = Add<ChangeSoundVolume>("Saved Voices");
        voices.isVoices = true;
        voices.myAudio = options.voices.myAudio;
    }

    static void TitleVolumes()
    {
        SavedMasterAndVoices();
        SavedVolume(options.music.myAudio, true, 1f);
        VolumeEqualer sounds = options.sound.myAudio.gameObject.AddComponent<VolumeEqualer>();
        sounds.isSFX = true;
        sounds.myAudio = options.sound.myAudio;
    }

    static void MainVolumes(MainScript ms)
    {
        SavedMasterAndVoices();
        SavedVolume(ms.SoundEffects, false, 1f);
        foreach (AudioSource ambience in new[] { ms.sounds1, ms.sounds2, ms.sounds3, ms.sounds4 }) SavedVolume(ambience, false, 0.5f);
    }

    // Switched on by the small transition's gag, the sound takes the saved sound volume first.
    static void TransitionSound(GameObject sound)
    {
        sound.AddComponent<changeTransitionVolume>().myAudio = sound.AddComponent<AudioSource>();
    }
}
