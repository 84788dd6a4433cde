/*
 * Shows an assistant dialogue popup built from an effect prefab, and steps through a story's lines
 * one per close event. Callers choose the effect with SetHighRes or SetRes before OnLoadAsset
 * reads res_name, and choose the story with SetSessionID before OnActive, because OnActive shows
 * the current line at once. OnActive also subscribes to the close-assistant event. Each close
 * event advances dialogue_index, and when the list runs out the frame deactivates itself.
 * OnDeactive then fires the end callback and an event, and resets the effect choice, the click
 * flag and the list.
 */
using ZensaRix.Db;
using ZensaRix.Event;
using ZensaRix.MLan;
using ZensaRix.Res;
using ZensaRix.UI;
using Welvavex.Logic.Story;
using Welvavex.Logic.UData;
using Welvavex.Logic.Util;
using System.Collections.Generic;
using UnityEngine;

namespace Welvavex.Logic.UI.Frame
{
    public class AssistantPopUpFrame : GUIFrameDefaultImpl
    {

        private const string BIG_RES = "FX_UI_GuideEffect.prefab";
        private const string SMALL_RES = "FX_UI_GuideEffectSmall.prefab";
        private const string HIGH_RES = "FX_UI_GuideEffect002Small1.prefab";
        private int index = 0;

        //如果设置为点击时就关闭则点击时就结束对话
        private bool clickToDeactive = false;
        /// <summary>
        /// 获取设置点击时是否关闭界面的标志位
        /// </summary>
        public bool mClickToDeactive
        {
            get { return clickToDeactive; }
            set { clickToDeactive = value; }
        }
        /// <summary>
        /// 左下角对话的索引
        /// </summary>
        private int dialogue_index = 0;
        /// <summary>
        /// 对话的文字
        /// </summary>
        List<int> text_list = new List<int>();

        /// <summary>
        /// Picks the prefab that OnLoadAsset loads and the label path that FreshText writes to;
        /// OnDeactive puts it back to BIG_RES, so each opening uses the large effect unless it is
        /// set again.
        /// </summary>
        private string res_name = BIG_RES;

        /// <summary>
        /// 对话列表
        /// </summary>
        private List<story_info.story_info_data> saylist = new List<story_info.story_info_data>();
          
        public AssistantPopUpFrame(int id)
            : base(id)
        { }

        /// <summary>
        /// 设置对话文字
        /// </summary>
        /// <param name="textMutilangId"></param>
        public void SetText(int textMutilangId)
        {
            text_list.Clear();
            index = 0;
            text_list.Add(textMutilangId);
        }

        /// <summary>
        /// 设置对话文字
        /// </summary>
        /// <param name="text"></param>
        public void SetText(ref List<int> text)
        {
            text_list.Clear();
            index = 0;
            // The ids are copied one by one, so later changes to the caller's list do not reach
            // text_list.
            foreach (int item in text)
            {
                text_list.Add(item);
            }
        }

        //注册完成事件
        public override void OnActive()
        {
            base.OnActive();
            // Only z is forced to 0; x and y keep whatever local position the root already has.
            GetRoot().transform.localPosition = new Vector3(GetRoot().transform.localPosition.x, GetRoot().transform.localPosition.y, 0);
            // OnDeactive removes the same handler, so one activation and one deactivation leave
            // the event's delegate list as it was.
            GUIEventMgr.funcs[(int)GUIFrameEventID.eCloseAssistant] += OnCloseAssistant;
            // After SetSessionID, dialogue_index is 0, so the story's first line appears as soon
            // as the frame opens.
            FreshText();

        }

        //取消注册完成事件
        public override void OnDeactive()
        {
            GUIEventMgr.funcs[(int)GUIFrameEventID.eCloseAssistant] -= OnCloseAssistant;

            //发送小助手对话结束的回调
            if (DialogueSystemEventMgr.onAssistantDialogueEndCB != null)
            {
                // This runs only when a listener is set, and it runs before the frame event is
                // sent and before any state is reset.
                DialogueSystemEventMgr.onAssistantDialogueEndCB();
            }
            IEventFactory.GetInstance().SendEvent(new Event_AssistantFrameDeactive());
            // These resets make the next opening start from defaults: the large effect, no
            // close-on-click and an empty story.
            res_name = BIG_RES;
            clickToDeactive = false;
            ClearList();
            //清空数据
            base.OnDeactive();
        }

