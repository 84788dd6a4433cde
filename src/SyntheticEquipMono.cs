/*
 * Fills an equipment-synthesis panel with the current item, the target item in two places (the tag
 * and next slots), and three material slots that show owned / required counts. It also reports
 * whether every shown material is sufficient. Refersh reads curdata and nextData, which must be
 * assigned before the call, and sets icons, quality frames, button messages and counts. It leaves
 * iserror true only when no checked slot falls short. Every widget group is optional: a slot whose
 * references are not all set is skipped and cannot fail the check. The OnlyRefTagUI overloads
 * redraw only the current and tag slots from their arguments and leave the fields and iserror
 * alone.
 */
using UnityEngine;
using ZensaRix.Res;
using ZensaRix.Util;
using ZensaRix.Db;
using Welvavex.Logic.Role;
using Welvavex.Logic.UI;
using Welvavex.Logic.UI.Frame;
using Welvavex.Logic.UData;
using ZensaRix.MLan;
using EQuality = Welvavex.Logic.Role.CoDef.EQuality;
using Logger = ZensaRix.Util.Logger;

public class SyntheticEquipMono : MonoBehaviour
{
    public UISprite curIcon;
    public BgUISpriteHelper curUnder;
    public BgUISpriteHelper curSquare;

    public UISprite tagIcon;
    public BgUISpriteHelper tagUnder;
    public BgUISpriteHelper tagSquare;

    public UISprite nextIcon;
    public BgUISpriteHelper nextUnder;
    public BgUISpriteHelper nextSquare;
    public BtnMonoHandler nextBtn;

    public UISprite matIcon1;
    public BgUISpriteHelper matUnder1;
    public BgUISpriteHelper matSquare1;
    public UILabel matname1;
    public UILabel matnum1;
    public BtnMonoHandler matBtn;

    public UISprite mat2;
    public BgUISpriteHelper matUnder2;
    public BgUISpriteHelper matSquare2;
    public UILabel matname2;
    public UILabel matnum2;
    public BtnMonoHandler matBtn2;

    public UISprite mat3;
    public BgUISpriteHelper matUnder3;
    public BgUISpriteHelper matSquare3;
    public UILabel matname3;
    public UILabel matnum3;
    public BtnMonoHandler matBtn3;

    public EquipData curdata;
    public EquipData nextData;

    public BtnMonoHandler backBtn;

    /// <summary>
    /// True means no checked material slot showed a shortfall in the last full refresh.
    /// </summary>
    private bool iserror = true;

    public void Refersh()
    {
        // This returns before iserror is reset, so when nextData is missing, error() keeps the
        // result of the previous refresh.
        if (nextData == null)
        {
            Logger.LogWarning("nextData is null");
            return;
        }

        // Start by assuming everything is sufficient; each material slot below can only clear this
        // flag, never set it back.
        iserror = true;
        // curdata is optional; without it the current slot keeps whatever it showed before.
        if (curdata != null)
        {
            if (null != curIcon)
            {
                curIcon.spriteName = curdata.equip_Info.skill_icon;
            }
            if (null != curUnder && null != curSquare)
            {
                curUnder.SetQuality((EQuality)curdata.equip_Info.quality);
                curSquare.SetQuality((EQuality)curdata.equip_Info.quality);
            }
        }
        if (null != tagIcon)
        {
            tagIcon.spriteName = nextData.equip_Info.skill_icon;
        }
        if (null != tagUnder && null != tagSquare)
        {
            tagUnder.SetQuality((EQuality)nextData.equip_Info.quality);
            tagSquare.SetQuality((EQuality)nextData.equip_Info.quality);
        }
        if (null != nextIcon)
        {
            nextIcon.spriteName = nextData.equip_Info.skill_icon;
        }
        if (null != nextBtn)
        {
            // Both buttons carry the target's whole value as text, while OnlyRefTagUI sends
            // equip_Info.id instead.
            nextBtn.EventMsg = nextData.equip_Info.whole.ToString();
        }
        if (null != backBtn)
        {
            backBtn.EventMsg = nextData.equip_Info.whole.ToString();
        }
        if (null != nextUnder && null != nextSquare)
        {
            nextUnder.SetQuality((EQuality)nextData.equip_Info.quality);
            nextSquare.SetQuality((EQuality)nextData.equip_Info.quality);
        }
        if (null != matUnder1 && null != matSquare1 && null != matIcon1 && null != matname1 && null != matnum1 && null != matBtn)
        {
            // Material 1 is looked up in equipment_info by debris1, and exactly one is always
            // required.
            equipment_info.equipment_info_data data = equipment_info.GetDataById(nextData.equip_Info.debris1);
            matIcon1.spriteName = data.skill_icon;    
            matUnder1.SetQuality((EQuality)data.quality);
            matSquare1.SetQuality((EQuality)data.quality);

            matname1.text = MLangMgr.Inst().GetText(data.name);
            matBtn.EventMsg = data.id.ToString();
            int matNum = 0;
            // The owned count comes from the package only when the panel was opened from the list;
            // otherwise one is assumed, so this slot never fails. Example: two matching pieces in
            // the package show "2 / 1".
            if (EquipStateManager.Inst().controlType == EControlFrameType.eFromList)
            {
                LocalUserData user1 = LocalUserData.GetInstance();
                matNum = user1.mPlayerPackageData.GetEquipNumById(nextData.equip_Info.debris1, true, 0).Count;
            }
            else
            {
                matNum = 1;
            }
            matnum1.text = matNum + " / " + 1;
            if (matNum < 1)
            {
                iserror = false;
                matnum1.color = Color.red;
            }
            else
            {
                // This colour is used whenever the count meets the requirement, and red marks a
                // shortfall.
                matnum1.color = new Color(0.3882353f, 0.29411766f, 0.23137255f, 1.0f);
            }
        }

        if (null != mat2 && null != matUnder2 && null != matSquare2 && null != matname2 && null != matnum2 && null != matBtn2)
        {
            // Material 2 comes from the blueprint table by debris2, and its owned count is the
            // drawings entry, or zero when the player has none.
            equipment_blueprint_info.equipment_blueprint_info_data data2 = equipment_blueprint_info.GetDataById(nextData.equip_Info.debris2);
            mat2.spriteName = data2.skill_icon;
            matUnder2.SetQuality((EQuality)data2.quality);
            matSquare2.SetQuality((EQuality)data2.quality);

            DrawingsData drawings = LocalUserData.GetInstance().mPlayerPackageData.GetDrawingsDataById(data2.id);
            int drawingsNum = drawings == null ? 0 : drawings.drawingsNet.num;
            matnum2.text = drawingsNum + " / " + nextData.equip_Info.num2;
            matBtn2.EventMsg = data2.id.ToString();
            matname2.text = MLangMgr.Inst().GetText(data2.name);
            // Example: 2 drawings against a num2 of 3 shows "2 / 3" in red and clears iserror.
            if (drawingsNum < nextData.equip_Info.num2)
            {
                iserror = false;
                matnum2.color = Color.red;
            }
            else
            {
                matnum2.color = new Color(0.3882353f, 0.29411766f, 0.23137255f, 1.0f);
            }
        }

        if (null != mat3 && null != matUnder3 && null != matSquare3 && null != matname3 && null != matnum3 && null != matBtn3)
        {
            // Material 3 also uses the blueprint table, by debris3, but its owned count comes from
            // the materials data, zero when absent, and is checked against num3.
            equipment_blueprint_info.equipment_blueprint_info_data data3 = equipment_blueprint_info.GetDataById(nextData.equip_Info.debris3);
            mat3.spriteName = data3.skill_icon;
            matUnder3.SetQuality((EQuality)data3.quality);
            matSquare3.SetQuality((EQuality)data3.quality);

            MaterialData m = LocalUserData.GetInstance().mPlayerPackageData.GetMateriaDataById(data3.id);
            int materiaNum = m == null ? 0 : m.matNet.num;
            matnum3.text = materiaNum + " / " + nextData.equip_Info.num3;
            matBtn3.EventMsg = data3.id.ToString();
            matname3.text = MLangMgr.Inst().GetText(data3.name);
            if (materiaNum < nextData.equip_Info.num3)
            {
                iserror = false;
                matnum3.color = Color.red;
            }
            else
            {
                matnum3.color = new Color(0.3882353f, 0.29411766f, 0.23137255f, 1.0f);
            }
        }
    }

