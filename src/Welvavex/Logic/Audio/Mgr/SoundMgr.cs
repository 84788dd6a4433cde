using System.Collections.Generic;
using UnityEngine;
using ZensaRix.Res;

namespace Welvavex.Logic.Audio.Mgr
{
    /// <summary>
    /// Sound effects and voice lines: one AudioSource per sound name on a GameObject kept across
    /// scenes, so playing a name again restarts it. Sounds played as battle SE (the legions'
    /// repeating attack sounds, the heroes' lines) are stopped together by StopBattleSE when a
    /// skill starts. CLOSE_SOUND (the sound setting) turns Play into nothing. The clips stay
    /// loaded until UnloadMusicBundle (at each stage change) or Shutdown.
    /// </summary>
    public class SoundMgr
    {
        public static bool CLOSE_SOUND = false;

        private const string SOUND_PATH = "Audio/";

        private static SoundMgr inst = null;

        public static SoundMgr GetInstance()
        {
            if (null == inst)
            {
                inst = new SoundMgr();
            }
            return inst;
        }

        private GameObject soundGo = null;
        private Dictionary<string, AudioSource> sources = new Dictionary<string, AudioSource>();
        private Dictionary<string, AssetRef> clips = new Dictionary<string, AssetRef>();
        private HashSet<string> battleSE = new HashSet<string>();

        /// <summary>
        /// vol and loop are the source's; the engine stand-in keeps no volume or loop, so they
        /// are not passed on.
        /// </summary>
        public void Play(string name, float vol, bool loop = false, bool isBattleSE = false)
        {
            if (CLOSE_SOUND || string.IsNullOrEmpty(name))
                return;
            if (null == soundGo)
            {
                soundGo = new GameObject("SoundMgr");
                Object.DontDestroyOnLoad(soundGo);
            }
            AssetRef clipRef = null;
            if (!clips.TryGetValue(name, out clipRef))
            {
                clipRef = IResFact.Inst().LoadAssetImmediately(SOUND_PATH + name, true);
                if (null != clipRef)
                    clipRef.AddRef();
                clips[name] = clipRef;
            }
            AudioSource source = null;
            if (!sources.TryGetValue(name, out source))
            {
                source = soundGo.AddComponent<AudioSource>();
                sources[name] = source;
            }
            source.clip = null != clipRef ? clipRef.Asset as AudioClip : null;
            source.Stop();
            source.Play();
            if (isBattleSE)
                battleSE.Add(name);
            else
                battleSE.Remove(name);
        }

        public void StopBattleSE()
        {
            foreach (string name in battleSE)
            {
                AudioSource source = null;
                if (sources.TryGetValue(name, out source))
                    source.Stop();
            }
            battleSE.Clear();
        }

        public void UnloadMusicBundle()
        {
            foreach (AudioSource source in sources.Values)
            {
                source.Stop();
                source.clip = null;
            }
            foreach (AssetRef clipRef in clips.Values)
            {
                if (null != clipRef)
                    clipRef.Release();
            }
            clips.Clear();
            battleSE.Clear();
        }

        public void Shutdown()
        {
            UnloadMusicBundle();
            sources.Clear();
            if (null != soundGo)
                Object.Destroy(soundGo);
            soundGo = null;
        }
    }
}
