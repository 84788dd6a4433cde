/*
 * Draws a flag marker for one unit and lays buff and debuff effect objects over it. Awake maps
 * each of the four EBufferType values to an Inspector-assigned buff prefab and a debuff prefab,
 * then hides everything. FreshFlagInfo sets the head sprite and the background state from role
 * data. FreshBuffInfo, which OnEnable also runs, walks the values in buffDicData and passes each
 * one to DisplayBuffEffect: a positive value shows the buff clone and a negative value shows the
 * debuff clone. ShowEffect creates clones as children and records their names in showingRec, and
 * HiddenAll, ShowEffect and OnDespawned use those names to find the clones and destroy them.
 */
using UnityEngine;
using static ZensaRix.Db.role_info;
using ZensaRix.Util;
using System.Collections.Generic;
using System.Collections;

/// <summary>
///  军团旗帜 以外观简略来绘制 , 一个机体 ( 主帅技 战纹 天赋 机甲 )
/// </summary>
public class LegionFlagInfoMono : MonoBehaviour
{
    /// <summary>
    /// 增益副作用图标显示GUI
    /// </summary>
    public BufferAnim[] buffSignGos;
    /// <summary>
    /// Source of the per-type buff values read by FreshBuffInfo; OnDespawned clears it, so it must
    /// be assigned again before a later refresh can show anything.
    /// </summary>
    public BuffDictionayData buffDicData;
    /// <summary>
    /// Prefabs for the four positive effects, looked up by EBufferType through effectGoList; a null
    /// slot only logs a warning in DisplayBuffEffect.
    /// </summary>
    public GameObject phAtkBuff;
    public GameObject PhDefBuff;
    public GameObject MgAtkBuff;
    public GameObject MgDefBuff;

    /// <summary>
    /// Prefabs for the four negative effects, looked up by EBufferType through debuffEffectGoList.
    /// </summary>
    public GameObject phAtkDeBuff;
    public GameObject PhDefDeBuff;
    public GameObject MgAtkDeBuff;
    public GameObject MgDefDeBuff;

    Transform mCacheTran;

    /// <summary>
    /// Keyed by EBufferType and filled in Awake, so DisplayBuffEffect can work only after Awake has
    /// run.
    /// </summary>
    SortedList effectGoList;
    SortedList debuffEffectGoList;
    /// <summary>
    /// Names of the clones shown under this transform; each name is the prefab's name, and
    /// ShowEffect checks the list first, so one prefab has at most one clone here at a time.
    /// </summary>
    List<string> showingRec = new List<string>();

    /// <summary>
    /// 英雄模型放到Buff特效比例因子
    /// </summary>
    public float heroScaleToBuffEffecftScale = 1.6f;

    public void Awake()
    {
        effectGoList = new SortedList();
        debuffEffectGoList = new SortedList();

        effectGoList.Add(EBufferType.ePhAtk, phAtkBuff);
        effectGoList.Add(EBufferType.ePhDef, PhDefBuff);
        effectGoList.Add(EBufferType.eMgAtk, MgAtkBuff);
        effectGoList.Add(EBufferType.eMgDef, MgDefBuff);

        debuffEffectGoList.Add(EBufferType.ePhAtk, phAtkDeBuff);
        debuffEffectGoList.Add(EBufferType.ePhDef, PhDefDeBuff);
        debuffEffectGoList.Add(EBufferType.eMgAtk, MgAtkDeBuff);
        debuffEffectGoList.Add(EBufferType.eMgDef, MgDefDeBuff);

        // Cached before HiddenAll, which needs it to find the clone children.
        mCacheTran = transform;
        //默认不显示
        HiddenAll();
    }

    public void HiddenAll()
    {
        
        // Destroys every recorded clone by name and forgets the names, so ShowEffect creates them
        // again when the buff is shown later.
        if (null != showingRec && 0 < showingRec.Count && null != mCacheTran)
        {
            // Each name is looked up as a child of this transform; a name whose child is already
            // gone is skipped because FindChild returns null.
            for (int i = 0, max = showingRec.Count; i < max ; ++i)
            {
                if (null != showingRec[i] && null != mCacheTran.FindChild(showingRec[i]))
                {
                    Destroy(mCacheTran.FindChild(showingRec[i]).gameObject);
                }
            }
            showingRec.Clear();
        }

        // Sign icons are hidden after the clones are cleared; if no icons are configured, the
        // method stops here.
        if (null == buffSignGos || 0 >= buffSignGos.Length)
            return;

        foreach (BufferAnim tmpSignGo in buffSignGos)
        {
            tmpSignGo.Show(false);
        }
        
    }

    /// <summary>
    /// A null data leaves the head icon and the under-handler state as they are.
    /// </summary>
    public void FreshFlagInfo(role_info_data data)
    {
        //风格战纹保证 都是Label 保证局部刷新正确
        Transform iconTran = mCacheTran.FindChild("Cube/HeadIcon");
        // A missing HeadIcon child or sprite skips the icon; the sprite name is the role's
        // icon_name plus "_L", so icon_name "A" gives "A_L".
        if (null != iconTran)
        {
            UISprite iconSpr = iconTran.GetComponent(typeof(UISprite)) as UISprite;
            if (null != iconSpr && null != data)
            {
                string iconTex = data.icon_name + "_L";
                Logger.Assert(null != iconSpr, "Flag Icon UITexture is NULL !! !");
                //set the head icon 
                iconSpr.spriteName = iconTex;
            }
        }

        
        //设置背影班底图片
        EquipUnderHandler tmpUnderHandler = mCacheTran.GetComponent(typeof(EquipUnderHandler)) as EquipUnderHandler;
        // The assert reports a missing EquipUnderHandler but does not stop the method; the null
        // check below still guards the call.
        Logger.Assert(null != tmpUnderHandler, GetType().ToString() + " underHandler is null!!!");
        if (null != tmpUnderHandler && null != data)
        {
            tmpUnderHandler.SetState(data.soldiers_career);
        }

    }

