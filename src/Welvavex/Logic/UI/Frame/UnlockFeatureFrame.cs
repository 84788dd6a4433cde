/*
 * Shows a feature-unlock popup built from a prefab that is loaded synchronously when assets load.
 * On activation it picks an atlas and scale for the icon, depending on whether the sprite exists
 * in the unlock atlas. After 500 ms it hides a gift effect and plays a labelled scene effect under
 * the root. After 3000 ms it either starts a fly toward a target or closes itself. time_id holds
 * the handle of the most recently started timer, and OnClose stops that one before going back a
 * frame.
 */
using System;
using ZensaRix.Time;
using ZensaRix.UI;
using ZensaRix.Util;
using Welvavex.Logic.Data;
using UnityEngine;
using ZensaRix.MLan;
using ZensaRix.Res;
using System.Collections.Generic;

namespace Welvavex.Logic.UI.Frame
{
    public class UnlockFeatureFrame : GUIFrameDefaultImpl
    {
        private const string EFFECT = "Effect/fx_mission_for_everthting001.prefab";

        /// <summary>
        /// Prefab asset given an extra reference in OnLoadFinished; OnRelease releases it and
        /// clears the field.
        /// </summary>
        protected AssetRef assetRef;
        
        /// <summary>
        /// When close is set it wins, and the frame closes after 3000 ms; fly only applies when
        /// close is false; with neither set the frame waits for the close event.
        /// </summary>
        public bool fly = true;
        public Vector3 target = Vector3.zero;
        /// <summary>
        /// Looked up first in the unlock atlas, then used in the home menu atlas if absent there.
        /// </summary>
        public string sprite_name = string.Empty;
        public bool close;

        /// <summary>
        /// When set and go_target is non-null, OnClose re-enables go_target.
        /// </summary>
        public bool active_target;
        public GameObject go_target;
        public int text_id;

