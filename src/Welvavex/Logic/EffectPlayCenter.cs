using System;
using UnityEngine;
using Welvavex.EffectNumber;
using Welvavex.Logic.Audio.Mgr;
using Welvavex.Logic.UI.Frame;
using Welvavex.Logic.Util;
using ZensaRix.Db;
using ZensaRix.Event;
using ZensaRix.Res;
using ZensaRix.Time;
using ZensaRix.Util;
using Object = UnityEngine.Object;

namespace Welvavex.Logic
{
    /// <summary>
    /// Plays the effects of battle and screens: prefabs placed in the scene or the UI, bullets
    /// flown from one object to another, fly texts, role animations, camera shakes and sounds.
    /// Effect prefabs are loaded from the local resources and instantiated at once; the callbacks
    /// get the new object, and are not called when the prefab can't be had. While registered for
    /// battle (from the home stage on) it handles the prefabs' effect events (Event_EffectEvent).
    /// toggleEffect off drops the bullets' pictures (read by the role animations).
    /// </summary>
    public class EffectPlayCenter
    {
        /// <summary>Speed of a bullet in world units per second.</summary>
        private const float BULLET_SPEED = 100f;
        private const float SE_VOLUME = 0.8f;

        private static EffectPlayCenter inst = null;

        public static EffectPlayCenter GetInstance()
        {
            if (null == inst)
            {
                inst = new EffectPlayCenter();
            }
            return inst;
        }

        public bool toggleEffect = true;
        private bool registered = false;

        public void RegisterForBattle()
        {
            if (registered)
                return;
            registered = true;
            IEventFactory.GetInstance().RegisterEvent(Event_EffectEvent.EVENT_ID, OnEffectEvent);
        }

        public void UnregisterForBattle()
        {
            if (!registered)
                return;
            registered = false;
            IEventFactory.GetInstance().UnregisterEvent(Event_EffectEvent.EVENT_ID, OnEffectEvent);
        }

