/*
 * Shows the last world boss fight report: fight duration, up to ten damage-ranking rows, the
 * last-hit player and each slot's rewards for that fight's weekday. The prefab is loaded and
 * instantiated first, which also records the ranking block's original position. Each activation
 * then hooks the back event and rebuilds the view from the report held on the local user data. If
 * there is no ranking, only a "no report" label is shown. Deactivation unhooks the back event, and
 * release drops the asset reference taken at load.
 */
using UnityEngine;
using Welvavex.Logic.UData;
using ZensaRix.UI;
using ZensaRix.Res;
using ZensaRix.Event;
using ZensaRix.MLan;
using ZensaRix.NetWork;
using System.Collections.Generic;
using ZensaRix.Util;
using ZensaRix.Time;
using ZensaRix.Db;

namespace Welvavex.Logic.UI.Frame
{	
public class WorldBossReportFrame : GUIFrameDefaultImpl
{
    private AssetRef frameAsset;
    private Welvavex.Logic.UData.GActData.GameActData mData;
    private string prefabPath = "UI/Prefab/Layer_Background/WorldBossReport.prefab";
    private const int MaxPlayerNum = 10;
    private Vector3 rankOriginPos;

    public WorldBossReportFrame(int id) : base(id) { }
	
	public override void OnActive()
    {
        base.OnActive();
        // This subscription is paired with the unsubscription in OnDeactive, so FormBack stays
        // attached only while the frame is active.
        GUIEventMgr.funcs[(uint)GUIFrameEventID.eFrame_Back] += FormBack;
		
		InitFrame();
    }
    public override void OnDeactive()
    {
        base.OnDeactive();
        GUIEventMgr.funcs[(uint)GUIFrameEventID.eFrame_Back] -= FormBack;
    }
    private void InitFrame()
    {
        // Every exit before the label setup leaves the frame showing whatever the prefab or a
        // previous activation left behind.
        mData = LocalUserData.GetInstance().GameActInstance;
        if(mData == null)
	    {
		    return ;
	    }

        if(mData.WorldBossReportData == null)
	    {
		    return ;
	    }

        STClastBossFightLog data = mData.WorldBossReportData;
	
	    if(data == null)
	    {
		    return ;
	    }

        if(GetRoot() == null)
        {
            return;
        }
	
	    UILabel noReport = GetRoot().transform.FindChild("right/NoReport").GetComponent<UILabel>();
        noReport.text = MLangMgr.Inst().GetText(101364);
        // Starts from the "has data" layout: the label is hidden, and the time and content are
        // shown. The empty-ranking branch below flips all three.
        noReport.gameObject.SetActive(false);
        UILabel time = GetRoot().transform.FindChild("bk/time").GetComponent<UILabel>();
        time.text = mData.GetTime(data.Duration);
        time.gameObject.SetActive(true);
        GetRoot().transform.FindChild("right/ContentPanel").gameObject.SetActive(true);

	    if(data.DamageRank == null || data.DamageRank.Count == 0)
	    {
		    GetRoot().transform.FindChild("right/ContentPanel").gameObject.SetActive(false);
            noReport.gameObject.SetActive(true);
            time.gameObject.SetActive(false);
		    return ;
	    }
	    // The loop walks the whole list, but entries from index 10 onward are skipped. The row
	    // node is picked by the entry's rank, not by its index, so rank 3 fills
	    // ".../damage_rank/player3".
	    for(int i = 0; i < data.DamageRank.Count; i ++)
	    {
            if(i >= MaxPlayerNum)
            {
                continue;
            }
            bossRank rankInfo = data.DamageRank[i];
            GetRoot().transform.FindChild("right/ContentPanel/Text/damage_rank/player" + rankInfo.rank).gameObject.SetActive(true);
            GetRoot().transform.FindChild("right/ContentPanel/Text/damage_rank/player" + rankInfo.rank + "/name").GetComponent<UILabel>().text = rankInfo.rankInfo.playerName;
            GetRoot().transform.FindChild("right/ContentPanel/Text/damage_rank/player" + rankInfo.rank + "/damage").GetComponent<UILabel>().text = mData.GetdamagePersent(rankInfo.rankInfo.damage, data.Boss_hp);
            GetRoot().transform.FindChild("right/ContentPanel/Text/damage_rank/player" + rankInfo.rank + "/rank").GetComponent<UILabel>().text = rankInfo.rank.ToString();
	    }

	    if(data.Killer != null)
	    {
            // Moves the ranking block back to the position captured at load. An earlier activation
            // without a killer may have moved it up.
            GetRoot().transform.FindChild("right/ContentPanel/Text/damage_rank").localPosition = rankOriginPos;
            GetRoot().transform.FindChild("right/ContentPanel/Text/last_attack").gameObject.SetActive(true);
            GetRoot().transform.FindChild("right/ContentPanel/Text/last_attack/damage").GetComponent<UILabel>().text = data.Killer.damage.ToString();
            GetRoot().transform.FindChild("right/ContentPanel/Text/last_attack/name").GetComponent<UILabel>().text = data.Killer.playerName;
	    }
	    else
	    {
            // With no last-hit player, the ranking block takes over the hidden last-attack block's
            // position, so no gap is left.
            GetRoot().transform.FindChild("right/ContentPanel/Text/damage_rank").localPosition = GetRoot().transform.FindChild("right/ContentPanel/Text/last_attack").localPosition;
            GetRoot().transform.FindChild("right/ContentPanel/Text/last_attack").gameObject.SetActive(false);
	    }
        // Stores the report's weekday on the shared data, then looks up that day's reward table.
        mData.WeekDay = data.Week;
        List<boss_reward_info.boss_reward_info_data> infoList = Formula_cs.GetRewardByDay(data.Week);

        for(int i = 0 ; i < infoList.Count; ++i)
	    {
		    boss_reward_info.boss_reward_info_data info = infoList[i];
		
            string path = string.Empty;
            // Maps a reward row to a UI slot: -1 is the last-attack block and positive values are
            // ranking rows. -2 and -3 leave the path empty, so those rows draw nothing.
            switch(info.boss_rank)
            {
                case -1:
                    path = "right/ContentPanel/Text/last_attack/";
                    break;
                case -2://贡献第一在模板里没有

                    break;
                case -3://血量第一伤害为零，S服模板也没有

                    break;
                default:
                    path = "right/ContentPanel/Text/damage_rank/player" + info.boss_rank.ToString() + "/";
                    break;
            }
            

            if(path != string.Empty)
            {
                EIDType type;
                type = Formula_cs.GetIdType(info.item1);
                // Each of the two reward icons is drawn only when its item id resolves to a known
                // type. Otherwise that icon keeps its prefab state.
                if(type != EIDType.eNone)
                {
                    UICommonUtil.DrawGiftByType(type, info.item1, info.num1, GetRoot().transform.FindChild(path + "reward1_icon").gameObject);
                }
                type = Formula_cs.GetIdType(info.item2);
                if(type != EIDType.eNone)
                {
                    UICommonUtil.DrawGiftByType(type, info.item2, info.num2, GetRoot().transform.FindChild(path + "reward2_icon").gameObject);
                }
    		
	        }
        }
    }

