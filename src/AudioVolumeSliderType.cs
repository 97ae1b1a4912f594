/// <summary>
/// Which bus a volume slider drives. The names are also the PlayerPrefs keys.
/// </summary>
public enum AudioVolumeSliderType
{
    MusicVolume,
    AmbienceVolume,
    SFXVolume
}
