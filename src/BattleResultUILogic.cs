/*
 * Runs the battle-result reveal as a chain of steps. Callers first set the star count, missions,
 * gold and exp, then call FreshHarvest. Step 0 reveals one star per 500 ms timer tick, each with a
 * burst effect. Step 1 counts up the gold and exp labels, fills the item and hero slots, and sets
 * a timer for the longest count-up. Step 2 sends the OK-button event and resets the step counter.
 * UpdateStep stops the chain while SourceGo is null or inactive, and SetNewGold/SetNewExp must run
 * before step 1 because they look up the labels it animates.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using ZensaRix.Event;
using ZensaRix.Time;
using Welvavex.Logic.UI.Frame;
using Welvavex.Logic.UData;
using ZensaRix.Util;
public class BattleResultUILogic : MonoBehaviour
{
    /// <summary>
    /// Prefix of the reward slot paths under SourceGo's parent; ShowItems appends a 1-based index,
    /// so the first slot is "Item/Item1".
    /// </summary>
    public const string ITEM = "Item/Item";
    public GameObject resultGo;  
    /// <summary>
    /// SetStar caps the star count to this array's length, and the reveal step shows entries in
    /// index order.
    /// </summary>
    public GameObject[] stars;
    /// <summary>
    /// missionSuceed, missionFailed and missionsLabel are parallel: SetMissionComplete walks
    /// missionSuceed's length and uses the same index in the other two, so they must be at least as
    /// long.
    /// </summary>
    public GameObject[] missionSuceed;
    public GameObject[] missionFailed;
    public UILabel[] missionsLabel;

    /// <summary>
    /// Its children hold the Gold_Num and Exp_Num labels, and its parent holds the Item and hero
    /// slots; clearing it halts the step chain.
    /// </summary>
    public GameObject SourceGo;
    int starCount = 0; //星数
    /// <summary>
    /// Kept between timer ticks so each Step_ShowStar call reveals the next star; reset to 0 once
    /// the reveal ends.
    /// </summary>
    int curStarIndex = 0; //当前的星数
    int totalGold = 0; //金币总数
    int totalExp = 0; //经验总数量

    UILabel goldLabel = null; //金子Label
    UILabel expLabel = null; //经验Label

    /// <summary>
    /// -1 means not started; UpdateStep increments before switching, so its first call runs step 0.
    /// </summary>
    int curStep = -1; //current step

    /// <summary>
    /// clear current step
    /// </summary>
    public void Clear()
    {
        this.curStep = -1;
    }


    /// <summary>
    /// set star num
    /// </summary>
    /// <param name="x"></param>
    public void SetStar(int x)
    {
        // Only the upper bound is capped; a negative x is stored as is, and the reveal then shows
        // no stars because 0 < x is false.
        if (x > this.stars.Length)
        {//不可能有超过Max星
            x = this.stars.Length;
        }
        this.starCount = x;


        // All stars start hidden, even those beyond starCount, so the reveal step can turn them on
        // one by one.
        for (int i = 0, maxCount = this.stars.Length; i < maxCount; i++)
        {
            this.stars[i].SetActive(false);
        }
    }


    /// <summary>
    /// 设置任务完成状态
    /// </summary>
    /// <param name="missionStr"></param> 任务描述
    public void SetMissionComplete(string[] missionStr)
    {
        // Builds an all-false flag array sized by missionSuceed, so every mission shows as failed.
        int missionCount = this.missionSuceed.Length;
        bool[] aMission = new bool[missionCount];
        for (int i = 0; i < missionCount; i++)
        {
            aMission[i] = false;
        }

        this.SetMissionComplete(aMission, missionStr);
    }
    /// <summary>
    /// set mission complete
    /// </summary>
    /// <param name="aMission"></param>
    public void SetMissionComplete(bool[] aMission, string[] missionStr)
    {
        //设置任务完成状态
        for (int i = 0, maxCount = this.missionSuceed.Length; i < maxCount; i++)
        {
            // aMission and missionStr must have at least missionSuceed.Length entries, since each
            // is read at every index.
            if (aMission[i])
            {//mission succeed
                this.missionSuceed[i].SetActive(true);
                this.missionFailed[i].SetActive(false);
            }
            else
            {//mission failed
                this.missionSuceed[i].SetActive(false);
                this.missionFailed[i].SetActive(true);
            }

            this.missionsLabel[i].text = missionStr[i];
        }
    }


    /// <summary>
    /// show New Card info
    /// </summary>
    /// <param name="data"></param>
    public void SetNewCardInfo(ZensaRix.Db.role_level_info.role_level_info_data data)
    {
    }

    /// <summary>
    /// set new Gold
    /// </summary>
    /// <param name="x"></param>
    public void SetNewGold(int x)
    {
        // The total is kept even when SourceGo is null; the label is then not looked up, so the
        // award step cannot animate it.
        this.totalGold = x;
        if (null == this.SourceGo)
        {
            return;
        }

        // The label is reset to "0" so the later count-up starts from zero.
        this.goldLabel = this.SourceGo.transform.FindChild("Gold_Num").GetComponent<UILabel>();
        if (null != this.goldLabel)
        {
            this.goldLabel.text = "0";
        }
    }

    /// <summary>
    /// set new Exp
    /// </summary>
    /// <param name="x"></param>
    public void SetNewExp(int x)
    {
        this.totalExp = x;
        if (null == this.SourceGo)
        {
            return;
        }

        this.expLabel = this.SourceGo.transform.FindChild("Exp_Num").GetComponent<UILabel>();
        if (null != this.expLabel)
        {
            this.expLabel.text = "0";
        }
    }

    /// <summary>
    /// set equipCard
    /// </summary>
    /// <param name="equipId"></param>
    public void SetEquip(int equipId)
    {
    }


    /// <summary>
    /// 刷新领取奖励
    /// </summary>
    public void FreshHarvest()
    {
        // Forcing -1 makes the chain restart at step 0 even if an earlier run stopped midway.
        this.curStep = -1;
        //first step: show star
        this.UpdateStep();
    }

    #region 私有函数
    /// <summary>
    /// 更新步骤
    /// </summary>
    void UpdateStep()
    {
        // Returns before incrementing, so a blocked call leaves curStep unchanged.
        if (null == this.SourceGo || !this.SourceGo.activeInHierarchy)
        {
            return;
        }

        this.curStep++;
        switch (curStep)
        {
            case 0:
                Step_ShowStar();
                break;
            case 1:
                Step_IncreaseAward();
                break;
            case 2:
                // The bool is ignored; this sends the OK-button event.
                this.EnableBtn(true);
                // Back to -1, so another FreshHarvest starts the chain afresh.
                this.Clear();
                break;
            default:
                //do nothing
                break;
        }
    }

    void Step_ShowStar()
    {
        if (null == this.SourceGo)
        {
            Logger.LogWarning(" SourceGo is Null! ");
            return;
        }

        // Trace with starCount 3: stars 0, 1 and 2 appear at 0 ms, 500 ms and 1000 ms, and the
        // call at 1500 ms takes the else branch to step 1.
        if (this.curStarIndex < this.starCount)
        {
            if (null != this.stars[this.curStarIndex])
            {
                this.stars[this.curStarIndex].SetActive(true);
            }
            this.CreatBombEffect(this.stars[this.curStarIndex]);

            //0.5s later call next
            int timerid = -1;
            // Schedules this method again 500 ms later; the timer id is not kept, so the tick
            // cannot be cancelled here.
            TimerFactory.GetInstance().CreateAndStart(500, Step_ShowStar, out timerid, false, true, true);
            this.curStarIndex++;
        }
        else
        {
            // Reset so a later reveal begins again from the first star.
            this.curStarIndex = 0;
            //显示结束, goto next step
            this.UpdateStep();
        }

    }

    void CreatBombEffect(GameObject localGo)
    {
        if (null == localGo)
        {
            return;
        }

        // The effect is spawned at the origin and moved in the callback. The callback re-checks
        // localGo because the star may have been destroyed before the effect finished loading.
        Welvavex.Logic.EffectPlayCenter
            .GetInstance()
            .PlaySceneEffect("Effect/FX_UI_skill003.prefab",
            Vector3.zero,
            0f,
            (effectGo) =>
            {
                if (null == effectGo)
                {
                    return;
                }

                if (localGo == null)
                {
                    return;
                }

                //调整父子节点关系
                effectGo.transform.parent = localGo.transform.parent;

                //设置局部坐标
                effectGo.transform.localPosition = localGo.transform.localPosition;
                effectGo.transform.localScale = Vector3.one;
            }
            );
    }

    void Step_IncreaseAward()
    {
        // Longest label count-up in seconds; it sets how long to wait before step 2.
        float max_time = 0;
        if (null != this.goldLabel)
        {
            max_time = this.IncreaseLabel(this.goldLabel, this.totalGold);
        }
        if (null != this.expLabel)
        {
            float time = this.IncreaseLabel(this.expLabel, this.totalExp);
            if (time > max_time)
            {
                max_time = time;
            }
        }

        // With no count-up but a non-zero award, the chain jumps straight to step 2 and the item
        // and hero slots are not filled. With both totals zero, the slots are filled and step 2 is
        // scheduled after 0 ms.
        if (max_time <= 0f)
        {
            if (this.totalGold != 0 || this.totalExp != 0)
            {
                this.UpdateStep();
                return;
            }
        }

        //加载Item Card
        this.ShowItems();
        this.ShowHeros();
        //调用下一步
        int timerid = 0;
        // Seconds to milliseconds, e.g. 1.5 s gives a 1500 ms delay before UpdateStep runs step 2.
        TimerFactory.GetInstance().CreateAndStart((int)(max_time * 1000), this.UpdateStep, out timerid, false, true, true);
    }
    void ShowItems()
    {
        // Slot names are 1-based: Item1, Item2 and so on.
        int itemIndex = 1;
        Logger.LogMsg("items.Count : " + LocalUserData.GetInstance().items.Count.ToString());
        if (SourceGo == null)
        {
            Logger.LogMsg("SourceGo NULL");
            return;
        }
        // With no reward items, the whole Item container beside SourceGo is hidden.
        if (0 >= LocalUserData.GetInstance().items.Count)
        {
            Transform itemsRoot = SourceGo.transform.parent.Find("Item");
            if (null != itemsRoot)
            {
                itemsRoot.gameObject.SetActive(false);
            }
        }
        else
        {
            GameObject victoryItemGo;
            if (SourceGo.transform.parent == null)
            {
                Logger.LogMsg("SourceGo.transform.parent NULL");
                return;
            }
            foreach (ZensaRix.NetWork.itemInfo victoryItemInfo in LocalUserData.GetInstance().items)
            {
                // A missing slot skips the item without advancing itemIndex, so later items look
                // for the same slot name. If Item2 is absent, the second item and every one after
                // it are skipped.
                if (null == SourceGo.transform.parent.Find(ITEM + itemIndex.ToString()))
                {
                    continue;
                }
                else
                {
                    victoryItemGo = SourceGo.transform.parent.Find(ITEM + itemIndex.ToString()).gameObject;
                    ShowItem(victoryItemInfo, victoryItemGo);
                    itemIndex++;
                }
            }
        }
    }
    void ShowHeros()
    {
        // Hero slots sit under a "hero" child of SourceGo's parent; without it no heroes are
        // shown.
        Transform heroroot = SourceGo.transform.parent.Find("hero");

        if (heroroot != null)
        {
            int grid_hero_count = BattleData.GetInstance().hero_cache_data.Count;
            // There are exactly five buttons, Button1 to Button5. Slots past the cached hero count
            // are hidden, and heroes beyond the fifth are not shown.
            for (int i = 0; i < 5; i++)
            {
                Transform hero_btn = heroroot.Find("Button" + (i + 1).ToString());
                if (i >= grid_hero_count)
                {
                    hero_btn.gameObject.SetActive(false);
                    continue;
                }
                hero_btn.gameObject.SetActive(true);

                HeroCacheData hero_card_data = BattleData.GetInstance().hero_cache_data[i];

                // Every hero gets the same pve_end_card_exp gain.
                ShowHero(hero_card_data, BattleData.GetInstance().pve_end_card_exp, hero_btn);
            }
        }
    }

    void ShowHero(HeroCacheData data, int exp_num, Transform root)
    {

        // The gained exp counts up on this label; its duration is not added to the step wait.
        UILabel exp_label = root.Find("AddExp/expNum").gameObject.GetComponent<UILabel>();
        this.IncreaseLabel(exp_label, exp_num);

        root.Find("suit/num").gameObject.GetComponent<UILabel>().text = Formula_cs.ConvertCardNumber(data.rd.cardInfoData.number);
        root.Find("suit/suit").gameObject.GetComponent<UISprite>().spriteName = CardUtils.ConvertSuits4id(data.rd.cardInfoData.suits);

        CardAttrAttachPicMono heroattr = ((root.transform.Find("Hero")).GetComponent(typeof(CardAttrAttachPicMono))) as CardAttrAttachPicMono;

        heroattr.SetInfo(data.rd.cardListData.level, data.rd.cardListData.star, data.rd.cardListData.quality, data.rd.cardListData.member_num, data.rd.cardListData.grade);


        
        UISprite heroIcon = ((root.transform.Find("Hero/Icon/Army")).GetComponent("UISprite") as UISprite);
        heroIcon.spriteName = data.rd.roleHeroInfo.icon_name + "_L";

        // Fraction of the current level's bar already filled before the battle.
        float cur_perc = data.exp / (float)Formula_cs.GetHeroLevelUpExp(data.level);

        UISliderMonoHandler heroSlider = root.transform.Find("Blood").gameObject.GetComponent<UISliderMonoHandler>();
        
        // Segments for the slider, in order: the starting fill, then one entry per level crossed,
        // then the final fill.
        List<float> value_list = new List<float>();
        value_list.Clear();
        value_list.Add(cur_perc);
        // Exp measured from the start of the current level, including the battle gain.
        int left_exp = data.exp + BattleData.GetInstance().pve_end_card_exp;

        int cur_level = data.level;
        int index =1;
        while (true)
        {

            int need_exp = Formula_cs.GetHeroLevelUpExp(cur_level);
            // Strictly greater, so landing exactly on a level's requirement adds no level and ends
            // with a full 1.0 segment. Trace: need 100, exp 40, gain 150 gives [0.4, 0.6, 0.9] if
            // the next level also needs 100.
            if (left_exp > need_exp)
            {
                if(index == 1)
                {
                    // The first level-up segment is the part of the bar still empty at the start;
                    // later level-ups each fill a whole bar.
                    float add = 1.0f -value_list[0];
                    value_list.Add(add);
                }
                else
                {
                    value_list.Add(1.0f);
                }
                left_exp -= need_exp;
                
            }
            else
            {
                value_list.Add(left_exp / (float)need_exp);
                break;
            }
            cur_level += 1;
            index += 1;
        }
        heroSlider.value_list = value_list;
        heroSlider.Refresh();
    }

    /// <summary>
    /// show one item
    /// </summary>
    /// <param name="aItemInfo"></param>
    /// <param name="root"></param>
    public static GameObject ShowItem( ZensaRix.NetWork.itemInfo aItemInfo, GameObject root)
    {
        GameObject itemGo = null;
        Formula_cs.GetItemDataByID(aItemInfo.item_id,
            (obj) =>
            {
                ZensaRix.Db.all_cards_info.all_cards_info_data data = obj as ZensaRix.Db.all_cards_info.all_cards_info_data;
                // card_type 1, 2 and 3 build hero, soul and soldier cards; any other value builds
                // nothing and leaves itemGo null.
                switch (data.card_type)
                {
                    case 1: //hero
                        itemGo = UICommonUtil.MakeHeroCard(data, root);
                        // The hero card builder takes no count, so the amount is written into the
                        // card's Label child afterwards.
                        UILabel labelComp1 = (((itemGo.transform.FindChild("Label")).GetComponent(typeof(UILabel))) as UILabel);
                        labelComp1.text = aItemInfo.num.ToString();
                        break;
                    case 2: //soul
                        itemGo = UICommonUtil.MakeSoulCard(data, aItemInfo.num, root, true);
                        break;
                    case 3: //soldier
                        itemGo = UICommonUtil.MakeSoldierCard(data, aItemInfo.num, root, false, true);
                        break;
                    default:
                        break;
                }
            },
            (obj) =>
            {
                // The card is built from a copy with num 0 and type 5; the real amount is written
                // into the Label child afterwards.
                ZensaRix.NetWork.itemInfo tmp = new ZensaRix.NetWork.itemInfo();
                tmp.item_id = aItemInfo.item_id;
                tmp.num = 0;
                tmp.type = 5;
                itemGo = UICommonUtil.MakeEquipCardSquare(tmp, root);
                UILabel labelComp = ((itemGo.transform.FindChild("Label")).GetComponent(typeof(UILabel))) as UILabel;
                labelComp.text = aItemInfo.num.ToString();
            },
            (obj) =>
            {
                // Runes take the count directly; the scale is reset to one after creation.
                itemGo = UICommonUtil.MakeRuneSquareCard(aItemInfo.item_id, aItemInfo.num, root, true);
                itemGo.transform.localScale = Vector3.one;
            },
            (obj) => //equip fragment
            {
                // Same pattern as the equip branch: a type 5 copy with num 0, then the amount
                // written to the Label.
                ZensaRix.NetWork.itemInfo tmp = new ZensaRix.NetWork.itemInfo();
                tmp.item_id = aItemInfo.item_id;
                tmp.num = 0;
                tmp.type = 5;
                itemGo = UICommonUtil.MakeEquipFragSquare(tmp, root);
                UILabel labelComp = ((itemGo.transform.FindChild("Label")).GetComponent(typeof(UILabel))) as UILabel;
                labelComp.text = aItemInfo.num.ToString();
            },
            (obj) => //item
            {
                // Here the copy keeps the real num and uses type 7, and the Label is still set to
                // the amount.
                ZensaRix.NetWork.itemInfo tmp = new ZensaRix.NetWork.itemInfo();
                tmp.item_id = aItemInfo.item_id;
                tmp.num = aItemInfo.num;
                tmp.type = 7;
                itemGo = UICommonUtil.MakeItemSquare(tmp, root);
                UILabel labelComp = ((itemGo.transform.FindChild("Label")).GetComponent(typeof(UILabel))) as UILabel;
                labelComp.text = aItemInfo.num.ToString();
            },
            (obj) => //feature material
            {
                // Material cards use type 15 here and type 16 in the next branch; both go through
                // MakeMaterialSquare.
                ZensaRix.NetWork.itemInfo tmp = new ZensaRix.NetWork.itemInfo();
                tmp.item_id = aItemInfo.item_id;
                tmp.num = aItemInfo.num;
                tmp.type = 15;
                itemGo = UICommonUtil.MakeMaterialSquare(tmp, root);
                UILabel labelComp = ((itemGo.transform.FindChild("Label")).GetComponent(typeof(UILabel))) as UILabel;
                labelComp.text = aItemInfo.num.ToString();
            },
            (obj) => //tri material
            {
                ZensaRix.NetWork.itemInfo tmp = new ZensaRix.NetWork.itemInfo();
                tmp.item_id = aItemInfo.item_id;
                tmp.num = aItemInfo.num;
                tmp.type = 16;
                itemGo = UICommonUtil.MakeMaterialSquare(tmp, root);
                UILabel labelComp = ((itemGo.transform.FindChild("Label")).GetComponent(typeof(UILabel))) as UILabel;
                labelComp.text = aItemInfo.num.ToString();
            },
            null
            );
        return itemGo;
    }
    /// <summary>
    /// IncreaseLabel
    /// </summary>
    /// <param name="aLabel"></param>
    /// <param name="aAward"></param>
    /// <returns>returns the dance time</returns>
    float IncreaseLabel(UILabel aLabel, int award)
    {
        // A null label yields 0 s, so it never lengthens the wait before the next step.
        if (null == aLabel)
        {
            return 0f;
        }

        // The returned duration is read as seconds: Step_IncreaseAward multiplies it by 1000 for
        // the timer.
        return Formula_cs.SetLabelDance(aLabel, award);
    }

    /// <summary>
    /// 使能OK button
    /// </summary>
    /// <param name="b"></param>
    void EnableBtn(bool b)
    {
        // The flag is ignored; both overloads send the same event.
        this.EnableBtn();
    }
    void EnableBtn()
    {
        // The event is sent through IEventFactory; this class does not touch the button itself.
        Welvavex.Logic.Util.Event_BattleWinOkButtonEnable e = new Welvavex.Logic.Util.Event_BattleWinOkButtonEnable();
        IEventFactory.GetInstance().SendEvent(e);
    }

    /// <summary>
    /// 隐藏UI, 删除内部的挂载
    /// </summary>
    void Disable()
    {
        // With SourceGo null, UpdateStep stops the chain, and a pending star tick only logs a
        // warning.
        this.SourceGo = null;
    }
    void OnDestroy()
    {
        // Clearing the reference also ends any step chain whose timer fires after destruction.
        this.SourceGo = null;
    }
    #endregion




}
