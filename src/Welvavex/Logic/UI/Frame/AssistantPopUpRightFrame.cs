/*
 * Right-hand assistant dialogue popup that steps through the lines of one story session. A caller
 * picks the effect prefab with SetRes and the session with SetSessionID. The prefab is loaded
 * synchronously from the Effect folder, and each activation shows the current line. Every
 * eCloseAssistant event advances one line; after the last line the list is cleared and the frame
 * deactivates itself. Deactivation sends Event_AssistantFrameDeactive and resets the prefab choice
 * and the click flag for the next use.
 */
using System.Collections.Generic;
using ZensaRix.Db;
using static ZensaRix.Db.story_info;
using ZensaRix.Event;
using ZensaRix.MLan;
using ZensaRix.Res;
using ZensaRix.UI;
using ZensaRix.Util;
using Welvavex.Logic.UData;
using Welvavex.Logic.Util;
using UnityEngine;
using Logger = ZensaRix.Util.Logger;

namespace Welvavex.Logic.UI.Frame
{
    /// <summary>
    /// AssistantPopUpFrame 的右边翻版，因为要做镜像特效层 尽量不影响展示特效
    /// </summary>
    public class AssistantPopUpRightFrame : GUIFrameDefaultImpl
    {
        const string BIG_RES = "FX_UI_GuideEffect002.prefab";
        const string SMALL_RES = "FX_UI_GuideEffect002Small.prefab";


        public AssistantPopUpRightFrame(int id)
            : base(id)
        {
        }


        bool clickToDeactive = false;
        public bool mClickToDeactive { get { return clickToDeactive; } set { clickToDeactive = value; } }

        int textLangId = -1;
        int dialogue_index = 0;

        /// <summary>
        /// Read when the asset loads and when the label path is chosen, so SetRes must run before
        /// loading to have any effect.
        /// </summary>
        string res_name = BIG_RES;
        List<story_info_data> saylist = new List<story_info_data>();
        public void SetText(int textMutilangId)
        {
            textLangId = textMutilangId;

            if (null == GetRoot()) return;
        }

        public override void OnActive()
        {
            base.OnActive();
            GUIEventMgr.funcs[(int)GUIFrameEventID.eCloseAssistant] += OnCloseAssistant;
            FreshText();
        }

        public override void OnDeactive()
        {
            IEventFactory.GetInstance().SendEvent(new Event_AssistantFrameDeactive());
            res_name = BIG_RES;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eCloseAssistant] -= OnCloseAssistant;
            clickToDeactive = false;
            base.OnDeactive();
        }

        public void SetRes(bool big_one)
        {
            if (big_one)
            {
                res_name = BIG_RES;
            }
            else
            {
                res_name = SMALL_RES;
            }
        }

        public override void OnLoadAsset()
        {
            base.OnLoadAsset();
            // The load is immediate, so the root exists as soon as this returns. The chosen name
            // is prefixed with Effect/.
            OnLoadFinished(string.Empty, IResFact.Inst().LoadAssetImmediately("Effect/" + res_name, true));
        }

        void OnLoadFinished(string name, AssetRef asset)
        {
            asset.AddRef();
            SetRoot(GameObject.Instantiate(asset.Asset, Vector3.zero, Quaternion.identity) as GameObject);
        }


        void ClearList()
        {
            saylist.Clear();
            dialogue_index = 0;
        }

        /// <summary>
        /// Replaces the dialogue with the story lines for this id and restarts at the first line.
        /// </summary>
        public void SetSessionID(int id)
        {
            ClearList();
            saylist = Formula_cs.GetStoryListByStoryId(id);
        }

        void FreshText()
        {
            // With an empty list, or an index past the end, no text is written.
            if (dialogue_index >= saylist.Count)
            {
                Logger.LogWarning(string.Empty);
                return;
            }    
            story_info_data text = saylist[dialogue_index];
            int text1 = saylist[dialogue_index].info_describe;
            // Both effect prefabs nest the label at root/root/state. The shown text comes from the
            // line's info_describe id, looked up through MLangMgr.
            if (res_name.Equals(BIG_RES) || res_name.Equals(SMALL_RES))
            {
                GetRoot().transform.Find("root/root/state").gameObject.GetComponent<UILabel>().text = MLangMgr.Inst().GetText(text1);
            }
            else
            {
                GetRoot().transform.Find("root/state").gameObject.GetComponent<UILabel>().text = MLangMgr.Inst().GetText(text1);
            }
        }


        void OnCloseAssistant(GameObject btnGo, Object obj, string command)
        {
            dialogue_index++;
            if (dialogue_index < saylist.Count)
            {
                FreshText();
            }
            else
            {
                ClearList();
                GUIFrameMgrFactory.GetInstance().Deactive(GetID(), true);
            }
        }



    }

}
