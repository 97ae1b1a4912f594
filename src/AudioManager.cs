/*
 * Keeps one persistent audio controller that ties three FMOD buses to saved player settings. Start
 * looks up the buses by path. Each Handle method then sets one bus volume and writes it to
 * PlayerPrefs under the slider type's name, which is the same key the sliders read back.
 */
using FMODUnity;
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    public static AudioManager Instance  { get; private set; }
    
    private FMOD.Studio.Bus master;
    private FMOD.Studio.Bus music;
    private FMOD.Studio.Bus sfx;
    private FMOD.Studio.Bus ambience;
    
    
    private void Awake()
    {
        // The object is marked persistent before the duplicate check, so a second copy is still
        // destroyed right after it.
        DontDestroyOnLoad(gameObject);
        
        if (Instance == null)
        {
            
            Instance = this;
            
        }
        
        else 
        {
            
            Destroy(gameObject);
            
        }
        
        
    }
    
    private void Start()
    {
        // The master bus is fetched, but none of the shown methods change its volume.
        master = RuntimeManager.GetBus("bus:/");
        music = RuntimeManager.GetBus("bus:/Music");
        sfx = RuntimeManager.GetBus("bus:/SFX");
        ambience = RuntimeManager.GetBus("bus:/Ambience");
        
        // At startup the saved slider keys, or the buses' current volumes where none is saved, are
        // applied to the buses and stored, and the sliders read these keys when enabled.
        music.getVolume(out var musicVolume);
        ambience.getVolume(out var ambienceVolume);
        sfx.getVolume(out var sfxVolume);
        
        HandleMusicVolume(PlayerPrefs.GetFloat(AudioVolumeSliderType.MusicVolume.ToString(), musicVolume));
        HandleAmbienceVolume(PlayerPrefs.GetFloat(AudioVolumeSliderType.AmbienceVolume.ToString(), ambienceVolume));
        HandleSFXVolume(PlayerPrefs.GetFloat(AudioVolumeSliderType.SFXVolume.ToString(), sfxVolume));
        // Save writes the three keys set above to disk, because the Handle methods only set them
        // and leave the write to their callers.
        PlayerPrefs.Save();
    }
    
    #region Volume
    
    public void HandleAmbienceVolume(float volume)
    {
        ambience.setVolume(volume);
        PlayerPrefs.SetFloat(AudioVolumeSliderType.AmbienceVolume.ToString(), volume);
    }
    
    public void HandleSFXVolume(float volume)
    {
        sfx.setVolume(volume);
        PlayerPrefs.SetFloat(AudioVolumeSliderType.SFXVolume.ToString(), volume);
    }

    public void HandleMusicVolume(float volume)
    {
        music.setVolume(volume);
        PlayerPrefs.SetFloat(AudioVolumeSliderType.MusicVolume.ToString(), volume);
    }
    

    #endregion
    
}
