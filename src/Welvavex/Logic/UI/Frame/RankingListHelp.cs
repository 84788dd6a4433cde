/*
 * Shows a help panel with the player's current rank, highest rank and up to three reward amounts,
 * all read from LocalUserData.m_arenaRank. The prefab loads asynchronously, and OnLoadFinished
 * makes the instance the root. OnActive subscribes to the close event and fills the labels. The
 * fill logs and stops if the rank data or the root is missing. Closing clears the arena frame's
 * independentControl flag and goes back one frame.
 */
using UnityEngine;
using Welvavex.Logic.UData;
using ZensaRix.Res;
using ZensaRix.MLan;
using ZensaRix.Util;

namespace Welvavex.Logic.UI.Frame
{
    //通天塔的帮助
    public class RankingListHelp : ZensaRix.UI.GUIFrameDefaultImpl
    {
        public RankingListHelp(int id) : base(id) { }

        public override void OnActive()
        {
            base.OnActive();
            //注册事件
            ZensaRix.UI.GUIEventMgr.funcs[(int)ZensaRix.UI.GUIFrameEventID.eFormAnchorClose] += CloseHelpFrame;
            // If the asynchronous load has not set the root yet, this only logs and the labels
            // stay as they are in the prefab.
            RefHelpReward();

        }

        public override void OnDeactive()
        {
            base.OnDeactive();

            ZensaRix.UI.GUIEventMgr.funcs[(int)ZensaRix.UI.GUIFrameEventID.eFormAnchorClose] -= CloseHelpFrame;
        }

        //返回
        public void CloseHelpFrame(GameObject btnGo, Object obj, string command)
        {
            ArenaFrame temp = ZensaRix.UI.GUIFrameMgrFactory.GetInstance().GetFrame((int)ZensaRix.UI.GUIFrameID.eArenaFrame) as ArenaFrame;
            temp.independentControl = false;
            ZensaRix.UI.GUIFrameMgrFactory.GetInstance().BackFrame();
        }

        public override void OnLoadAsset()
        {
            base.OnLoadAsset();
            // The callback is passed by name, and that name matches the public OnLoadFinished
            // below.
            IResFact.Inst().LoadAssetAsync("UI/Prefab/Layer_Background/Rank/RankingListHelpFrame.prefab", this, "OnLoadFinished");
        }

        Transform GetPath(string path)
        {
            return GetRoot().transform.FindChild(path);
        }

        public void RefHelpReward()
        {
            // Both levels are checked, because the reward fields below are read from rankAward.
            if (LocalUserData.GetInstance().m_arenaRank == null ||
                LocalUserData.GetInstance().m_arenaRank.rankAward == null)
            {
                Logger.LogMsg("m_arenaRank Null !!!");
                return;
            }
            if (GetRoot() == null)
            {
                Logger.LogMsg("RankList Root Null !!!");
                return;
            }
            // The current rank is the one argument of multi-language text 60107.
            GetPath("main/GameObject/rank_keep_txt").GetComponent<UILabel>().text = MLangMgr.Inst().GetTextById(60107, new string[] {LocalUserData.GetInstance().m_arenaRank.rank.ToString()});
            GetPath("main/GameObject/rank_highest_num").GetComponent<UILabel>().text = LocalUserData.GetInstance().m_arenaRank.mr.ToString();
            // Reward slot 1 fills num2 and icon2, slot 2 fills num1 and icon1, and slot 3 fills
            // num3 and icon3. An empty award id only hides the icon; the number label is left
            // unchanged.
            if (!string.IsNullOrEmpty(LocalUserData.GetInstance().m_arenaRank.rankAward.awardID1))
            {
                GetPath("main/GameObject/num2").GetComponent<UILabel>().text = LocalUserData.GetInstance().m_arenaRank.rankAward.awardNum1.ToString();
                GetPath("main/GameObject/icon2").gameObject.SetActive(true);
            }
            else
            {
                GetPath("main/GameObject/icon2").gameObject.SetActive(false);
            }
            if (!string.IsNullOrEmpty(LocalUserData.GetInstance().m_arenaRank.rankAward.awardID2))
            {
                GetPath("main/GameObject/num1").GetComponent<UILabel>().text = LocalUserData.GetInstance().m_arenaRank.rankAward.awardNum2.ToString();
                GetPath("main/GameObject/icon1").gameObject.SetActive(true);
            }
            else
            {
                GetPath("main/GameObject/icon1").gameObject.SetActive(false);
            }
            if (!string.IsNullOrEmpty(LocalUserData.GetInstance().m_arenaRank.rankAward.awardID3))
            {
                GetPath("main/GameObject/num3").GetComponent<UILabel>().text = LocalUserData.GetInstance().m_arenaRank.rankAward.awardNum3.ToString();
                GetPath("main/GameObject/icon3").gameObject.SetActive(true);
            }
            else
            {
                GetPath("main/GameObject/icon3").gameObject.SetActive(false);
            }
        }

        public void OnLoadFinished(string name, AssetRef ass)
        {
            // The instance is created by InstantiateFrame and becomes the root that RefHelpReward
            // reads.
            GameObject go = InstantiateFrame(ass.Asset);
            SetRoot(go);
        }

        //android 返回键
        public override void CloseByAndroidBackBtn()
        {
            base.CloseByAndroidBackBtn();
            CloseHelpFrame(null, null, string.Empty);
        }
    }

}
