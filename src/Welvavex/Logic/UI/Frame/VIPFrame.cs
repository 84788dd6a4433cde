/*
 * Lets the player page through VIP level descriptions, starting at their own level. The prefab
 * loads asynchronously, and OnLoadFinished instantiates it, adds a reference kept in assetRef and
 * sets the root; OnRelease drops that reference. OnActive subscribes the left and right button
 * events, looks up the labels and buttons, and draws the current level. OnDeactive unsubscribes so
 * the handlers do not stack. Each button click moves vip by one and redraws the label, description
 * and neighbour buttons.
 */
using System;
using System.Collections.Generic;
using ZensaRix.Db;
using ZensaRix.Res;
using ZensaRix.UI;
using Welvavex.Logic.UData;
using UnityEngine;

namespace Welvavex.Logic.UI.Frame
{
    public class VIPFrame : GUIFrameDefaultImpl
    {
        /// <summary>
        /// Holds the reference taken in OnLoadFinished. OnRelease balances it with Release and
        /// clears the field, so a second release does nothing.
        /// </summary>
        protected AssetRef assetRef;

        public int vip;
        public UILabel num;
        public UILabel content;
        public GameObject go_left;
        public GameObject go_right;

        private vip_info.vip_info_data data;
        /// <summary>
        /// Highest selectable level, the table row count minus one; for example, 13 rows give
        /// levels 0 to 12.
        /// </summary>
        private int len;

        public VIPFrame(int id)
            : base(id)
        {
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

        public override void OnActive()
        {
            base.OnActive();
            // These handlers are removed in OnDeactive. Without that removal, each reactivation
            // would add another copy, and one click would step several levels.
            GUIEventMgr.funcs[(int)GUIFrameEventID.eVIPLeft] += OnVIPLeft;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eVIPRight] += OnVIPRight;

            // InitVIP resets vip to the player's own level, so the paged position does not carry
            // over between activations.
            InitVIP();
            ShowVIP(vip);
        }

        public override void OnDeactive()
        {
            GUIEventMgr.funcs[(int)GUIFrameEventID.eVIPLeft] -= OnVIPLeft;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eVIPRight] -= OnVIPRight;
            base.OnDeactive();
        }

        public override void OnLoadAsset()
        {
            base.OnLoadAsset();
            IResFact.Inst().LoadAssetAsync("UI/Prefab/Layer_Background/VIP_info.prefab",
                this, "OnLoadFinished", true);
        }

        protected virtual void OnLoadFinished(string name, AssetRef asset)
        {
            var instance = InstantiateFrame(asset.Asset);
            // An extra reference keeps the asset alive for as long as the frame holds assetRef.
            asset.AddRef();
            assetRef = asset;

            SetRoot(instance);
        }

        #region GUIEventCallBack
        private void OnVIPLeft(GameObject go, UnityEngine.Object obj, string command)
        {
            // No bounds check is made here; ShowVIP hides the left button at level 0 and the right
            // button at len, so clicks cannot go past either end.
            vip--;
            ShowVIP(vip);
        }

        private void OnVIPRight(GameObject go, UnityEngine.Object obj, string command)
        {
            vip++;
            ShowVIP(vip);
        }
        #endregion

        private void InitVIP()
        {
            vip = LocalUserData.GetInstance().userListData.vip;
            num = GetRoot().transform.Find("main/num").gameObject.GetComponent<UILabel>();
            content = GetRoot().transform.Find("main/text").gameObject.GetComponent<UILabel>();
            go_left = GetRoot().transform.Find("Btn_one").gameObject;
            go_right = GetRoot().transform.Find("Btn_two").gameObject;
            len = vip_info.GetDataCount() - 1;
        }

        private void ShowVIP(int vip)
        {
            // Requests the des field, typed as int, which is then used as a text id for the
            // description label.
            Dictionary<string, string> index = new Dictionary<string, string>();
            index.Add("des", "int");
            data = Formula_cs.GetVIPData(vip, index);

            num.text = vip.ToString();           
            content.text = ZensaRix.MLan.MLangMgr.Inst().GetText(data.des);

            // With len 12: level 0 shows only the right button labelled LV.1, level 12 shows only
            // the left button labelled LV.11, and level 5 shows LV.4 and LV.6. If len is 0, level
            // 0 takes the first branch.
            if (vip == 0)
            {
                go_left.SetActive(false);
                go_right.SetActive(true);

                go_right.transform.Find("vip2").GetComponent<UILabel>().text = "LV." + (vip + 1).ToString();
            }
            else if (vip == len)
            {
                go_left.SetActive(true);
                go_right.SetActive(false);

                go_left.transform.Find("vip1").GetComponent<UILabel>().text = "LV." + (vip - 1).ToString(); ;
            }
            else
            {
                go_right.SetActive(true);
                go_left.SetActive(true);

                go_right.transform.Find("vip2").GetComponent<UILabel>().text = "LV." + (vip + 1).ToString();
                go_left.transform.Find("vip1").GetComponent<UILabel>().text = "LV." + (vip - 1).ToString(); ;
            }
        }

        /// <summary>
        /// Androidback键处理
        /// </summary>
        public override void CloseByAndroidBackBtn()
        {
            //先关掉VIPframe
            base.CloseByAndroidBackBtn();
            //在关掉PayFrame
            PayFrame paycfg = (PayFrame)GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.ePayFrame);
            paycfg.CloseByAndroidBackBtn();
        }
    }
}
