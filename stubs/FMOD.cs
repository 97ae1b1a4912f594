// Stand-in for FMOD for Unity (namespaces FMOD, FMOD.Studio, FMODUnity), the audio engine: it plays no
// sound, but keeps which events are playing and each bus's volume, and prints a line for each change.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace FMOD
{
    public struct ATTRIBUTES_3D
    {
        public Vector3 position;
    }
}

namespace FMOD.Studio
{
    public enum STOP_MODE { ALLOWFADEOUT, IMMEDIATE }

    public struct Bus
    {
        internal string path;

        public void getVolume(out float volume) => volume = FMODUnity.RuntimeManager.volumes.GetValueOrDefault(path, 1f);

        public void setVolume(float volume)
        {
            FMODUnity.RuntimeManager.volumes[path] = volume;
            Console.WriteLine($"FMOD {path} volume {volume}");
        }
    }

    public struct EventInstance
    {
        internal FMODUnity.PlayingEvent sound;

        public void start()
        {
            if (!FMODUnity.RuntimeManager.Playing.Contains(sound))
            {
                FMODUnity.RuntimeManager.Playing.Add(sound);
                Console.WriteLine($"FMOD start {sound.path}");
            }
        }

        public void stop(STOP_MODE mode)
        {
            if (sound != null && FMODUnity.RuntimeManager.Playing.Remove(sound))
            {
                Console.WriteLine($"FMOD stop {sound.path} ({mode})");
            }
        }

        // Frees the instance once it has stopped; the stand-in holds nothing more to free.
        public void release() { }

        public void set3DAttributes(FMOD.ATTRIBUTES_3D attributes) => sound.position = attributes.position;
    }
}

namespace FMODUnity
{
    public struct EventReference
    {
        public string Path;
    }

    public class PlayingEvent
    {
        public string path;
        public Vector3 position;
    }

    public static class RuntimeManager
    {
        public static readonly List<PlayingEvent> Playing = new List<PlayingEvent>();
        internal static readonly Dictionary<string, float> volumes = new Dictionary<string, float>();

        public static FMOD.Studio.Bus GetBus(string path) => new FMOD.Studio.Bus { path = path };

        public static FMOD.Studio.EventInstance CreateInstance(EventReference eventReference) =>
            new FMOD.Studio.EventInstance { sound = new PlayingEvent { path = eventReference.Path } };

        public static void PlayOneShot(EventReference eventReference, Vector3 position = default) =>
            Console.WriteLine($"FMOD one-shot {eventReference.Path} at {position}");
    }

    public static class RuntimeUtils
    {
        public static FMOD.ATTRIBUTES_3D To3DAttributes(GameObject go) => new FMOD.ATTRIBUTES_3D { position = go.transform.position };
    }
}
