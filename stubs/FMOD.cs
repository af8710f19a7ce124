// Stand-in for the FMOD for Unity integration (FMODUnity, FMOD), an audio device stand-in: it prints
// each event it plays and each stop, and keeps both (a stop of all sound as "stop", of one event as
// "stop" and its path) and the last value of each parameter where the host and the tests can read them.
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

        public static FMOD.Studio.EventInstance CreateInstance(EventReference eventReference) =>
            new FMOD.Studio.EventInstance { Path = eventReference.Path };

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
        OK,
        ERR_INVALID_HANDLE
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

    public enum STOP_MODE
    {
        ALLOWFADEOUT
    }

    // A created event: the default one is no event, as an invalid handle.
    public struct EventInstance
    {
        internal string Path;

        public RESULT start()
        {
            FMODUnity.RuntimeManager.PlayOneShot(Path);
            return RESULT.OK;
        }

        public RESULT stop(STOP_MODE mode)
        {
            if (Path == null) return RESULT.ERR_INVALID_HANDLE;
            FMODUnity.RuntimeManager.Played.Add("stop " + Path);
            global::System.Console.WriteLine("[FMOD] Stop " + Path);
            return RESULT.OK;
        }

        public RESULT release() => RESULT.OK;
    }
}
