/*
 * Shows the player's best arena record. OnLoadAsset starts an asynchronous load of the panel
 * prefab, and OnLoadFinished instantiates it and sets it as the root. OnActive registers the close
 * handler and fills the labels from LocalUserData through GetPath, so the root must already be set
 * when the frame becomes active. OnDeactive removes the handler, keeping one subscription per
 * activation.
 */
using UnityEngine;
using ZensaRix.Res;
using Welvavex.Logic.UData;
using ZensaRix.MLan;

namespace Welvavex.Logic.UI.Frame
{
    //通天塔的最高记录
    public class HighHistory : ZensaRix.UI.GUIFrameDefaultImpl
    {
        public HighHistory(int id) : base(id) { }

        public override void OnActive()
        {
            base.OnActive();
            //注册事件
            ZensaRix.UI.GUIEventMgr.funcs[(int)ZensaRix.UI.GUIFrameEventID.eArenaHighestClose] += CloseHistoryFrame;

            //刷新界面
            ReFreshHistory();
        }

        public override void OnDeactive()
        {
            base.OnDeactive();

            ZensaRix.UI.GUIEventMgr.funcs[(int)ZensaRix.UI.GUIFrameEventID.eArenaHighestClose] -= CloseHistoryFrame;
        }

        public override void OnLoadAsset()
        {
            base.OnLoadAsset();
            // The last argument names the method on this frame that receives the asset, so
            // renaming OnLoadFinished means changing this string.
            IResFact.Inst().LoadAssetAsync("UI/Prefab/Layer_Background/Rank/RankingHighestFrame.prefab", this, "OnLoadFinished");
        }

        public void CloseHistoryFrame(GameObject btnGo, Object obj, string command)
        {
            // Closing goes back through the frame manager's history rather than deactivating this
            // frame by its ID.
            ZensaRix.UI.GUIFrameMgrFactory.GetInstance().BackFrame();
        }

        public void OnLoadFinished(string name, AssetRef ass)
        {
            // The root is created at the world origin and attached through SetRoot, which
            // ReFreshHistory's GetPath relies on.
            GameObject go = Object.Instantiate(ass.Asset, Vector3.zero, Quaternion.identity) as GameObject;
            SetRoot(go);
        }
        //刷新界面
        public void ReFreshHistory()
        {
            // Opening this view resets newMr to zero before the labels are filled.
            LocalUserData.GetInstance().m_arenaHistory.newMr = 0;
            GetPath("Window/num1").GetComponent<UILabel>().text = LocalUserData.GetInstance().m_arenaHistory.awardNum.ToString();
            // Text 60106 takes the mrc value as its single format argument.
            GetPath("Window/rank_up_num").GetComponent<UILabel>().text = MLangMgr.Inst().GetTextById(60106, new string[] { LocalUserData.GetInstance().m_arenaHistory.mrc.ToString() });
            // The current rank and the highest rank come from m_arenaRank, while the two labels
            // above come from m_arenaHistory.
            GetPath("Window/rank_now_num").GetComponent<UILabel>().text = LocalUserData.GetInstance().m_arenaRank.rank.ToString();
            GetPath("Window/rank_highest_num").GetComponent<UILabel>().text = LocalUserData.GetInstance().m_arenaRank.mr.ToString();
        }

        Transform GetPath(string path)
        {
            // FindChild returns null for a path the prefab lacks, and the callers then fail on
            // GetComponent.
            return GetRoot().transform.FindChild(path);
        }
    }

}
