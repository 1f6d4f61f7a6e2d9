// Stand-in for FMOD Studio's Unity integration, which can't be had here: nothing is played; each call prints one
// line "sound: ..." on standard output, so what would sound can be read.
using System;
using UnityEngine;

namespace FMODUnity
{
    public class EventRefAttribute : PropertyAttribute { }

    public static class RuntimeManager
    {
        public static void PlayOneShot(string path, Vector3 position = default) => Console.WriteLine($"sound: {path}");

        public static FMOD.Studio.EventInstance CreateInstance(string path) => new FMOD.Studio.EventInstance(path);
    }

    public class StudioEventEmitter : MonoBehaviour
    {
        public void SetParameter(string name, float value) => Console.WriteLine($"sound: {name} = {value}");
    }
}

namespace FMOD.Studio
{
    public enum STOP_MODE { ALLOWFADEOUT }

    public struct EventInstance
    {
        private readonly string path;

        internal EventInstance(string path)
        {
            this.path = path;
        }

        public void start() => Console.WriteLine($"sound: {path} start");

        public void stop(STOP_MODE mode) => Console.WriteLine($"sound: {path} stop");
    }
}
