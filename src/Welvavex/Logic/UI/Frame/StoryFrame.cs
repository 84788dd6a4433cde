/*
 * Loads the full-screen story prefab at once when assets are requested and makes it the frame
 * root; while the frame is active, the skip-animation event stops the story through the story
 * manager.
 */
using System;
using ZensaRix.Res;
using UnityEngine;
using ZensaRix.UI;
using Welvavex.Logic.Story;

namespace Welvavex.Logic.UI.Frame
{
    /// <summary>
    /// Full-screen story layer; the StoryFinished event stops the running story.
    /// </summary>
    public class StoryFrame : GUIFrameDefaultImpl
    {
        public StoryFrame(int id)
            : base(id)
        {

        }

        public override void OnActive()
        {
            base.OnActive();
            // The handler is attached only while the frame is active; OnDeactive detaches it, so a
            // skip event after closing does not reach this frame.
            GUIEventMgr.funcs[(int)  GUIFrameEventID.eStorySkipAnim] += OnSkipStory;
            // The root collider is turned off on every activation.
            GetRoot().transform.GetComponent<BoxCollider>().enabled = false;
        }

        public override void OnDeactive()
        {
            GUIEventMgr.funcs[(int)GUIFrameEventID.eStorySkipAnim] -= OnSkipStory;
            base.OnDeactive();
        }

        public override void OnLoadAsset()
        {
            base.OnLoadAsset();
            AssetRef asset = IResFact.Inst().LoadAssetImmediately("UI/Prefab/Layer_Background/StoryFrame.prefab", true);
            OnLoadFinished(string.Empty, asset);
        }

        private void OnLoadFinished(string funcname, AssetRef asset)
        {
            GameObject go = InstantiateFrame(asset.Asset);
            asset.AddRef();
            SetRoot(go);
        }

        private void OnSkipStory(GameObject go, UnityEngine.Object obj, string command)
        {
            // Only stops the story; this handler does not close or deactivate the frame.
            StoryMgrFact.Inst().Stop();
        }
    }
}
