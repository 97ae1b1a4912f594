/*
 * Binds a UI slider to one audio bus chosen by audioType: it shows the saved volume when enabled
 * and forwards slider moves to the audio manager.
 */
using UnityEngine;
using UnityEngine.UI;

public class AudioVolumeSlider : MonoBehaviour
{
    
    private Slider slider;
    public AudioVolumeSliderType audioType;
    
    public void Awake()
    {
        slider = GetComponent<Slider>();
    }
    
    private void OnEnable()
    {
        UpdateSlider();
    }

    public void UpdateSlider()
    {
        // When no key has been saved, GetFloat returns 0, so the slider starts at zero.
        slider.value = PlayerPrefs.GetFloat(audioType.ToString());
    }
    
    public void UpdateVolume(float value)
    {
        switch (audioType)
        {
            case AudioVolumeSliderType.AmbienceVolume:
                AudioManager.Instance.HandleAmbienceVolume(value);
                break;
            case AudioVolumeSliderType.MusicVolume:
                AudioManager.Instance.HandleMusicVolume(value);
                break;
            case AudioVolumeSliderType.SFXVolume:
                AudioManager.Instance.HandleSFXVolume(value);
                break;
        }
        // The value is saved here because the manager's Handle methods only set the key.
        PlayerPrefs.Save();
    }
    
}
