/*
 * Lists the player's owned hero cards so one can be chosen as the self-reinforcement, and shows
 * details and a 3D model for the hero being viewed. On activation the frame collects cards with
 * has_card == 1 into hasCard and sorts them. It moves the current reinforcement (ReinforceId) to
 * the front, builds one grid row per card, and shows the first card in the detail panel. Tapping a
 * row sends the chosen card id to the server. Only after the server returns OK are the row
 * highlights moved and ReinforceId updated. Row lookups depend on hasCard order matching the grid
 * order built in ReFreshHeroList.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Welvavex.Logic.UI.Frame;
using ZensaRix.Res;
using ZensaRix.UI;
using Welvavex.Logic.UData;
using ZensaRix.Db;
using ZensaRix.MLan;
using System.Linq.Expressions;
using ZensaRix.NetWork;
using ZensaRix.Event;
using ZensaRix.Util;
using Welvavex.Logic.UI;
using Welvavex.Logic.Audio;
using ZensaRix.Time;


public class SetReinforceFrame : ListFrameBase, TabContentFrameBase
{
	protected TabWidgets tabWidget;

    /// <summary>
    /// Instance of the currently shown 3D model. Only ClearHero destroys it.
    /// </summary>
    GameObject hero;
    /// <summary>
    /// Asset bundle that holds the current model. It is unloaded before another model loads and
    /// when the frame deactivates.
    /// </summary>
    string bundleName;
    public SetReinforceFrame(int id) : base(id)
    {
    }

    public override void OnInitOnce()
    {
        framePrefabFile = DefaultPrefabPth + "Layer_Background/Social/Friend_relief.prefab";
		base.OnInitOnce();
    }
    /// <summary>
    /// Card id of the current reinforcement, kept as the string form of card_id so it compares
    /// directly with button EventMsg values.
    /// </summary>
    public string ReinforceId;

    /// <summary>
    /// Role info of the hero in the detail panel. The ShowHero load callback reads it later for the
    /// model scale.
    /// </summary>
    ZensaRix.Db.role_info.role_info_data roleInfoData;
    /// <summary>
    /// Owned cards, in grid order. The list lives across activations, and Contains keeps a card
    /// from being added twice.
    /// </summary>
    List<Welvavex.Logic.UData.RoleData> hasCard = new List<RoleData>();
    public override void OnActive()
    {
        GUIEventMgr.funcs[(int)GUIFrameEventID.eReinforceList] += OnReinforceListSelect;
        // The method group binds to the three-argument SetReinforce overload, which sends the
        // server request.
        GUIEventMgr.funcs[(int)GUIFrameEventID.eReinforceSelect] += SetReinforce;
        base.OnActive();
        // Must run after base.OnActive, because the refresh reaches the frame's root and grid.
        ReFresh();
      
    }

    public override void OnDeactive()
    {
        GUIEventMgr.funcs[(int)GUIFrameEventID.eReinforceList] -= OnReinforceListSelect;
        GUIEventMgr.funcs[(int)GUIFrameEventID.eReinforceSelect] -= SetReinforce;
        // Unloads the bundle before destroying the hero so no model asset stays loaded once the
        // frame is hidden.
        DownloadManager.Instance.UnloadBundle(bundleName);
        ClearHero();
        base.OnDeactive();
    }

    public void SetTabBaseFrame(GUIFrame frame)
    {
    }
    public void SetWidget(TabWidgets aWidget)
    {
        tabWidget = aWidget;
    }

    #region Refresh Data

    //刷新人员界面
    public void ReFresh()
    {
        AchieveHasCardList();
     
        ReFreshHeroList();
        // Called with no id, so getReinforcebyId returns hasCard[0]. After ReFreshHeroList that is
        // the current reinforcement.
        ReFreshHero();
    }

    /// <summary>
    /// 取得拥有的英雄列表
    /// </summary>
    void AchieveHasCardList()
    {
        List<Welvavex.Logic.UData.RoleData> list = LocalUserData.GetInstance().roleDatas;
        for (int i = 0; i < list.Count; i++)
        {
            // Cards already collected are skipped. Any card not owned (has_card other than 1) is
            // left out.
            if (!hasCard.Contains(list[i]) && list[i].cardListData.has_card == 1)
            {
                hasCard.Add(list[i]);
            }        
        }
        // Sorts after every merge so the newly added cards take their ranked place.
        hasCard.Sort(SortByOther);
    }

    /// <summary>
    /// 设置资源区
    /// </summary>
    /// <param name="id">增援ID</param>
    private void SetReinforce(string id)
    {
        RoleData newRim = getReinforcebyId(id);
        
        // The row index comes from hasCard.IndexOf, so it is only valid while hasCard still
        // matches the grid that ReFreshHeroList built.
        GameObject newObj = GetItemByIndex(hasCard.IndexOf(newRim)).FindChild("theme_relief(Clone)").gameObject;

     
        // Uses the old ReinforceId, so callers must invoke this before assigning the new id. If
        // ReinforceId is empty, getReinforcebyId gives hasCard[0].
        RoleData preRim = getReinforcebyId(ReinforceId);
        GameObject preObj = GetItemByIndex(hasCard.IndexOf(preRim)).FindChild("theme_relief(Clone)").gameObject;

        // Clears the highlight and relief mark on the old row, then sets them on the new one, so
        // only one row is marked.
        preObj.transform.FindChild("background/Background2").gameObject.SetActive(false);
        preObj.transform.FindChild("relief").gameObject.SetActive(false);

        newObj.transform.FindChild("background/Background2").gameObject.SetActive(true);
        newObj.transform.FindChild("relief").gameObject.SetActive(true);
    }

    #region 刷新英雄列表
    /// <summary>
    /// 刷新英雄列表
    /// </summary>
    private void ReFreshHeroList()
    {
        ClearGrid();
        
        RoleData reinforce = getReinforcebyId(ReinforceId);

        // Stops the rebuild when no reinforcement is found, for example when hasCard is empty, and
        // leaves the grid cleared.
        if (!Logger.Assert(null!=reinforce,"RoleData :reinforce is not achieve ,send message fail "))
        {
            return;
        }
        // Remove followed by Insert(0) puts the reinforcement first without duplicating it.
        // Example: [A,B,C] with ReinforceId=C becomes [C,A,B].
        hasCard.Remove(reinforce);
        hasCard.Insert(0, reinforce);

        foreach (Welvavex.Logic.UData.RoleData rd in hasCard)
        {
            ReinforceData data = new ReinforceData();
            data.rd = rd;
            // Each row gets its own ReinforceData, so ReFreshHeroItem can recover the RoleData
            // when the row is drawn.
            AddItem(DefaultPrefabPth + "Layer_Background/Social/theme_relief.prefab", data, ReFreshHeroItem,  true);
        }

        CenterListerCamera();
    }
    /// <summary>
    /// Comparer that ranks higher force first. For example, forces 900 and 750 return -1, so the
    /// 900 card sorts ahead. Equal forces fall back to Formula_cs.SortRoleDatasByNormal.
    /// </summary>
    private int SortByOther(RoleData  a, RoleData b)
    {
        int indexA = Formula_cs.GetPlayerRoleDataForce(a);
        int indexB = Formula_cs.GetPlayerRoleDataForce(b);

        int aQuility = a.cardListData.quality;
        int bQuility = b.cardListData.quality;
        int aGrade = a.cardListData.grade;
        int bGrade = b.cardListData.grade;

        if (indexA > indexB)
        {
            return -1;
        }
        else if (indexA < indexB)
        {
            return 1;
        }
        return Formula_cs.SortRoleDatasByNormal(a, b);
    }

    /// <summary>
    /// 刷新单个英雄
    /// </summary>
    /// <param name="userData"></param>
    /// <param name="heroItem"></param>
    private void ReFreshHeroItem(GridContentUserData userData, GameObject heroItem)
    {
        ReinforceData data = (ReinforceData)userData;
        Welvavex.Logic.UData.RoleData rd = data.rd;
        if (!Logger.Assert(null != rd, "RoleData: rd is null"))
        {
            return;
        }
        

        // Clicking the row raises eReinforceSelect with this card id, which goes straight to the
        // server request in SetReinforce.
        heroItem.GetComponent<BtnMonoHandler>().EventMsg = rd.cardListData.card_id.ToString();
        heroItem.GetComponent<BtnMonoHandler>().eventID = GUIFrameEventID.eReinforceSelect;

        // Highlights only the row whose card id equals ReinforceId.
        heroItem.transform.FindChild("background/Background2").gameObject.SetActive(ReinforceId == rd.cardListData.card_id.ToString());
        heroItem.transform.FindChild("relief").gameObject.SetActive(ReinforceId == rd.cardListData.card_id.ToString());

        heroItem.transform.FindChild("level").gameObject.GetComponent<UILabel>().text = rd.cardListData.level.ToString();
        heroItem.transform.FindChild("name").gameObject.GetComponent<UILabel>().text = MLangMgr.Inst().GetText(rd.roleHeroInfo.nickname);
        heroItem.transform.FindChild("suitnum/level_Num").gameObject.GetComponent<UILabel>().text = Formula_cs.ConvertCardNumber(rd.cardInfoData.number);
        heroItem.transform.FindChild("Card/Portrait").gameObject.GetComponent<UISprite>().spriteName = Formula_cs.GetRoleInfo(rd.roleHeroInfo.id).icon_name + "_L";
        heroItem.transform.FindChild("suitnum/suit_icon_Up").gameObject.GetComponent<UISprite>().spriteName = CardUtils.ConvertSuits4id(rd.cardInfoData.suits);


        //更换星级、j级标注
        (heroItem.transform.Find("Card").GetComponent(typeof(CardAttrAttachPicMono)) as CardAttrAttachPicMono).SetInfo(rd.cardListData.level, rd.cardListData.star, rd.cardListData.quality,rd.cardListData.member_num,rd.cardListData.grade);
        (heroItem.transform.parent.parent.GetComponent( typeof( UIGrid ) ) as UIGrid).Reposition( );
    }
    #endregion

    #region 刷新当前英雄信息
    /// <summary>
    /// 刷新当前英雄信息
    /// </summary>
    /// <param name="id">选中id</param>
    private void ReFreshHero(string id = null)
    {
        // A null or empty id gives the first card in hasCard. An id that matches no card leaves
        // the panel unchanged.
        RoleData rd = getReinforcebyId(id);
        if (null == rd)
        {
            return;
        }
        GameObject go = GetRoot();
        if (!Logger.Assert(null != go, "Error :GetRoot() == null "))
        {
            return;
        }
        Transform btn=go.transform.FindChild("Button");
        if (btn != null && btn.gameObject != null && btn.gameObject.GetComponent<BtnMonoHandler>() != null)
        {
            btn.gameObject.GetComponent<BtnMonoHandler>().EventMsg = rd.cardListData.card_id.ToString();
        }
        // Hides the confirm Button when the shown hero is already the reinforcement.
        go.transform.FindChild("Button").gameObject.SetActive(!(ReinforceId == rd.cardListData.card_id.ToString()));

        ZensaRix.Db.card_info.card_info_data cardInfoData = null;

        int heroId = rd.cardListData.hero_id;
        // Stores the result in the field before ShowHero, because the model load callback scales
        // the model from it.
        roleInfoData = Formula_cs.GetRoleInfo(heroId);
        if (null == roleInfoData)
        {
            Logger.LogError("roleInfoData is null");
            return;
        }
        
       
        #region 处理3D模型
        // The model is requested before the card info check, so the model still loads even if the
        // card lookup below fails.
        ShowHero(roleInfoData.avatar_name);
        #endregion

            
        int cardId = rd.cardListData.card_id;
        cardInfoData = Formula_cs.GetCardInfo(cardId);

        if (null == cardInfoData)
        {
            Logger.LogError("cardInfoData is null");
            return;
        }
        go.transform.FindChild("left/army_info/suit_icon").gameObject.GetComponent<UISprite>().spriteName = CardUtils.ConvertSuits4id(cardInfoData.suits);
        go.transform.FindChild("left/army_info/suit_num").gameObject.GetComponent<UILabel>().text = Formula_cs.ConvertCardNumber(cardInfoData.number);

        go.transform.FindChild("left/army_info/hero_name1").gameObject.GetComponent<UILabel>().text = MLangMgr.Inst().GetText(roleInfoData.role_name);
        go.transform.FindChild("left/army_info/level_Num").gameObject.GetComponent<UILabel>().text = rd.cardListData.level.ToString();
        go.transform.FindChild("left/army_info/fight_text").gameObject.GetComponent<UILabel>().text = Formula_cs.GetPlayerRoleDataForce(rd).ToString();


        EquipUnderHandler hero_tyep = (root.transform.Find("left/army_info").GetComponent(typeof(EquipUnderHandler))) as EquipUnderHandler;
        if (null != hero_tyep)
        {
            hero_tyep.SetState(roleInfoData.soldiers_career);
        }
        go.transform.FindChild("left/army_info/jodName").gameObject.GetComponent<UILabel>().text = MLangMgr.Inst().GetText(Formula_cs.GetCareerName(roleInfoData.soldiers_career));
        go.transform.FindChild("left/army_info/Description1").gameObject.GetComponent<UILabel>().text =MLangMgr.Inst().GetText(roleInfoData.hero_des);
        go.transform.FindChild("left/army_info/Skill/Icon_under/Skill_Icon").GetComponent<UITextureWrap>().textureFileName = "UI/Textures/SkillIcon/" + Formula_cs.GetActiveSkillByID(roleInfoData.skill_id2).skill_icon;
        go.transform.FindChild("left/army_info/Skill/Icon_under/skill_lv_num").gameObject.GetComponent<UILabel>().text = MLangMgr.Inst().GetText(rd.cardListData.skill2_level);
        go.transform.FindChild("left/army_info/Skill/skill_name").gameObject.GetComponent<UILabel>().text = MLangMgr.Inst().GetText(Formula_cs.GetActiveSkillByID(roleInfoData.skill_id2).skill_name);
        ZensaRix.Db.skill_info.skill_info_data skillinfo = Formula_cs.GetSkillInfoByID(roleInfoData.skill_id2);
        // Picks the active-skill data that matches this card's skill2_level, and that data fills
        // the skill description text.
        ZensaRix.Db.skill_active_info_data_Extend activeSkill = Formula_cs.GetActiveSkillByDataAndStar(skillinfo, rd.cardListData.skill2_level);
        UILabel skilltext = go.transform.FindChild("left/army_info/Skill/skill_txt").gameObject.GetComponent<UILabel>();
        skilltext.text = MLangMgr.Inst().GetTextById(skillinfo.skill_des, activeSkill);

    }
    #endregion

    #endregion
    #region NetListener
    private void OnReinforceListSelect(GameObject go, UnityEngine.Object obj, string command)
    {

        // Only updates the detail panel. Nothing is sent to the server.
        ReFreshHero(command);
    }

    /// <summary>
    /// 设置增援目标
    /// </summary>
    /// <param name="go"></param>
    /// <param name="obj"></param>
    /// <param name="command"></param>
    private void SetReinforce(GameObject go, UnityEngine.Object obj, string command)
    {
        // Blocks input until the reply arrives. The reply callback removes the block whatever the
        // result code is.
        Welvavex.Logic.UI.UIUtil.BlockScreenForWaiting(true, Welvavex.Logic.Util.EEvent_WaitingBlockState.eDelayCard);

        // Looks up the card before sending, and the reply only updates the UI when this lookup
        // found it.
        RoleData reinforce = getReinforcebyId(command);

        CTSsetSelfReinforcement ctsMsg = new CTSsetSelfReinforcement();
        // int.Parse throws if command is not numeric.
        ctsMsg.Cid = int.Parse(command);

        SocketClient.ShareInstance().SendMsg(ctsMsg, (ht) =>
        {
            Welvavex.Logic.UI.UIUtil.BlockScreenForWaiting(false, Welvavex.Logic.Util.EEvent_WaitingBlockState.eDelayCard);

            STCsetSelfReinforcement data = new STCsetSelfReinforcement();
            data.Parse(ht);
            if (data.code == ErrorCode.OK)
            {
                if (reinforce != null)
                {
                    // The highlight swap runs before ReinforceId is assigned, because
                    // SetReinforce(string) reads the old id to find the previous row.
                    SetReinforce(command);
                    ReinforceId = command;
                    
                    GetRoot().transform.FindChild("Button").gameObject.SetActive(false);
                }
            }
            else
            {
                // On any non-OK code, the code is broadcast as a "nethint" event and the UI is
                // left unchanged.
                EventSystem.Instance().DispatchEvent("nethint", data.code);
            }
        });
        
    }
    #endregion

    #region private UIEvents

    /// <summary>
    /// A null or empty id returns the first owned card, or null if none is owned. Otherwise it
    /// returns the card whose card_id string equals id, or null.
    /// </summary>
    public RoleData getReinforcebyId(string id)
    {
        if (string.IsNullOrEmpty(id)&&hasCard.Count>0)
        {
            return hasCard[0];
        }
        foreach (Welvavex.Logic.UData.RoleData rd in hasCard)
        {
            if (rd.cardListData.card_id.ToString() == id)
            {
                return rd;
            }
        }
        return null;
    }



    #region 3D模型相关
    /// <summary>
    /// Does nothing when no model exists. Otherwise it destroys the model, then releases unused
    /// assets and forces a garbage collection.
    /// </summary>
    private void ClearHero()
    {
        if (null != hero)
        {
            GameObject.Destroy(hero);
            hero = null;
            Resources.UnloadUnusedAssets();
            System.GC.Collect ();
        }
    }

    private void ShowHero(string name)
    {
        // Frees the previous bundle and model before requesting the next one.
        DownloadManager.Instance.UnloadBundle(bundleName);
        ClearHero();

        bundleName = name;
        // Names without the _3D suffix are rebuilt from their second underscore segment, so the
        // name must contain an underscore. Example: "X_Knight" gives bundle "CH_Knight_3D".
        if (!name.EndsWith("_3D"))
        {
            string[] spStr = bundleName.Split('_');
            bundleName = "CH_" + spStr[1] + "_3D";
        }
        DownloadManager.Instance.LoadBundle(name, bundleName, delegate(string str, object obj)
        {
            // The frame may have been closed or rebuilt while loading, so the callback gives up if
            // the root or the mode anchor is gone.
            if (null == GetRoot())
                return;
            if (null == GetRoot().transform.FindChild("left/heroShow/mode"))
                return;

            var root = GetRoot().transform.FindChild("left/heroShow/mode").gameObject;
            Quaternion q = Quaternion.identity;
            q.eulerAngles = new Vector3(0, -160, 0);

            // Clears again so that a model from an earlier load, which finished first, does not
            // stay next to this one.
            ClearHero();
            hero = LGameObject.Instantiate(obj as UnityEngine.Object) as GameObject;

            // Removes any NavMeshAgent from the menu model.
            NavMeshAgent _NA = hero.GetComponent<NavMeshAgent>();
            if (null != _NA)
            {
                GameObject.Destroy(_NA);
            }

            // Parents the model under the anchor, then resets its position and rotation so the
            // anchor decides where it sits.
            hero.transform.parent = root.transform;
            float scale = roleInfoData.scale_factor_menu;
            hero.transform.localScale = new Vector3(scale, scale, scale);
            hero.transform.localPosition = Vector3.zero;
            hero.transform.localRotation = Quaternion.identity;

            hero.AddComponent("RoleAnimationMonoHandler");
            // Matches the model's render queue and layer to this frame's layer index.
            GameObjectExtension.SetRedererQAndLayer(hero,GetLayerIndex());
            

            hero.SetActive(true);
        });
    }
    #endregion

    #endregion

    /// <summary>
    /// Per-row payload that carries the RoleData into ReFreshHeroItem.
    /// </summary>
    private class ReinforceData : GridContentUserData
    {
        public RoleData rd;

    }
}
