/*
 * Keeps a list of unique resource paths and a list of asset references, both emptied by ShutDown;
 * Start and Register have empty bodies. CacheBattScene gives a single shared instance of that
 * loader. UIEffectFrame is a GUI frame built from the prefab named in prefabName. While active, it
 * listens for effect events and closes the eUIEffectFrame frame when one reports "LifeTimeOver".
 */
using System;
using System.Collections.Generic;
using ZensaRix.Res;
using Welvavex.Logic.UData;
using ZensaRix.UI;
using ZensaRix.Util;
using UnityEngine;
using Welvavex.Logic.UI.Frame;
using Welvavex.Logic.Util;

namespace Welvavex.Logic
{
    public class ResCacheLoader
    {
        List<string> resPaths = new List<string>();
        List<AssetRef> resRef = new List<AssetRef>();

        public ResCacheLoader()
        {

        }

        public void Start(Void_Void finCB)
        {
        }

        public void ShutDown()
        {
            resPaths.Clear();
            this.resRef.Clear();
        }

        /// <summary>
        /// A duplicate path is ignored, so each path appears once, in the order it was first
        /// registered.
        /// </summary>
        public void RegiRes(string path)
        {
            if (resPaths.Contains(path))
            {
                return;
            }
            resPaths.Add(path);
        }
    }

    public class CacheBattScene : ResCacheLoader
    {
        public CacheBattScene()
        {
        }

        static CacheBattScene inst = null;
        /// <summary>
        /// Created on the first call and returned unchanged on every later call.
        /// </summary>
        public static CacheBattScene Inst()
        {
            if (inst == null)
            {
                inst = new CacheBattScene();

            }
            return inst;
        }

		public void Register(Dictionary<int, RoleData> roleDatas)
        {
		}
    }
}

namespace Welvavex.Logic.UI.Frame
{
    public class UIEffectFrame : GUIFrameDefaultImpl
    {
        private string _prefabName = string.Empty;

		public UIEffectFrame(int id) : base(id)
        {

        }
        public string prefabName
        {
            get { return _prefabName; }
            set {_prefabName = value; }
        }

        public override void OnActive()
        {
            base.OnActive();
            // It is registered here and unregistered in OnDeactive, so the handler only receives
            // events while the frame is active.
            ZensaRix.Event.IEventFactory.GetInstance().RegisterEvent(Event_EffectEvent.EVENT_ID, OnEvtLifeOver);
        }

        public override void OnDeactive()
        {
            ZensaRix.Event.IEventFactory.GetInstance().UnregisterEvent(Event_EffectEvent.EVENT_ID, OnEvtLifeOver);
            base.OnDeactive();
        }

        /// <summary>
        /// prefabName must be set before assets load, because the root is built from it. AddRef
        /// keeps the loaded asset referenced for the frame.
        /// </summary>
        public override void OnLoadAsset()
        {
            AssetRef prefabRef = IResFact.Inst().LoadAssetImmediately(_prefabName, true);
            prefabRef.AddRef();
            GameObject go = InstantiateFrame(prefabRef.Asset);
            SetRoot(go);
        }

        /// <summary>
        /// Any effect event with "LifeTimeOver" closes the frame by its ID, whichever effect sent
        /// it.
        /// </summary>
        private void OnEvtLifeOver(ZensaRix.Event.EventDataBase data)
        {
            var evt = data as Event_EffectEvent;
            if (evt.strParam == "LifeTimeOver")
            {
                GUIFrameMgrFactory.GetInstance().Deactive((int)GUIFrameID.eUIEffectFrame, true); 
            }
        }
    }
}
