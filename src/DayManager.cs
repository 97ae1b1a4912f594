/*
 * Runs a day and night cycle. During the day, Update advances a clock, dims the global light,
 * fires hourly events and switches to night music at hour 18. When the clock reaches
 * dayDurationSeconds, SetNight ends the day, and only SetDay starts the next one, resetting the
 * inventory and starting day sounds. Every FMOD instance it starts stays in eventInstances until
 * the next switch stops and releases it.
 */
using System;
using System.Collections.Generic;
using FMOD.Studio;
using FMODUnity;
using NaughtyAttributes;
using UnityEngine;
using UnityEngine.Rendering.Universal;

public class DayManager : MonoBehaviour
{
    public static DayManager Instance  { get; private set; }
    public static Action DayPassedEvent;
    public static Action CompleteDayPassedEvent;
    public static Action HourPassedEvent;

    public Light2D globalLight;
    public float dayDurationSeconds;
    public float timeMultiplier = 1f;
    public float currentDayTime = 0f;
    public bool isDay = true;
    public int lastHour = 0;
    public List<EventInstance> eventInstances = new List<EventInstance>();
    public EventReference dayAmbience;
    public EventReference nightAmbience;
    public EventReference dayMusic;
    public EventReference nightMusic;
    public int currentHour;
    
    private void Awake()
    {
        if (Instance == null)
        {
            
            Instance = this;
            
        }
        
        else 
        {
            
            Destroy(gameObject);
            
        }
        
        
    }

    void Start()
    {
        currentDayTime = 0f;
        // isDay is forced to false so the check in SetDay passes and the first day actually
        // starts.
        isDay = false;

        SetDay();
        
        
    }

    private void OnDisable()
    {
        // Stops every tracked sound at once, with no fade, when the object is disabled.
        eventInstances.ForEach(sound => sound.stop(FMOD.Studio.STOP_MODE.IMMEDIATE));
    }

    void Update()
    {

        // At night nothing advances: the clock stays at zero until SetDay is called.
        if (isDay == true)
        {
            // For example, with dayDurationSeconds at 240, each hour lasts 10 seconds, and a
            // currentDayTime of 185 gives hour 18.
            float hourLength = dayDurationSeconds / 24;
            currentDayTime += Time.deltaTime * timeMultiplier;
            float t = currentDayTime / dayDurationSeconds;
            t = Mathf.Clamp01(t);
            
            // The light fades linearly from full at the start of the day to dark at its end.
            globalLight.intensity = Mathf.Lerp(1f, 0f, t);

            currentHour = Mathf.FloorToInt(currentDayTime / hourLength);
            
            // If a long frame skips several hours, HourPassedEvent still fires only once for the
            // whole jump.
            if (currentHour > lastHour)
            {
                int previousHour = lastHour;
                lastHour = currentHour;
                
                HourPassedEvent?.Invoke();

                // This happens once, on the frame that reaches or passes hour 18.
                if (previousHour < 18 && lastHour >= 18)
                {
                    StopDaySounds();
                    UIManager.Instance.NightClockBackground();
                }


            }
            
            if (currentDayTime >= dayDurationSeconds)
            {
                SetNight();
            }
            
        }

    }

    [Button()]
    public void SetNight()
    {
        eventInstances.ForEach(sound => { sound.stop(FMOD.Studio.STOP_MODE.ALLOWFADEOUT); sound.release(); });
        eventInstances.Clear();
        currentDayTime = 0f;
        
        isDay = false;
        
        DayPassedEvent?.Invoke();
        
    }
    
    [Button()]
    public void SetDay()
    {
        // Calling this during the day does nothing, so the day clock and sounds are not restarted.
        if (isDay == false)
        {
            eventInstances.ForEach(sound => { sound.stop(FMOD.Studio.STOP_MODE.ALLOWFADEOUT); sound.release(); });
            eventInstances.Clear();
            InventoryManager.Instance.ResetInventory();
            lastHour = 0;
            currentDayTime = 0f;
            
            isDay = true;

            CompleteDayPassedEvent?.Invoke();
            
            // The hourly event is also raised here so that listeners update at the start of the
            // new day.
            HourPassedEvent?.Invoke();
            
            EventInstance ambience = RuntimeManager.CreateInstance(dayAmbience);
            ambience.start();
        
            EventInstance music = RuntimeManager.CreateInstance(dayMusic);
            music.start();
        
            // Instances are tracked so that later stop and release calls reach them.
            eventInstances.Add(ambience);
            eventInstances.Add(music);
        }
    }
    
    public void StopDaySounds()
    {
        eventInstances.ForEach(sound => { sound.stop(FMOD.Studio.STOP_MODE.ALLOWFADEOUT); sound.release(); });
        eventInstances.Clear();
        
        EventInstance ambience = RuntimeManager.CreateInstance(nightAmbience);
        ambience.start();
        
        EventInstance music = RuntimeManager.CreateInstance(nightMusic);
        music.start();
        
        eventInstances.Add(ambience);
        eventInstances.Add(music);
    }
    
    
}
