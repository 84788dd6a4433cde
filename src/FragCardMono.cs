/*
 * Fills a fragment card from mData. FreshCard sets the icon, position sign, name, quality frames
 * and description. It then shows either the use button or the collected count, with a progress bar
 * measured against the number needed to combine. When the property label arrays are bound,
 * FreshPro lists up to MaxProCount non-zero stats of the linked equipment. GetProStrAndValue finds
 * those stats by reading the fields named in fieldNames through reflection, and DropEnable caches
 * the fragment's drop stage list to decide whether the obtain-way panel is filled or hidden. Awake
 * must run before any of these, because it builds the field name list and the translation table.
 */
using UnityEngine;
using System;
using System.Reflection;
using System.Collections.Generic;
using ZensaRix.Db;
using ZensaRix.MLan;
using Welvavex.Logic.Role;
using Welvavex.Logic.UData;
using Welvavex.Logic.UI.Frame;

/// <summary>
///  碎片 界面
/// </summary>
public class FragCardMono : MonoBehaviour
{
    //属性
    private const int MaxProCount = 4;
    private const int MaxWayCount = 4;
    FragData data = null;
    public FragData mData
    {
        get { return data; }
        set { data = value; }
    }
    //数据
    //碎片掉落信息
    List<ZensaRix.Db.stage_info.stage_info_data> cardDropList = null;
    //掉落信息对应的碎片id
    int cardDropId = 0;
    //绑定项
    public UILabel equipName = null;
    public UISprite equipIcon;                              //装备图标
    public UISprite signSp;
    public UILabel[] proLabel = null;                        //装备属性中文描述
    public UILabel[] proPro = null;                                   //装备属性值
    public UILabel equipDesc = null;                                    //装备描述
    public GameObject underUISprite;                                   //图标垫图
    public GameObject squareUISprite;                               //图标方形框
    public UILabel fragNum;                                               //碎片个数
    public UILabel showNum;                                              //显示标签
    public GameObject btn;                                               //使用按钮
    //字段名翻译字典
    private Dictionary<string, string> fieldToLang;
    //字段名
    private List<string> fieldNames;
    /// <summary>
    /// The order of fieldNames sets the order in which properties are checked, so the earliest
    /// non-zero fields win the four slots.
    /// </summary>
    void Awake()
    {
        //列表
        fieldNames = new List<string>();
        fieldNames.Add("ph_atk");
        fieldNames.Add("mg_atk");
        fieldNames.Add("ph_def");
        fieldNames.Add("mg_def");
        fieldNames.Add("hp");
        fieldNames.Add("ph_atk_enhance");
        fieldNames.Add("mg_atk_enhance");
        fieldNames.Add("ph_def_enhance");
        fieldNames.Add("mg_def_enhance");
        fieldNames.Add("hp_enhance");
        fieldNames.Add("skill_enhance");
        //翻译
        fieldToLang = new Dictionary<string, string>();
        // Each name maps to itself. The mapped value is passed to GetTextByAlias in FreshPro and
        // also serves as the duplicate check key.
        fieldToLang.Add("ph_atk", "ph_atk");
        fieldToLang.Add("mg_atk", "mg_atk");
        fieldToLang.Add("ph_def", "ph_def");
        fieldToLang.Add("mg_def", "mg_def");
        fieldToLang.Add("hp", "hp");
        fieldToLang.Add("ph_atk_enhance", "ph_atk_enhance");
        fieldToLang.Add("mg_atk_enhance", "mg_atk_enhance");
        fieldToLang.Add("ph_def_enhance", "ph_def_enhance");
        fieldToLang.Add("mg_def_enhance", "mg_def_enhance");
        fieldToLang.Add("hp_enhance", "hp_enhance");
        fieldToLang.Add("skill_enhance", "skill_enhance");
    }
    public void FreshCard()
    {
        if (data == null)
        {
            return;
        }
        if (null != equipIcon)
        {
            // For type 8, the default icon is hidden. The child under Card whose name equals
            // frag_Info.skill_icon is shown instead and given the equipment's skill_icon sprite.
            if (data.frag_Info.type == 8)
            {
                equipIcon.gameObject.SetActive(false);//默认装备
                base.gameObject.transform.FindChild("Card/" + data.frag_Info.skill_icon).gameObject.SetActive(true);//技能

                base.gameObject.transform.FindChild("Card/" + data.frag_Info.skill_icon).GetComponent<UISprite>().spriteName = data.fragEquipInfo.skill_icon;
            }
            else
            {
                equipIcon.spriteName = data.fragEquipInfo.skill_icon;
            }
        }
        if (null != signSp)
        {
            // pos is 1-based, so position 1 reads the first entry of signSpNames.
            string s = Formula_cs.signSpNames[data.frag_Info.pos - 1];
            signSp.spriteName = s;
        }
        if (null != equipName)
        {
            equipName.text=MLangMgr.Inst().GetText(mData.frag_Info.name);
        }
        if (null != underUISprite)
        {
            underUISprite.GetComponent<BgUISpriteHelper>().SetQuality((Welvavex.Logic.Role.CoDef.EQuality)mData.frag_Info.quality);
        }
        if (null != squareUISprite)
        {
            squareUISprite.GetComponent<BgUISpriteHelper>().SetQuality((Welvavex.Logic.Role.CoDef.EQuality)mData.frag_Info.quality);
        }
        if (null != equipDesc)
        {
            // The description text is filled with two arguments: the number of fragments needed to
            // combine and the translated equipment name.
            equipDesc.text = MLangMgr.Inst().GetTextById(mData.frag_Info.description, new string[] { mData.frag_Info.synthetic.ToString(), MLangMgr.Inst().GetText(mData.fragEquipInfo.name) });
        }
        //设置名称背景颜色		
        if ((null != equipName) && (null != equipName.GetComponent<CardUnderColorMono>()))
        {
            equipName.GetComponent<CardUnderColorMono>().SetUnderColor(mData.frag_Info.quality, 2);
        }
        //碎片满  可以合成装备  显示使用按钮
        if (data.fragNet.num >= data.frag_Info.synthetic)
        {
            // This branch runs once enough fragments are collected, for example 20 of 20, or more.
            if (null != btn)
            {
                btn.SetActive(true);
            }
            if (null != fragNum)
            {
                fragNum.text = (data.fragNet.num + ("/" + data.frag_Info.synthetic));
                if (null != base.gameObject.transform.FindChild("progress_bar"))
                {
                    UISlider slider = base.gameObject.transform.FindChild("progress_bar").gameObject.GetComponent<UISlider>();
                    // The fill is capped at 1. With 25 of 20 the label reads "25/20" and the bar
                    // is full.
                    slider.value = Mathf.Min(1.0f, data.fragNet.num / ((float)data.frag_Info.synthetic));
                }
            }

        }
        //碎片不满  还不能合成装备  增加 碎片数量
        else
        {
            if (null != fragNum)
            {
                // The use button is optional, as in the full branch above.
                if (null != btn)
                {
                    // Below the threshold, for example 7 of 20, the button is hidden and the bar
                    // shows 0.35.
                    btn.SetActive(false);
                }
                fragNum.gameObject.SetActive(true);
                fragNum.text = (data.fragNet.num + ("/" + data.frag_Info.synthetic));
                if (null != base.gameObject.transform.FindChild("progress_bar"))
                {
                    UISlider slider = base.gameObject.transform.FindChild("progress_bar").gameObject.GetComponent<UISlider>();
                    slider.value = Mathf.Min(1.0f, data.fragNet.num / ((float)data.frag_Info.synthetic));
                }
            }
        }
        if (null != showNum)
        {
            showNum.gameObject.SetActive(true);
            UILabel ll = showNum.GetComponent<UILabel>();
            // When showNum is bound, it and fragNum both end up with the same "num/synthetic"
            // text, whichever branch ran above.
            string s = data.fragNet.num + "/" + data.frag_Info.synthetic;
            // fragNum is optional here as well and is written only when bound.
            if (null != fragNum)
            {
                fragNum.text = s;
            }
            ll.text = s;
        }
        //无论碎片满不满  都显示装备属性 获取途径
        if ((0 < proLabel.Length) && (0 < proPro.Length))
        {
            // Properties and the obtain-way panel are refreshed only when both property label
            // arrays have at least one entry.
            FreshPro();
            if (null != base.gameObject.transform.FindChild("getway"))
            {
                // Drop info is set up only when the fragment has at least one drop stage;
                // otherwise the Show child under getway is hidden.
                if (DropEnable(mData.fragNet.id))
                {
                    DropInfoUtil.GetInstance().InitDropInfo(base.gameObject.transform.FindChild("getway").gameObject, mData.fragNet.id);
                }
                else
                {
                    base.gameObject.transform.FindChild("getway/Show").gameObject.SetActive(false);
                }
            }
        }
    }
    /// <summary>
    /// 碎片是否有掉落
    /// </summary>
    /// <param name="cardId"></param>
    /// <returns></returns>
    private bool DropEnable(int cardId)
    {
        // The drop list is looked up once per fragment id and kept until a different id is asked
        // for.
        if ((null == cardDropList) || (cardDropId != cardId))
        {
            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic.Add("id", "int");
            // The dictionary passes the id column's name and type to the stage drop query.
            cardDropList = Formula_cs.GetStageDropItemInfo(cardId, dic);
            cardDropId = cardId;
        }
        // A null or empty result both count as no drop. The result stays cached for this id either
        // way.
        if ((null == cardDropList) || (0 >= cardDropList.Count))
        {
            return false;
        }
        return true;
    }
    /// <summary>
    /// Null entries are skipped, and a null array does nothing.
    /// </summary>
    void HiddenLabels(bool hidden, UILabel[] labels)
    {
        if (null == labels)
        {
            return;
        }
        for (int i = 0; i < labels.Length; i++)
        {
            if (null == labels[i])
            {
                continue;
            }
            labels[i].gameObject.SetActive(!hidden);
        }
    }
    /// <summary>
    /// 刷新属性
    /// </summary>
    public void FreshPro()
    {
        // All slots are hidden first, so slots that the current fragment does not fill do not keep
        // a previous fragment's values.
        HiddenLabels(true, proLabel);
        HiddenLabels(true, proPro);
        //字段列
        List<string> proStrs = new List<string>();
        //属性列
        List<float> proValue = new List<float>();
        //获取
        GetProStrAndValue(ref proStrs, ref proValue, mData);
        //赋值
        string str = string.Empty;
        for (int i = 0, j = proStrs.Count; i < j; i++)
        {
            //最大4属性
            if (i >= MaxProCount)
            {
                break;
            }
            str = MLangMgr.Inst().GetTextByAlias(proStrs[i]);

            // proLabel and proPro need at least as many slots as the properties written, which is
            // up to MaxProCount of them.
            proLabel[i].text = str;
            proLabel[i].gameObject.SetActive(true);
            proPro[i].text = proValue[i].ToString();
            proPro[i].gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// 获取属性列  并返回
    /// </summary>
    /// <returns></returns>
    public void GetProStrAndValue(ref List<string> proStrs, ref List<float> proValue, FragData aData)
    {
        if (null == aData)
        {
            return;
        }
        // Results are appended to the given lists, which are not cleared here, so callers pass
        // empty lists.
        int i = 0;
        int j = fieldNames.Count;
        int count = 0;
        string str = string.Empty;
        Type t;
        FieldInfo f;
        float value = 0f;
        for (; i < j; i++)
        {
            str = fieldNames[i];
            t = aData.fragEquipInfo.GetType();
            // Each name in fieldNames must be a public field on fragEquipInfo's type that holds an
            // int or a float.
            f = t.GetField(str);
            if (f.FieldType.Equals(typeof(int)))
            {
                // An int field is unboxed as int and widened to float. Every other field is
                // unboxed as float.
                value = (int)f.GetValue(aData.fragEquipInfo);
            }
            else
            {
                value = (float)f.GetValue(aData.fragEquipInfo);
            }
            //0 的不显示
            if (0 == value)
            {
                continue;
            }
            if (!fieldToLang.ContainsKey(str))
            {
                continue;
            }
            // A translation already in the list is not added again, so two fields mapping to one
            // name take only one slot.
            if (proStrs.Contains(fieldToLang[str]))
            {
                continue;
            }
            proStrs.Add(fieldToLang[str]);
            proValue.Add(value);
            count++;
            // Collection stops once MaxProCount entries are gathered, even if later fields are
            // non-zero.
            if (count >= MaxProCount)
            {
                break;
            }
        }
    }

}