        /// <summary>
        /// eTimeSpeed sets the game speed to floatParam (EventSender sends 1 again when its
        /// object goes away).
        /// </summary>
        private void OnEffectEvent(EventDataBase data)
        {
            Event_EffectEvent evt = data as Event_EffectEvent;
            if (null == evt)
                return;
            switch (evt.effect_event_id)
            {
                case EEffectEventID.eTimeSpeed:
                    Time.timeScale = evt.floatParam;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// scale above 0 sets the effect's scale to that value on all axes.
        /// </summary>
        public GameObject PlaySceneEffectImmediately(string path, Vector3 pos, float scale)
        {
            AssetRef aRef = IResFact.Inst().LoadAssetImmediately(path, true);
            if (null == aRef || null == aRef.Asset)
            {
                Logger.LogWarning("EffectPlayCenter: can't load " + path);
                return null;
            }
            GameObject go = Object.Instantiate(aRef.Asset) as GameObject;
            if (null == go)
                return null;
            go.transform.position = pos;
            if (scale > 0f)
                go.transform.localScale = Vector3.one * scale;
            return go;
        }

        public void PlaySceneEffect(string path, Vector3 pos, float scale = 0f, Void_GameObject loadFinishCb = null)
        {
            GameObject go = PlaySceneEffectImmediately(path, pos, scale);
            if (null != go && null != loadFinishCb)
                loadFinishCb(go);
        }

        public GameObject PlayUIEffect(string path)
        {
            AssetRef aRef = IResFact.Inst().LoadAssetImmediately(path, true);
            if (null == aRef || null == aRef.Asset)
            {
                Logger.LogWarning("EffectPlayCenter: can't load " + path);
                return null;
            }
            return Object.Instantiate(aRef.Asset) as GameObject;
        }

        /// <summary>
        /// A splash with the role's large head icon; endCb runs when the splash ends by itself
        /// (its NcAutoDestruct), or at once when it has none.
        /// </summary>
        public void ShowSplash(string path, role_info.role_info_data roleData, Action<NcAutoDestruct> endCb)
        {
            GameObject go = PlayUIEffect(path);
            if (null == go)
                return;
            Transform tex = go.transform.Find("root/PanelMid/Texture");
            UITextureWrap texturewrap = null != tex ? tex.GetComponent("UITextureWrap") as UITextureWrap : null;
            if (null != texturewrap && null != roleData)
                texturewrap.textureFileName = UtilForFrame.GetRoleHeadIconByBasicAvatar(roleData.icon_name, UtilForFrame.EHeadIconSize.eLarge);
            if (null == endCb)
                return;
            NcAutoDestruct nc = go.GetComponent(typeof(NcAutoDestruct)) as NcAutoDestruct;
            if (null != nc)
                nc.ncEffectCB = endCb;
            else
                endCb(null);
        }

        /// <summary>
        /// The bullet starts at src and is at targetGo after distance / BULLET_SPEED seconds of
        /// game time; then arrivedCb gets it and it is destroyed. A target gone by then leaves
        /// the bullet where it started.
        /// </summary>
        public void PlayBulletEffect(string path, GameObject src, GameObject targetGo, float scale, Void_GameObject arrivedCb)
        {
            if (null == src)
                return;
            GameObject go = PlaySceneEffectImmediately(path, src.transform.position, scale);
            if (null == go)
                return;
            float dis = null != targetGo ? Vector3.Distance(src.transform.position, targetGo.transform.position) : 0f;
            int timerId = -1;
            TimerFactory.GetInstance().CreateAndStart((int)(dis / BULLET_SPEED * 1000), () =>
            {
                if (null != targetGo && null != go)
                    go.transform.position = targetGo.transform.position;
                if (null != arrivedCb)
                    arrivedCb(go);
                if (null != go)
                    Object.Destroy(go);
            }, out timerId, false, false, true);
        }

        /// <summary>
        /// isRestrain: the number fades with the restraint colour (FlyNumParam.isRestrain).
        /// </summary>
        public void PlayFlyText(FlyNumParam param, bool isRestrain)
        {
            if (null == param)
                return;
            param.isRestrain = isRestrain;
            FlyNumMgr.GetInstance().Fly(param);
        }

        /// <summary>
        /// Plays the clip on the Animation under rootName (or on target itself): looped or once.
        /// animTime above 0 stretches the clip to last that many seconds.
        /// </summary>
        public void Play3DRoleAnim(GameObject target, string name, bool loop, bool blend, float animTime, string rootName)
        {
            if (null == target || string.IsNullOrEmpty(name))
                return;
            Transform root = string.IsNullOrEmpty(rootName) ? null : target.transform.Find(rootName);
            Animation anim = (null != root ? root.gameObject : target).GetComponent(typeof(Animation)) as Animation;
            if (null == anim)
                anim = target.GetComponentInChildren<Animation>();
            if (null == anim)
                return;
            AnimationState state = anim[name];
            if (null != state)
            {
                state.wrapMode = loop ? WrapMode.Loop : WrapMode.Once;
                state.speed = (animTime > 0f && state.length > 0f) ? state.length / animTime : 1f;
            }
            anim.Play(name);
        }

        /// <summary>
        /// Shakes the camera named camName, or the main camera for an empty name, when it has a
        /// ShakeCamera.
        /// </summary>
        public void CameraShake(string camName)
        {
            GameObject camGo = null;
            if (string.IsNullOrEmpty(camName))
                camGo = null != Camera.main ? Camera.main.gameObject : null;
            else
                camGo = GameObject.Find(camName);
            ShakeCamera shake = null != camGo ? camGo.GetComponent(typeof(ShakeCamera)) as ShakeCamera : null;
            if (null != shake)
                shake.ShakeCam();
        }

        /// <summary>
        /// A legion's repeating attack sound, stopped with the other battle SE when a skill
        /// starts.
        /// </summary>
        public void PlaySeSound(string name)
        {
            SoundMgr.GetInstance().Play(name, SE_VOLUME, false, true);
        }

        public void PlayAudio(string name, float vol, bool isBattleSE)
        {
            SoundMgr.GetInstance().Play(name, vol, false, isBattleSE);
        }

        public void ShutDown()
        {
            UnregisterForBattle();
        }
    }
}