        int time_id;
        public UnlockFeatureFrame(int id) : base(id)
        {

        }
        public override void OnInitOnce()
        {

        }
        public override void OnActive()
        {
            base.OnActive();
            // Subscribed before any early return below, so the removal in OnDeactive always has a
            // matching addition.
            GUIEventMgr.funcs[(int)GUIFrameEventID.eCloseFlagUnlockFreatureFrame] += OnClose;
            if (GetRoot() == null)
            {
                return;
            }
            var icon_obj = GetRoot().transform.Find("root/icon").gameObject;
            if (icon_obj == null)
            {
                return;
            }
            var root = icon_obj.GetComponent<AtlasMono>();
            var icon = icon_obj.GetComponent<UISprite>();
            if (root == null || icon == null)
            {
                return;
            }
            if (icon.atlas == null)
            {
                return;
            }
            // Example: a sprite present in UnlockUI shows the frame at half scale; a missing one
            // switches to HomeMenuUI, hides the frame and uses scale 1.
            icon.atlas = root.UnlockUI;           
            if (icon.atlas.GetSprite(sprite_name) != null)
            {
                var frame_obj = GetRoot().transform.Find("root/frame").gameObject;
                if (frame_obj == null)
                {
                    return;
                }
                frame_obj.GetComponent<UISprite>().enabled = true;
                GetRoot().transform.Find("root/icon").localScale = new Vector3(0.5f, 0.5f, 0.5f);
            }
            else
            {
                var frame_obj = GetRoot().transform.Find("root/frame").gameObject;
                if (frame_obj == null)
                {
                    return;
                }
                icon.atlas = root.HomeMenuUI;
                frame_obj.GetComponent<UISprite>().enabled = false;
                GetRoot().transform.Find("root/icon").localScale = Vector3.one;
            }
            // Assigned after the atlas choice so the name resolves in the chosen atlas.
            GetRoot().transform.Find("root/icon").gameObject.GetComponent<UISprite>().spriteName = sprite_name;
           
            // GetRoot is rechecked inside the callback because it may be null once the delay ends.
            TimerFactory.GetInstance().CreateAndStart(500, () =>
            {
                if (GetRoot() == null)
                {
                    return;
                }

                GetRoot().transform.Find("UI_Effect_gift02").gameObject.SetActive(false); 
                
                var effectTran = GetRoot().transform.Find("root");
                if (effectTran != null)
                {					 
                    // The effect is reparented under root, reset to local origin and unit scale,
                    // and given root's layer so it renders with the UI.
                    EffectPlayCenter.GetInstance().PlaySceneEffect(EFFECT, Vector3.zero, 0f, (GameObject go_levelup_effect) =>
                        {
                            if (go_levelup_effect == null)
                            {
                                return;
                            }
                            go_levelup_effect.transform.parent = effectTran;
                            go_levelup_effect.transform.localPosition = new Vector3(0, 0f, 0);
                            go_levelup_effect.SetRedererQAndLayer(effectTran.gameObject.layer);
                            go_levelup_effect.transform.localScale = Vector3.one;
                            // The label shows the localized text for text_id.
                            go_levelup_effect.transform.Find("FX_Mission_for_battlemain/root/layer01/Label").gameObject.GetComponent<UILabel>().text = MLangMgr.Inst().GetText(text_id);

                        });
                }
            }, out time_id);
            if (!close && fly)
            {
                if (GetRoot() != null)
                {
                    // The collider is disabled so the popup ignores input while it flies.
                    GetRoot().gameObject.GetComponent<BoxCollider>().enabled = false;
                }

                TimerFactory.GetInstance().CreateAndStart(3000, () =>
                    {
                        if (GetRoot() != null)
                        {
                            var fly_comp = GetRoot().gameObject.GetComponent<FlyMonoHandler>();
                            if (fly_comp != null)
                            {		
                                // After 3000 ms the fly handler receives target, if the root
                                // carries one.
                                fly_comp.SetPara(target);
                            }
                        }
                    }, out time_id);

            }
            else if (close)
            {
                TimerFactory.GetInstance().CreateAndStart(3000, () =>
                    {
                        // This uses the same close path as the external event, so go_target and
                        // the timer are handled alike.
                        OnClose(null, null, string.Empty);
                    }, out time_id);
            }
        }
        public override void OnDeactive()
        {
            GUIEventMgr.funcs[(int)GUIFrameEventID.eCloseFlagUnlockFreatureFrame] -= OnClose;
            base.OnDeactive();
        }

        /// <summary>
        /// The parameters match the event callback, and their defaults allow direct calls. Only the
        /// timer stored in time_id is stopped.
        /// </summary>
        public void OnClose(GameObject go = null, UnityEngine.Object obj = null, string command = "")
        {
            if (active_target && go_target != null)
            {
                go_target.SetActive(true);
            }
            if (TimerFactory.GetInstance().IsRunning(time_id))
            {
                TimerFactory.GetInstance().Stop(time_id);
                TimerFactory.GetInstance().Remove(time_id);
            }
            GUIFrameMgrFactory.GetInstance().BackFrame();
        }

        public override void OnRelease()
        {
            base.OnRelease();
            if (assetRef != null)
            {
                assetRef.Release();
                assetRef = null;
            }
        }

        public override void OnLoadAsset()
        {

            base.OnLoadAsset();

            // Loads synchronously and hands the result straight to OnLoadFinished with an empty
            // name.
            OnLoadFinished(string.Empty, ZensaRix.Res.IResFact.Inst().LoadAssetImmediately("UI/Prefab/Map/Home_feature.prefab", true));
        }
        void OnLoadFinished(string name, AssetRef asset)
        {
            GameObject myGlobal = GameObject.Instantiate(asset.Asset, Vector3.zero, Quaternion.identity) as GameObject;
            // The added reference keeps the asset alive while its instance is the root; OnRelease
            // balances it.
            asset.AddRef();
            assetRef = asset;
            SetRoot(myGlobal);
        }
    }
}