        public void SetHighRes()
        {
            // Besides loading a different prefab, this switches FreshText to the
            // "animroot/root/state" label, because that prefab's layout differs.
            res_name = HIGH_RES;
        }

        public void SetRes(bool big_one)
        {
            if (big_one)
            {
                this.res_name = BIG_RES;
            }
            else
            {
                this.res_name = BIG_RES;
            }
        }

        public override void OnLoadAsset()
        {
            base.OnLoadAsset();
            // The load is synchronous and its result goes straight to OnLoadFinished, so the root
            // exists when this returns; by default the path is "Effect/FX_UI_GuideEffect.prefab".
            OnLoadFinished(string.Empty, ZensaRix.Res.IResFact.Inst().LoadAssetImmediately(string.Format("Effect/{0}", this.res_name)));
        }

        private void OnLoadFinished(string name, AssetRef asset)
        {
            // The asset's reference count is raised before the prefab is instantiated at the
            // origin, and the instance becomes the frame root.
            asset.AddRef();
            GameObject go = Object.Instantiate(asset.Asset, Vector3.zero, Quaternion.identity) as GameObject;
            SetRoot(go);
        }

        /// <summary>
        /// 清除
        /// </summary>
        private void ClearList()
        {
            dialogue_index = 0;
            // SetSessionID never leaves saylist null, so this branch only logs; dialogue_index has
            // already been reset either way.
            if (saylist == null)
            {
                ZensaRix.Util.Logger.LogMsg("saylist null!!!");
                return;
            }
            saylist.Clear();
        }
        /// <summary>
        /// 设置对话
        /// </summary>
        /// <param name="id"></param>
        public void SetSessionID(int id)
        {
            // ClearList resets dialogue_index to 0, so a new story always starts at its first
            // line.
            ClearList();
            // A missing story list is replaced by an empty one, since FreshText and
            // OnCloseAssistant read saylist.Count.
            saylist = Formula_cs.GetStoryListByStoryId(id);
            if (saylist == null)
            {
                saylist = new List<story_info.story_info_data>();
                return;
            }
            Debug.LogWarning("Say List : " + saylist);
        }

        /// <summary>
        /// 刷新对话
        /// </summary>
        private void FreshText()
        {
            // For an empty story, or an index past the end, the label keeps whatever text it had
            // before.
            if (dialogue_index >= saylist.Count)
            {
                ZensaRix.Util.Logger.LogWarning(string.Empty);
                return;
            }

            story_info.story_info_data say = saylist[dialogue_index];
            // info_describe is a multi-language text id, which MLangMgr turns into the displayed
            // string.
            int say_text = saylist[dialogue_index].info_describe;
            
            if (res_name.Equals(HIGH_RES))
            {
                GetRoot().transform.FindChild("animroot/root/state").gameObject.GetComponent<UILabel>().text = MLangMgr.Inst().GetText(say_text);
            }
            else
            {
                GetRoot().transform.FindChild("root/root/state").gameObject.GetComponent<UILabel>().text = MLangMgr.Inst().GetText(say_text);
            }
        }



        /// <summary>
        /// 关闭对话
        /// </summary>
        /// <param name="btnGo"></param>
        /// <param name="obj"></param>
        /// <param name="command"></param>
        private void OnCloseAssistant(GameObject btnGo, Object obj, string command)
        {
            // With 3 lines, the first two closes show the lines at index 1 and 2; the third makes
            // the index 3, which is not below 3, so the story ends.
            dialogue_index++;
            if (dialogue_index < saylist.Count)
            {
                FreshText();
            }
            else
            {
                ClearList();
                //对话结束.
                GUIFrameMgrFactory.GetInstance().Deactive(GetID());
            }
        }



    }

}
