/*
 * Plays table sounds for interface windows. Play checks the effect setting and the sound table,
 * records the clip path under the window, and asks ResourceLoad for the asset bundle.
 * OnSoundLoaded then puts the clip on the window's own AudioSource, which GetSource creates on
 * demand on one shared object. The two dictionaries share the window key: sources maps it to its
 * AudioSource, and loadedPaths to the paths requested for it. UnLoadSoundRes stops that source and
 * unloads each recorded path, keeping the source for reuse.
 */
using System.Collections.Generic;
using UnityEngine;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.GameInfo.Table;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// Interface sounds. Each window (WindowSoundSource) plays on its own audio source and keeps
    /// the clips it loaded until UnLoadSoundRes, when the window closes.
    /// </summary>
    public static class SoundManager
    {
        /// <summary>
        /// Carries the window and the loop choice through the asynchronous load, as the load's
        /// parameter object that OnSoundLoaded reads back.
        /// </summary>
        private class SoundRequest
        {
            public WindowSoundSource source;
            public bool once;
        }

        /// <summary>
        /// Holds every window AudioSource as a component; it is created on first need and kept
        /// across scene loads.
        /// </summary>
        private static GameObject soundObj;
        private static readonly Dictionary<WindowSoundSource, AudioSource> sources = new Dictionary<WindowSoundSource, AudioSource>();
        /// <summary>
        /// A path is added once per window, even when Play repeats it, so UnLoadSoundRes unloads it
        /// once for that window.
        /// </summary>
        private static readonly Dictionary<WindowSoundSource, List<string>> loadedPaths = new Dictionary<WindowSoundSource, List<string>>();

        /// <summary>
        /// Plays a sound of the sound table for a window: once, or looping when once is false.
        /// Nothing plays while sound effects are switched off in the settings.
        /// </summary>
        public static void Play(int soundId, WindowSoundSource source, bool once = false)
        {
            SetEffectInfo setting = SetWindowManager.GetInstance().Info;
            // A musicEffect of 1 means effects are off; with no setting at all the sound still
            // plays.
            if (setting != null && setting.musicEffect == 1)
            {
                return;
            }
            Table_SoundListInfo info = TableManager.GetSoundInfo(soundId);
            if (info == null || string.IsNullOrEmpty(info.filename))
            {
                return;
            }
            List<string> paths;
            if (!loadedPaths.TryGetValue(source, out paths))
            {
                paths = new List<string>();
                loadedPaths.Add(source, paths);
            }
            if (!paths.Contains(info.filename))
            {
                paths.Add(info.filename);
            }
            SoundRequest request = new SoundRequest();
            request.source = source;
            request.once = once;
            // The clip starts in OnSoundLoaded, not here; if two loads for one window are pending,
            // whichever finishes last replaces the other.
            ResourceLoad.Load(info.filename, OnSoundLoaded, null, request, ResourceLoad.LoadResEnum.ASSETBUNDLE);
        }

        private static void OnSoundLoaded(string path, Object obj, object parameter, bool isPoolRes)
        {
            AudioClip clip = obj as AudioClip;
            SoundRequest request = parameter as SoundRequest;
            // A failed load or an asset that is not an AudioClip plays nothing.
            if (clip == null || request == null)
            {
                return;
            }
            AudioSource audio = GetSource(request.source);
            // Stopping first makes a new sound replace the window's current one instead of adding
            // to it.
            audio.Stop();
            audio.clip = clip;
            // When once is false the clip loops until another Play or UnLoadSoundRes stops it.
            audio.loop = !request.once;
            audio.Play();
        }

        private static AudioSource GetSource(WindowSoundSource source)
        {
            AudioSource audio;
            // The null test also catches a component destroyed with its object (Unity's overloaded
            // comparison); a new source then replaces it.
            if (sources.TryGetValue(source, out audio) && audio != null)
            {
                return audio;
            }
            if (soundObj == null)
            {
                soundObj = new GameObject("UISound");
                Object.DontDestroyOnLoad(soundObj);
            }
            audio = soundObj.AddComponent<AudioSource>();
            audio.playOnAwake = false;
            // Indexing, not Add, so a stale entry for a destroyed source is overwritten.
            sources[source] = audio;
            return audio;
        }

        /// <summary>
        /// Stops the window's sound and unloads the clips it loaded.
        /// </summary>
        public static void UnLoadSoundRes(WindowSoundSource source)
        {
            AudioSource audio;
            if (sources.TryGetValue(source, out audio) && audio != null)
            {
                audio.Stop();
                audio.clip = null;
            }
            List<string> paths;
            if (loadedPaths.TryGetValue(source, out paths))
            {
                for (int i = 0; i < paths.Count; i++)
                {
                    ResourceLoad.UnLoadAssetBundle(paths[i], OnSoundLoaded);
                }
                // The list stays in the dictionary, empty, ready for the window's next Play.
                paths.Clear();
            }
        }
    }
}