    public override void OnLoadAsset()
    {
        base.OnLoadAsset();
         // Loads the prefab synchronously and hands it straight to the completion handler with an
         // empty name.
         OnLoadFinished("", IResFact.Inst().LoadAssetImmediately(prefabPath, true));	
    }
    private void OnLoadFinished(string name, AssetRef asset)
    {
        frameAsset = asset;
        // Takes a reference on the asset. OnRelease gives it back.
        frameAsset.AddRef();
        GameObject frackObj = InstantiateFrame(asset.Asset);       
        SetRoot(frackObj);
        // Keeps the ranking block's designed position so InitFrame can restore it after shifting
        // it.
        rankOriginPos = frackObj.transform.FindChild("right/ContentPanel/Text/damage_rank").localPosition;
    }

    public override void OnRelease()
    {
        base.OnRelease();

        if(frameAsset != null)
        {
            frameAsset.Release();
            frameAsset = null;
        }
    }

    //返回前一页
    public void FormBack(GameObject go, UnityEngine.Object obj, string command)
    {        
        GUIFrameMgrFactory.GetInstance().BackFrame();
    }
    public override void CloseByAndroidBackBtn()
    {
        base.CloseByAndroidBackBtn();
        // The hardware back button follows the same path as the frame's back event, returning to
        // the previous frame.
        FormBack(null, null, string.Empty);
    }
}
}
