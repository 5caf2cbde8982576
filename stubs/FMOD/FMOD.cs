// Stand-in for the FMOD audio engine (FMOD, FMOD.Studio, FMODUnity): no sound is played. Event
// instances, VCAs and banks hold what they were told (parameters, 3D position, playback state set by
// start/stop, paused, volume, loaded banks).
using System.Collections.Generic;
using UnityEngine;

namespace FMOD
{
    public enum RESULT { OK, ERR_INVALID_HANDLE }

    public struct VECTOR
    {
        public float x, y, z;
    }

    public struct ATTRIBUTES_3D
    {
        public VECTOR position;
    }
}

namespace FMOD.Studio
{
    public enum PLAYBACK_STATE { PLAYING, SUSTAINING, STOPPED, STARTING, STOPPING }

    public enum STOP_MODE { ALLOWFADEOUT, IMMEDIATE }

    public class EventInstance
    {
        readonly Dictionary<string, float> parameters = new Dictionary<string, float>();
        PLAYBACK_STATE state = PLAYBACK_STATE.STOPPED;
        ATTRIBUTES_3D attributes;
        bool paused, released;
        int cuesTriggered;

        readonly string path;

        public EventInstance(string path) { this.path = path; }

        public RESULT start()
        {
            if (released) return RESULT.ERR_INVALID_HANDLE;
            state = PLAYBACK_STATE.PLAYING;
            return RESULT.OK;
        }

        public RESULT stop(STOP_MODE mode)
        {
            if (released) return RESULT.ERR_INVALID_HANDLE;
            state = PLAYBACK_STATE.STOPPED;
            return RESULT.OK;
        }

        // The instance goes away once it stops; a stopped instance goes at once.
        public RESULT release()
        {
            if (state == PLAYBACK_STATE.STOPPED) released = true;
            return RESULT.OK;
        }

        public RESULT getPlaybackState(out PLAYBACK_STATE state)
        {
            state = this.state;
            return released ? RESULT.ERR_INVALID_HANDLE : RESULT.OK;
        }

        public RESULT setParameterValue(string name, float value)
        {
            parameters[name] = value;
            return RESULT.OK;
        }

        public RESULT set3DAttributes(ATTRIBUTES_3D attributes)
        {
            this.attributes = attributes;
            return RESULT.OK;
        }

        public RESULT setPaused(bool paused)
        {
            this.paused = paused;
            return RESULT.OK;
        }

        public RESULT triggerCue()
        {
            cuesTriggered++;
            return RESULT.OK;
        }
    }

    public class VCA
    {
        float volume = 1f;

        public RESULT setVolume(float volume)
        {
            this.volume = volume;
            return RESULT.OK;
        }

        // No bus above it here: the final volume is its own.
        public RESULT getVolume(out float volume, out float finalvolume)
        {
            volume = finalvolume = this.volume;
            return RESULT.OK;
        }
    }

    public class System
    {
        readonly Dictionary<string, VCA> vcas = new Dictionary<string, VCA>();

        // A VCA is made the first time its path is asked for, and kept.
        public RESULT getVCA(string path, out VCA vca)
        {
            if (!vcas.TryGetValue(path, out vca))
            {
                vca = new VCA();
                vcas.Add(path, vca);
            }
            return RESULT.OK;
        }
    }
}

namespace FMODUnity
{
    public static class RuntimeUtils
    {
        public static FMOD.ATTRIBUTES_3D To3DAttributes(Vector3 position)
        {
            var attributes = new FMOD.ATTRIBUTES_3D();
            attributes.position.x = position.x;
            attributes.position.y = position.y;
            attributes.position.z = position.z;
            return attributes;
        }
    }

    public static class RuntimeManager
    {
        static readonly HashSet<string> loadedBanks = new HashSet<string>();
        static readonly FMOD.Studio.System studioSystem = new FMOD.Studio.System();

        public static FMOD.Studio.System StudioSystem { get { return studioSystem; } }

        // Where the listener is: the first StudioListener's position, else the origin.
        public static Vector3 GetListenerPosition()
        {
            StudioListener listener = Object.FindObjectOfType<StudioListener>();
            return listener != null ? listener.transform.position : Vector3.zero;
        }

        public static FMOD.Studio.EventInstance CreateInstance(string path) { return new FMOD.Studio.EventInstance(path); }

        public static void PlayOneShot(string path, Vector3 position)
        {
            FMOD.Studio.EventInstance instance = CreateInstance(path);
            instance.set3DAttributes(RuntimeUtils.To3DAttributes(position));
            instance.start();
            instance.release();
        }

        public static void LoadBank(string bankName, bool loadSamples) { loadedBanks.Add(bankName); }

        public static void UnloadBank(string bankName) { loadedBanks.Remove(bankName); }
    }

    // The component that marks where sound is heard from (on the camera in the scenes).
    public class StudioListener : MonoBehaviour { }
}
