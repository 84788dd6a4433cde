/*
 * Holds the tower-challenge screen's bindings and pushes prepared values into them. Callers set
 * the public string and slider fields first and then call ReFresh to copy them to the labels.
 * SetTextState picks which status object is visible, SetBuff writes the tower's four percentage
 * bonuses, and AllClear shows or hides a group of objects together.
 */
using UnityEngine;
using ZensaRix.Util;
using Welvavex.Logic.UData;
using Welvavex.Logic.UI.Frame;

/// <summary>
/// 闯塔界面脚本
/// </summary>
public class DottFrameMono : MonoBehaviour {
    /// <summary>
    /// 防守塔血量文本
    /// </summary>
    public UILabel towerHpLa;
    /// <summary>
    /// 闯塔金币文本
    /// </summary>
    public UILabel dottCoinLa;
    /// <summary>
    /// 玩家的名字
    /// </summary>
    public UILabel dottNameLa;
    /// <summary>
    /// 闯塔成绩
    /// </summary>
    public UILabel combatLa;
    /// <summary>
    /// 防守塔血量
    /// </summary>
    public UISlider bloodSlider;
    /// <summary>
    /// 表示次数文本
    /// </summary>
    public UILabel reSetTimes;
    /// <summary>
    /// 重置的说明文本
    /// </summary>
    public string reSetStr;
    public string towerHpStr = string.Empty;
    public string dottCoinStr = string.Empty;
    public string dottNameStr = string.Empty;
    public string combatStr = string.Empty;
    /// <summary>
    /// The default is a small non-zero fill rather than 0.
    /// </summary>
    public float bloodSliderValue = 0.001f;
    /// <summary>
    /// 一些会随着按钮一起被设置成false的数组
    /// </summary>
    public GameObject[] clearHiddenGos;
    /// <summary>
    /// 完好的防守塔
    /// </summary>
    public GameObject normalTower;
    /// <summary>
    /// 被打碎的防守塔
    /// </summary>
    public GameObject brokenTower;
    /// <summary>
    /// 战斗的按钮
    /// </summary>
    public GameObject fightBtn;
    public GameObject BattleNormal;
    public GameObject BattleLose;
    public GameObject BattleWin;
    public GameObject Box;
    public GameObject Grocer;

    public UILabel ph_atkLa;
    public UILabel mg_atkLa;
    public UILabel ph_defLa;
    public UILabel mg_defLa;


    public void ReFresh()
    {
        // Only the values currently held in the fields are written, so any field a caller leaves
        // unset keeps its string.Empty or 0.001 default.
        UICommonUtil.SetLabelText(towerHpLa, towerHpStr);
        UICommonUtil.SetLabelText(dottCoinLa, dottCoinStr);
        UICommonUtil.SetLabelText(dottNameLa, dottNameStr);
        UICommonUtil.SetLabelText(combatLa, combatStr);
        UICommonUtil.SetLabelText(reSetTimes, reSetStr);
        UICommonUtil.SetSliderValue(bloodSlider, bloodSliderValue);
    }

    /// <summary>
    /// 按闯塔状态显示对应文本
    /// </summary>
    /// <param name="state"></param>
    public void SetTextState(EDottState state)
    {
        // Each object is active only when state matches it. At most one of the five is visible,
        // and for any other state value all five are hidden.
        BattleNormal.SetActive(state == EDottState.eBattle);
        BattleLose.SetActive(state == EDottState.eLose);
        BattleWin.SetActive(state == EDottState.eClear);
        Box.SetActive(state == EDottState.eBox);
        Grocer.SetActive(state == EDottState.eGrocer);
    }

    public void SetBuff(TowerBattleStatus ts)
    {
        // Without a TowerBattleStatus or its gTower, the four buff labels keep their previous
        // text.
        if(null == ts || null == ts.gTower)
        {
            ZensaRix.Util.Logger.LogWarning("SetBuff Null!");
            return;
        }
        // Each bonus is shown as its raw value followed by a percent sign; a ph_atk of 15, for
        // example, is shown as "15%".
        UICommonUtil.SetLabelText(ph_atkLa, ts.gTower.ph_atk.ToString() + "%");
        UICommonUtil.SetLabelText(mg_atkLa, ts.gTower.mg_atk.ToString() + "%");
        UICommonUtil.SetLabelText(ph_defLa, ts.gTower.ph_def.ToString() + "%");
        UICommonUtil.SetLabelText(mg_defLa, ts.gTower.mg_def.ToString() + "%");
    }

    public void AllClear(bool clear)
    {
        // Entries are set inactive when clear is true and active when it is false. Null entries
        // are skipped.
        for(int i = 0, j = clearHiddenGos.Length; i < j; i++)
        {
            if(null != clearHiddenGos[i])
            {
                clearHiddenGos[i].SetActive(!clear);
            }
        }
    }
}