    /// <summary>
    /// OnEnabled 刷完所有工作 OnEnable OnDisable  OnSpwamed  OnDespawned
    /// </summary>
    void OnEnable()
    {
        // Applies the buffs again each time the flag is enabled, using whatever buffDicData holds
        // at that moment.
        FreshBuffInfo();
    }

    public void FreshBuffInfo()
    {
        if (null == buffDicData)
            return;
        // A missing or empty dictionary returns without hiding anything, so effects that are
        // already shown stay.
        Dictionary<EBufferType,float> dirs = buffDicData.GetBuffDicData();
        if (null == dirs || 0 >= dirs.Count)
            return;
        else
        {
            foreach (KeyValuePair<EBufferType, float> elm in dirs)
            {
                DisplayBuffEffect(elm.Key, elm.Value);
            }
        }

    }



    public void DisplayBuffEffect(EBufferType eType, float buffValue)
    {
        // Types missing from the map assert and return; Awake adds the four types, so this rejects
        // any other EBufferType value.
        if (!effectGoList.Contains(eType))
        {
            Logger.Assert(false, " DisplayBuffEffect EBufferType:" + eType.ToString() + " NOT FOUND! ");
            return;
        }

        GameObject buffEffect = null;
        GameObject debuffEffect = null;
        if (effectGoList.ContainsKey(eType))
            buffEffect = effectGoList[eType] as GameObject;

        if (debuffEffectGoList.ContainsKey(eType))
            debuffEffect = debuffEffectGoList[eType] as GameObject;

        if (null == buffEffect)
        {
            Logger.LogWarning("no buff Effect for buff type:" + eType.ToString() +" check the GameObject already config in the Inspector! ");
        }

        if (null == debuffEffect)
        {
            Logger.LogWarning("no debuff Effect for buff type:" + eType.ToString() + " check the GameObject already config in the Inspector! ");
        }

        //显示相关的状态
        ShowEffect(0 < buffValue, buffEffect);
        ShowEffect(0 > buffValue, debuffEffect);

    }

    /// <summary>
    /// 显示buff
    /// </summary>
    /// <param name="show"></param>
    /// <param name="bEffect"></param>
    private void ShowEffect(bool show, GameObject bEffect)
    {
        if (null == bEffect)
        {
            return;
        }

        if (show)
        {
            // A repeated show is ignored, so refreshing several times with the same positive value
            // still leaves one clone.
            if (showingRec.Contains(bEffect.name))
                return;
            
            GameObject tmpGo = Instantiate(bEffect) as GameObject;
            // The clone takes the prefab's exact name, without Unity's "(Clone)" suffix, so later
            // FindChild lookups by that name find it.
            tmpGo.name = bEffect.name;
            tmpGo.transform.parent = mCacheTran;
            tmpGo.transform.localPosition = Vector3.zero;
            // Scaled uniformly by heroScaleToBuffEffecftScale (1.6 by default) relative to this
            // transform.
            tmpGo.transform.localScale = new Vector3(heroScaleToBuffEffecftScale, heroScaleToBuffEffecftScale, heroScaleToBuffEffecftScale);
            //保存下来 旗帜销毁后 clear 逻辑显示相关的变量
            showingRec.Add(tmpGo.name);
        }
        else
        {
            //Has Been Destroy or not Show at All
            if (!showingRec.Contains(bEffect.name))
                return;

            // The name is removed even if the child can no longer be found, so the next show
            // creates a new clone.
            showingRec.Remove(bEffect.name);
            Transform tTran = mCacheTran.FindChild(bEffect.name);
            if (null == tTran)
                return;
            Destroy(tTran.gameObject);
            
        }
    }

    /// <summary>
    /// Destroys every recorded clone, skipping null or empty names, and drops the buff data so that
    /// a reused flag starts with no buffs.
    /// </summary>
    void OnDespawned()
    {
        if (null != showingRec)
        {
            for (int i = 0, max = showingRec.Count; i < max; ++i)
            {
                if (string.IsNullOrEmpty(showingRec[i]))
                    continue;

                Transform tmpChildren = mCacheTran.FindChild(showingRec[i]);
                if (null == tmpChildren)
                    continue;
                Destroy(tmpChildren.gameObject);
            }
            showingRec.Clear();
        }

        buffDicData = null;
    }

    void OnDestroy()
    {
        effectGoList = null;
        debuffEffectGoList = null;
        showingRec = null;
    }



    /// <summary>
    /// 增益副作用图标显示 index必须 0-3 对应上ePhAtk,ePhDef,eMgAtk,eMgDef
    /// </summary>
    public Vector3 GetSignPosByItemIndex(int index)
    {
        // With no signs configured, or an index at or past the array length, this asserts and
        // returns Vector3.zero instead of a position.
        if (null == buffSignGos || 0 >= buffSignGos.Length || index >= buffSignGos.Length)
        {
            Logger.Assert(false, " GetSignPosByItemIdnex wrong!!  idnex :" + index);
            return Vector3.zero;
        }

        //相对父节点位置一致   getsignBG 相对父节点(不是与半身像相对父节点)在同样的位置
        return buffSignGos[index].transform.parent.position;
    }

}
