// Stand-in for the FMOD for Unity integration (FMODUnity, FMOD), an audio device stand-in: it prints
// each event it plays and each stop, and keeps both (a stop as "stop") and the last value of each
// parameter where the host and the tests can read them.
using System.Collections.Generic;
using UnityEngine;

namespace FMODUnity
{
    [System.Serializable]
    public struct EventReference
    {
        public string Path;
    }

    public static class RuntimeManager
    {
        public static readonly List<string> Played = new List<string>();
        public static FMOD.Studio.System StudioSystem { get; } = new FMOD.Studio.System();
        public static FMOD.System CoreSystem { get; } = new FMOD.System();

        public static void PlayOneShot(EventReference eventReference) => PlayOneShot(eventReference.Path);

        public static void PlayOneShot(string path)
        {
            Played.Add(path);
            System.Console.WriteLine("[FMOD] Play " + path);
        }

        public static void PlayOneShotAttached(EventReference eventReference, GameObject gameObject) =>
            PlayOneShotAttached(eventReference.Path, gameObject);

        public static void PlayOneShotAttached(string path, GameObject gameObject)
        {
            Played.Add(path);
            System.Console.WriteLine("[FMOD] Play " + path + " on " + gameObject.name);
        }

        internal static void Clear()
        {
            Played.Clear();
            StudioSystem.Parameters.Clear();
        }
    }
}

namespace FMOD
{
    public enum RESULT
    {
        OK
    }

    public class System
    {
        public RESULT getMasterChannelGroup(out ChannelGroup channelGroup)
        {
            channelGroup = new ChannelGroup();
            return RESULT.OK;
        }
    }

    public struct ChannelGroup
    {
        public RESULT stop()
        {
            FMODUnity.RuntimeManager.Played.Add("stop");
            global::System.Console.WriteLine("[FMOD] Stop all sound");
            return RESULT.OK;
        }
    }
}

namespace FMOD.Studio
{
    public class System
    {
        public readonly Dictionary<string, float> Parameters = new Dictionary<string, float>();

        public RESULT setParameterByName(string name, float value, bool ignoreseekspeed = false)
        {
            Parameters[name] = value;
            return RESULT.OK;
        }
    }
}
