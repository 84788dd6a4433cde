/*
 * Shows a preview of the player account a migration would produce, with its ID, name, level and
 * diamond count, and offers confirm and cancel. Callers set the four display strings and
 * optionally CB, and then activate the frame. OnActive subscribes both buttons and copies the
 * strings into the labels.
 */
using ZensaRix.Res;
using UnityEngine;
using ZensaRix.Util;
using ZensaRix.UI;

namespace Welvavex.Logic.UI.Frame
{
    public class MigrationResultPreviewFrame : GUIFrameDefaultImpl
    {
        /// <summary>
        /// When set, confirming calls only this callback and does not close the frame, so the
        /// callback must deactivate it if that is wanted.
        /// </summary>
        public Void_Void CB;
        /// <summary>
        /// All four display strings are shown as given in OnActive and are never reset on
        /// deactivation. Values left from an earlier use appear again unless they are overwritten.
        /// </summary>
        public string XUID = string.Empty;
        public string PlayerName = string.Empty;
        public string PlayerLevel = string.Empty;
        public string Diamond = string.Empty;
        public MigrationResultPreviewFrame(int id)
            : base(id)
        {

        }
        public override void OnInitOnce()
        {
            base.OnInitOnce();
        }
        public override void OnActive()
        {
            base.OnActive();
            GUIEventMgr.funcs[(int)GUIFrameEventID.eMigrationOK] += this.OnMigrationOK;
          GUIEventMgr.funcs[(int)GUIFrameEventID.eMigrationCancel] += this.OnClose;
            GetRoot().transform.Find("PlayerId/Number").gameObject.GetComponent<UILabel>().text = XUID;
            GetRoot().transform.Find("PlayerUseName/Name").gameObject.GetComponent<UILabel>().text = PlayerName;
            GetRoot().transform.Find("PlayerLv/Number1").gameObject.GetComponent<UILabel>().text = PlayerLevel;
            GetRoot().transform.Find("PlayerMoney/Number").gameObject.GetComponent<UILabel>().text = Diamond;

        }
        public override void OnDeactive()
        {
            GUIEventMgr.funcs[(int)GUIFrameEventID.eMigrationOK] -= this.OnMigrationOK;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eMigrationCancel] -= this.OnClose;
            base.OnDeactive();
        }
        private void OnMigrationOK(GameObject go, Object obj, string command)
        {
            // With no callback, confirming behaves like cancel and simply closes the preview.
            if (CB != null)
            {
                CB();
            }
            else
            {
                GUIFrameMgrFactory.GetInstance().Deactive((int)GUIFrameID.eMigrationResultPreviewFrame, true);
            }
        }
        private void OnClose(GameObject go, Object obj, string command)
        {
            GUIFrameMgrFactory.GetInstance().Deactive((int)GUIFrameID.eMigrationResultPreviewFrame, true);
        }
        public override void OnLoadAsset()
        {
            base.OnLoadAsset();
            // Uses the prefab at GUIFrameConstant.Login_Data1_Path and names the callback by
            // string. The labels can only be found after OnLoadFinished has set the root.
            IResFact.Inst().LoadAssetAsync(GUIFrameConstant.Login_Data1_Path, this, "OnLoadFinished", true);
        }
        private void OnLoadFinished(string name, AssetRef asset)
        {
            GameObject frameObj = InstantiateFrame(asset.Asset);
            SetRoot(frameObj);
        }
        public override void OnRelease()
        {
            base.OnRelease();
        }

    }
}
