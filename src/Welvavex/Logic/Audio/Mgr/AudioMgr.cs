using UnityEngine;
using ZensaRix.Res;

namespace Welvavex.Logic.Audio.Mgr
{
    /// <summary>
    /// Background music: one AudioSource on a GameObject kept across scenes. Music comes from
    /// the local resources until RegisterMusicUseBundle (after the boot download), then from the
    /// asset bundles. CLOSE_AUDIO (the sound setting) turns Play into nothing; the callers stop
    /// the music themselves when the setting is switched off.
    /// </summary>
    public class AudioMgr : IAudio
    {
        public static bool CLOSE_AUDIO = false;

        private const string MUSIC_PATH = "Audio/";
        private const string MUSIC_EXT = ".ogg";

        private static AudioMgr inst = null;

        public static AudioMgr GetInstance()
        {
            if (null == inst)
            {
                inst = new AudioMgr();
            }
            return inst;
        }

        private GameObject audioGo = null;
        private AudioSource source = null;
        private AssetRef musicRef = null;
        private string musicName = null;
        private bool useBundle = false;

        public void Start()
        {
            if (null != audioGo)
                return;
            audioGo = new GameObject("AudioMgr");
            Object.DontDestroyOnLoad(audioGo);
            source = audioGo.AddComponent<AudioSource>();
        }

        /// <summary>
        /// The music that is already playing goes on without a restart. vol and loop are the
        /// source's; the engine stand-in keeps no volume or loop, so they are not passed on.
        /// </summary>
        public void Play(string name, float vol, bool loop = false)
        {
            if (CLOSE_AUDIO || string.IsNullOrEmpty(name))
                return;
            Start();
            if (name == musicName && source.isPlaying)
                return;
            Stop();
            musicRef = IResFact.Inst().LoadAssetImmediately(MUSIC_PATH + name + MUSIC_EXT, !useBundle);
            if (null != musicRef)
                musicRef.AddRef();
            musicName = name;
            source.clip = null != musicRef ? musicRef.Asset as AudioClip : null;
            source.Play();
        }

        public void Stop()
        {
            if (null != source)
                source.Stop();
            if (null != musicRef)
                musicRef.Release();
            musicRef = null;
            musicName = null;
        }

        public void RegisterMusicUseBundle()
        {
            useBundle = true;
        }

        public void Shutdown()
        {
            Stop();
            if (null != audioGo)
                Object.Destroy(audioGo);
            audioGo = null;
            source = null;
        }
    }
}
