/*
 * Fills an equipment card's UI widgets from an EquipData. Assign mData, and optionally
 * mNextLvData, then call FreshCard, which sets each wired widget from the item's info, network and
 * list data and ends by calling FreshPro for the stat rows. Awake must have run first, because it
 * builds the ordered stat field list and the field-to-alias map that GetProStrAndValue uses to
 * read stats from equip_List by reflection, keeping non-zero ones up to MaxProCount. FreshPro
 * hides every stat widget, then reveals one row per collected stat and fills the matching
 * next-level row when HasNextLvData holds. Widgets left unassigned are skipped.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using ZensaRix.Time;
using UnityEngine;
using ZensaRix.Util;
using ZensaRix.Event;
using Welvavex.Logic.UData;
using ZensaRix.Db;
using ZensaRix.MLan;
using ZensaRix.UI;
using ZensaRix.Res;
using Welvavex.Logic.Role;
using Welvavex.Logic.Role.CoDef;
using Welvavex.Logic.UI.Frame;

public class EquipCardMono : MonoBehaviour
{
    // Where the shown EquipData came from (its itemType).
    public enum StateFrom { eFromItemInfo = 0 }
	/// <summary>
	/// 装备属性显示数目
	/// </summary>
    private const int MaxProCount = 4;
	
	/// <summary>
	/// 数据
	/// </summary>
    private EquipData data;
    /// <summary>
    /// Optional; while it is null, FreshPro leaves every next-level stat row hidden.
    /// </summary>
    private EquipData nextLvData;
	
	/// <summary>
	/// 图标
	/// </summary>
    public UISprite       equipIcon;
	
	/// <summary>
	/// 当前级别
	/// </summary>
    public UILabel        levelNum;
	
	/// <summary>
	/// 下一级级别
	/// </summary>
    public UILabel        nextLvNum;
	
	/// <summary>
	/// 强化花费
	/// </summary>
    public UILabel        strengthCost;
	
	/// <summary>
	/// 装备位置(武器，衣服，鞋子……)
	/// </summary>
    public UISprite       signSp;
	
	/// <summary>
	/// 装备名
	/// </summary>
    public UILabel        equipName;
	
	/// <summary>
	/// sign_Tos[4]个，装备属性"->"标记
	/// </summary>
    public GameObject[]   sign_Tos;
	
	/// <summary>
	/// 属性Label:proLabel[0] proLabel[1] proLabel[2] proLabel[3]
	/// </summary>
    public UILabel[]      proLabel;
	
	/// <summary>
	/// 属性数值:proPro[0] proPro[1] proPro[2] proPro[3]
	/// </summary>
    public UILabel[]      proPro;
	
	/// <summary>
	/// 升级后属性Label
	/// </summary>
    public UILabel[]      nextLvProLabel;
	
	/// <summary>
	/// 升级后属性数值
	/// </summary>
    public UILabel[]      nextLvProPro;
	
	/// <summary>
	/// 强化花费
	/// </summary>
    public UILabel        strengConsump;
	
	/// <summary>
	/// 金币
	/// </summary>
    public UILabel        gold;
    
	/// <summary>
	/// -1 means no role in roleDatasDic matches the equipment's cid; otherwise it holds that role's
	/// nickname value, which FreshCard passes to MLangMgr.GetText.
	/// </summary>
	private int cardName = -1;
	
	/// <summary>
	/// 穿着此装备的名字
	/// </summary>
    public GameObject     userName;
	
	/// <summary>
	/// 描述
	/// </summary>
    public UILabel        equipDesc;
	
    /// <summary>
    /// Expected to have children named star1, star2 and star3, which FreshCard looks up by name.
    /// </summary>
    public GameObject     star;
	
	/// <summary>
	/// 底图
	/// </summary>
    public BgUISpriteHelper    equipUnder;
    /// <summary>
    /// Tinted with the same quality as equipUnder.
    /// </summary>
    public BgUISpriteHelper    equipUnderBk;
    /// <summary>
    /// Shown and hidden together with userName.
    /// </summary>
    public GameObject     equipFlag;

    /// <summary>
    /// 属性名字--->>语言别名
    /// </summary>
    private Dictionary<string, string> fieldToLang;
    /// <summary>
    /// 属性名集合，
    /// </summary>
    private List<string> fieldNames;

    /// <summary>
    /// The order of fieldNames sets the display order and, when more than four stats are non-zero,
    /// which ones are kept. Each name must be a public field of equip_List's type, because
    /// GetProStrAndValue uses the reflection result without a null check. Each name must also be a
    /// key of fieldToLang, or it is asserted and skipped.
    /// </summary>
    private void Awake()
    {
        fieldNames = new List<string>();
        //物攻
        fieldNames.Add("ph_atk");
        //法攻
        fieldNames.Add("mg_atk");
        //物防
        fieldNames.Add("ph_def");
        //法防
        fieldNames.Add("mg_def");
        //hp
        fieldNames.Add("hp");
        //物攻增幅
        fieldNames.Add("ph_atk_enhance");
        //法攻增幅
        fieldNames.Add("mg_atk_enhance");
        //物防增幅
        fieldNames.Add("ph_def_enhance");
        //法防增幅
        fieldNames.Add("mg_def_enhance");
        //hp增幅
        fieldNames.Add("hp_enhance");
        //技能增幅
        fieldNames.Add("skill_enhance");

        // Every name maps to an identical alias, which GetTextByAlias in FreshPro turns into
        // display text.
        fieldToLang = new Dictionary<string, string>();
        //物攻
        fieldToLang.Add("ph_atk", "ph_atk");
        //法攻
        fieldToLang.Add("mg_atk", "mg_atk");
        //物防
        fieldToLang.Add("ph_def", "ph_def");
        //法防
        fieldToLang.Add("mg_def", "mg_def");
        //hp
        fieldToLang.Add("hp", "hp");
        //物攻增幅
        fieldToLang.Add("ph_atk_enhance", "ph_atk_enhance");
        //法攻增幅
        fieldToLang.Add("mg_atk_enhance", "mg_atk_enhance");
        //物防增幅
        fieldToLang.Add("ph_def_enhance", "ph_def_enhance");
        //法防增幅
        fieldToLang.Add("mg_def_enhance", "mg_def_enhance");
        //hp增幅
        fieldToLang.Add("hp_enhance", "hp_enhance");
        //技能增幅
        fieldToLang.Add("skill_enhance", "skill_enhance");
    }

    /// <summary>
    /// 数据
    /// </summary>
    public EquipData mData
    {
        // value and its equipNet must be non-null, since cid is read at once to resolve the
        // wearer.
        set
        {
            data = value;
            // Resolves the wearer now so FreshCard can show or hide userName without another
            // dictionary lookup.
            cardName = LocalUserData.GetInstance().roleDatasDic.ContainsKey(data.equipNet.cid)?LocalUserData.GetInstance().roleDatasDic[data.equipNet.cid].roleHeroInfo.nickname:-1;
        }
        get
        {
            return data;
        }
    }

    public EquipData mNextLvData
    {
        set
        {
            nextLvData = value;
        }
        get
        {
            return nextLvData;
        }
    }

    /// <summary>
    /// 刷新装备卡片
    /// </summary>
    public void FreshCard()
    {
		
        // With no data, the card keeps whatever it showed before.
        if (data == null)
        {
            return;
        }

        #region 图标
        
        if (null != equipIcon)
        {
            string iconSprite = data.equip_Info.skill_icon;

            // Strips only a trailing ".png": "sword01.png" has its last dot at index 7, giving
            // "sword01". Other names are used unchanged.
            if (iconSprite.EndsWith(".png"))
            {
                int index = iconSprite.LastIndexOf('.');
                string sprName = iconSprite.Substring(0,index);
                equipIcon.spriteName = sprName;
            }
            else
            {
                equipIcon.spriteName = iconSprite;
            }
        }
        #endregion



        #region 星
        if (null != star)
        {
            // Lights star i when i is at most refine. Refine 2 shows star1 and star2 and hides
            // star3, refine 0 hides all three, and any value above 3 lights all three.
            for (int i = 1; i <= 3; i++)
            {
                GameObject go = star.transform.FindChild("star" + i).gameObject;
                if (i <= data.equipNet.refine)
                {
                    go.SetActive(true);
                }
                else
                {
                    go.SetActive(false);
                }
            }
        }
        #endregion

        #region 级别
        if (null != levelNum)
        {
            levelNum.text = data.equip_Info.use_level.ToString();
        }
        #endregion

        #region 下一级
        if (null != nextLvNum)
        {
            // The next level is shown as use_level plus 5, so 20 displays 25.
            nextLvNum.text = (data.equip_Info.use_level + 5).ToString();
        }
        #endregion

        #region 装备位置
        if (null != signSp)
        {
            // pos is 1-based while signSpNames is 0-based, so pos 1 reads index 0 and pos must be
            // at least 1.
            string nameInSprite = Formula_cs.signSpNames[data.equip_Info.pos - 1];
            signSp.spriteName = nameInSprite;
        }
        #endregion

        #region 强化花费
        if (null != strengthCost)
        {
            strengthCost.text = Formula_cs.GetEquipStrengthenCost(data).ToString();
        }
        #endregion

        #region 装备名
        if (null != equipName)
        {
            equipName.text = MLangMgr.Inst().GetText(mData.equip_Info.name);
            if (null != equipName.GetComponent<CardUnderColorMono>())
            {
                equipName.GetComponent<CardUnderColorMono>().SetUnderColor(mData.equip_Info.quality,2);
            }
        }
        #endregion

        #region 强化花费
        if (null != strengConsump)
        {
            // The cost comes from the level table row for the next level (level + 1) of this item
            // id.
            strengConsump.text = Formula_cs.GetEquipLvInfo(data.equip_List.level + 1, data.equip_Info.id).exp_cost.ToString();
        }
        #endregion

        #region 增加金币数量
        if (null != gold)
        {
            // Unlike strengConsump, this uses the current level's row and its exp_cost_add value.
            gold.text=Formula_cs.GetEquipLvInfo(data.equip_List.level, data.equip_Info.id).exp_cost_add.ToString();
        }
        #endregion

        #region 装备介绍
        if (null != equipDesc)
        {
            equipDesc.text = MLangMgr.Inst().GetText(mData.equip_Info.description);
        }
        #endregion

        #region 底图
        if (null != equipUnder)
        {
            equipUnder.SetQuality((EQuality)mData.equip_Info.quality);
        }
        if (null != equipUnderBk)
        {
            equipUnderBk.SetQuality((EQuality)mData.equip_Info.quality);
        }
        #endregion

        #region 穿着名
        if (null != userName)
        {
            // -1 from the mData setter means no matching wearer, so both the wearer tag and
            // equipFlag are hidden.
            if (this.cardName == -1)
            {
                if (equipFlag != null)
                {
                    equipFlag.SetActive(false);
                }
                userName.gameObject.SetActive(false);
            }
            else
            {
                if (equipFlag != null)
                {
                    equipFlag.SetActive(true);
                }
                userName.gameObject.SetActive(true);
                // The first UILabel under userName receives the wearer text; if there is none, the
                // tag is shown with its existing text.
                UILabel label = userName.GetComponentInChildren(typeof(UILabel)) as UILabel;
                if (null != label)
                {
                    label.text = MLangMgr.Inst().GetTextById(70151, new string[] { MLangMgr.Inst().GetText(cardName) });
                }
            }
        }
        #endregion
        
        #region 属性
        FreshPro();
        #endregion
    }


    /// <summary>
    /// Hiding every row first clears rows left over from a previously shown item that had more
    /// stats.
    /// </summary>
    public void FreshPro()
    {
		
        HiddenLabels(true, proLabel);
        HiddenLabels(true, proPro);
        HiddenLabels(true, nextLvProLabel);
        HiddenLabels(true, nextLvProPro);
        HiddenGos(true, sign_Tos);

		
        List<string> proNames = new List<string>();
        List<float> protValues = new List<float>();

        List<string> nextLvProNames = new List<string>();
        List<float> nextLvProtValues = new List<float>();
		
        // Current and next-level stats go into separate parallel lists; a null mNextLvData leaves
        // its pair empty.
        GetProStrAndValue(ref proNames, ref protValues, mData);
        GetProStrAndValue(ref nextLvProNames, ref nextLvProtValues, mNextLvData);
		
        bool hasNextLv = HasNextLvData();
        string str = string.Empty;

        //显示属性
        for (int i = 0, count = proNames.Count; i < count; i++)
        {
           
            // Also caps rows at MaxProCount, matching the cap applied while collecting.
            if (i >= MaxProCount)
            {
                break;
            }

            //属性
            str = MLangMgr.Inst().GetTextByAlias(proNames[i]);

			
            string percentage = string.Empty;
            // Positions above 4 get a "%" suffix, per the existing note; positions 1 to 4 show
            // plain numbers.
            if(4 < mData.equip_Info.pos)//符印，宝物显示的值在百分比单位上
            {
                percentage = "%";
            }
            else
            {
                percentage = string.Empty;
            }
			
            // Each widget array is bounds-checked, so a shorter array just shows fewer rows.
            if (proLabel != null && i < proLabel.Length)
            {
                proLabel[i].gameObject.SetActive(true);
                proLabel[i].text = str;
            }
            if (proPro != null && i < proPro.Length)
            {
                proPro[i].gameObject.SetActive(true);
                // The float is concatenated with the suffix as a string, so 12.5 becomes "12.5%"
                // and 30 with no suffix becomes "30".
                proPro[i].text = (protValues[i] + percentage).ToString();
            }
            if(sign_Tos!=null && 0<sign_Tos.Length&&i<sign_Tos.Length)
            {
                sign_Tos[i].SetActive(true);
            }
			
            //升级后的属性
            if (hasNextLv)
            {
                // Next-level row i pairs the current stat name str with the next-level value at
                // the same index, so both datas must yield the same non-zero stats in the same
                // order. These arrays and nextLvProtValues are indexed without bounds checks, so
                // each needs at least as many entries as rows shown.
                nextLvProLabel[i].gameObject.SetActive(true);
                nextLvProPro[i].gameObject.SetActive(true);
                nextLvProLabel[i].text = str;
                nextLvProPro[i].text = (nextLvProtValues[i] + percentage).ToString();
            }
        }
    }

    /// <summary>
    /// True only when both next-level arrays are assigned and non-empty and next-level data is set.
    /// </summary>
    public bool HasNextLvData()
    {
        return !(nextLvProLabel == null || nextLvProPro == null
        || 0 >= nextLvProLabel.Length
         || 0 >= nextLvProPro.Length || null == mNextLvData);
    }
    /// <summary>
    /// 获得属性名字及其属性值，有多少获得多少
    /// </summary>
    /// <param name="proStrs">名字集</param>
    /// <param name="proValue">值集</param>
    public void GetProStrAndValue(ref List<string> proStrs, ref List<float> proValue, EquipData aData)
    {
        // Null data leaves both lists untouched, so the caller gets them back as they were passed
        // in.
        if (aData == null)
        {
            return;
        }
        int alreadyGotCount = 0;

        for (int i = 0, count = fieldNames.Count; i < count; i++)
        {
            string proName = fieldNames[i];
            // Looks up the field on the runtime type of equip_List; the name must exist there, or
            // reading fInfo.FieldType throws.
            FieldInfo fInfo = aData.equip_List.GetType().GetField(proName);
            float proSocre = 0f;
            // The value is converted to float either way, so int and float fields give comparable
            // numbers.
            if (fInfo.FieldType.Equals(typeof(int)))
            {
                proSocre = Convert.ToSingle(fInfo.GetValue(aData.equip_List));
            }
            else
            {
                proSocre = Convert.ToSingle(fInfo.GetValue(aData.equip_List));
            }
            // Zero stats are skipped, so an item with only ph_atk and hp set yields two entries,
            // in fieldNames order.
            if (proSocre == 0)
            {
                continue;
            }
            // Compares the field name with the stored aliases, which match their names here, so a
            // stat already in a list passed in non-empty is not added twice.
            if (proStrs.Contains(proName))
            {
                continue;
            }

            if (!fieldToLang.ContainsKey(proName))
            {
                Logger.Assert(false, "field Name not found in field To Lang Dic : fieldNmae :" + proName);
                continue;
            }

            proStrs.Add(fieldToLang[proName]);
            proValue.Add(proSocre);


            alreadyGotCount++;

            // Counts only the entries added by this call and stops after the fourth.
            if (alreadyGotCount >= MaxProCount)
            {
                break;
            }
        }


    }

    /// <summary>
    /// hidden true deactivates each label's GameObject and false activates it; a null array and
    /// null entries are skipped.
    /// </summary>
    private void HiddenLabels(bool hidden, UILabel[] labels)
    {
        if (labels == null)
        {
            return;
        }
        foreach (UILabel aLabel in labels)
        {
            if (null == aLabel)
            {
                continue;
            }
            aLabel.gameObject.SetActive(!hidden);
        }
    }

    /// <summary>
    /// Works the same as HiddenLabels, but on plain GameObjects such as the arrow markers.
    /// </summary>
    private void HiddenGos(bool hidden, GameObject[] labels)
    {
        if (labels == null)
        {
            return;
        }
        foreach (GameObject aLabel in labels)
        {
            if (null == aLabel)
            {
                continue;
            }
            aLabel.SetActive(!hidden);
        }
    }

}