    /// <summary>
    /// Redraws the current slot from equip and the tag slot from a blueprint entry. The next and
    /// material slots, curdata, nextData and iserror stay as they are, and neither argument is
    /// null-checked.
    /// </summary>
    public void OnlyRefTagUI(EquipData equip, ZensaRix.Db.equipment_blueprint_info.equipment_blueprint_info_data equipMat)
    {
        if (null != curIcon)
        {
            curIcon.spriteName = equip.equip_Info.skill_icon;
        }
        if (null != curUnder && null != curSquare)
        {
            curUnder.SetQuality((EQuality)equip.equip_Info.quality);
            curSquare.SetQuality((EQuality)equip.equip_Info.quality);
        }
        if (null != nextBtn)
        {
            nextBtn.EventMsg = equip.equip_Info.id.ToString();
        }
        if (null != backBtn)
        {
            backBtn.EventMsg = equip.equip_Info.id.ToString();
        }
        if (null != tagIcon)
        {
            tagIcon.spriteName = equipMat.skill_icon;
        }
        if (null != tagUnder && null != tagSquare)
        {
            tagUnder.SetQuality((EQuality)equipMat.quality);
            tagSquare.SetQuality((EQuality)equipMat.quality);
        }
    }

    /// <summary>
    /// Works like the other overload, except the tag slot shows a second equipment item.
    /// </summary>
    public void OnlyRefTagUI(EquipData equip, EquipData tagEquip)
    {
        if (null != curIcon)
        {
            curIcon.spriteName = equip.equip_Info.skill_icon;
        }
        if (null != curUnder && null != curSquare)
        {
            curUnder.SetQuality((EQuality)equip.equip_Info.quality);
            curSquare.SetQuality((EQuality)equip.equip_Info.quality);
        }
        if (null != nextBtn)
        {
            nextBtn.EventMsg = equip.equip_Info.id.ToString();
        }
        if (null != backBtn)
        {
            backBtn.EventMsg = equip.equip_Info.id.ToString();
        }
        if (null != tagIcon)
        {
            tagIcon.spriteName = tagEquip.equip_Info.skill_icon;
        }
        if (null != tagUnder && null != tagSquare)
        {
            tagUnder.SetQuality((EQuality)tagEquip.equip_Info.quality);
            tagSquare.SetQuality((EQuality)tagEquip.equip_Info.quality);
        }
    }

    /// <summary>
    /// Gives the result of the last Refersh that got past its nextData check, so call it after
    /// Refersh; true means nothing was short.
    /// </summary>
    public bool error()
    {
        return iserror;
    }
}
