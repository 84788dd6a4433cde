/*
 * Drives an equipment upgrade panel and its level-up effects. RefreshCard fills the current and
 * next-refine widgets from the public data field and lists each stat with its per-level gain.
 * StartLevelUpEffect stores a queue of level-up counts. PlayEff and CurPlayEff then step through
 * that queue by iteration: the first entry plays at once and each later one lifeTime seconds after
 * the previous. Each step shows an effect and a tip and calls m_CallLeveUp, flagging the last
 * entry, and CheckEnd resets the state once iteration passes lastList. Effect prefabs are loaded
 * once into AssetRefs and released by counted auto-destruct callbacks or by OnDestroy.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ZensaRix.Util;
using ZensaRix.Time;
using ZensaRix.Res;
using Welvavex.Logic.UData;
using ZensaRix.MLan;
using Welvavex.Logic.UI.Frame;
using Welvavex.Logic.Role;
using Welvavex.Logic.Role.CoDef;

public class EquipLevelUpMono : MonoBehaviour
{
	/// <summary>
	/// Receives the queue entry being played and whether it is the final one.
	/// </summary>
	public delegate void CallLeveUp(int i, bool lastLevelUp = false);

	public UISprite icon;
	public UILabel name;
	public GameObject star;
	public BgUISpriteHelper under;
	public BgUISpriteHelper square;

	public UISprite iconNext;
	public GameObject starNext;
	public BgUISpriteHelper underNext;
	public BgUISpriteHelper squareNext;

	/// <summary>
	/// 装备可以装备的等级--xxx级通？
	/// </summary>
	public UILabel useLeve;
	public UILabel leve;
	

	//目前对于实用等级区分的角色职业数量为4个
	public GameObject[] wearlimit;
	public UILabel[] Pro;
	public UILabel[] LvProPro;
	public UILabel[] LvPro;

	public UILabel strengConsump;

	public GameObject upTag;
	public GameObject notUp;
	public UILabel des;

	private bool bIsLast=false;
	private float startTime;
	/// <summary>
	/// Entries of 1 or less play the normal effect; larger entries play the super effect.
	/// </summary>
	private List<int> eLevelUpQueue;
	public float lifeTime = 1.0f;

	private string normalLevelUpEffectFilePath = "Effect/FX_UI_EquipLevelUp001.prefab";
	private string superLevelUpEffectFilePath = "Effect/FX_UI_EquipLevelUp002.prefab";
	private int normalAutoDeCount = 0;
	private int superAutoDeCount = 0;
	private Transform   mTran;
	private AssetRef normalRef;
	private AssetRef superRef;
	public EquipData data;
	/// <summary>
	/// Index of the final queue entry; CurPlayEff compares the current index with it to set the
	/// last flag.
	/// </summary>
	private int lastList;
	/// <summary>
	/// Index of the next entry to play, advanced by CurPlayEff and, when an error code is pending,
	/// also by Play.
	/// </summary>
	private int iteration = 0;
	private int maxCount = 3;
	/// <summary>
	/// A value above 1000 makes the next Play show the not-enough-gold message once.
	/// </summary>
	private int errorCode=0;

	public CallLeveUp m_CallLeveUp;

	void Awake()
	{
		mTran = base.transform;
	}


	public void RefreshCard()
	{

		if (null != des)
		{
			des.text = MLangMgr.Inst().GetText(data.equip_Info.description);
		}

		if (null != strengConsump)
		{
			// The cost is only updated below refine 3; at refine 3 or higher the label keeps its
			// previous text.
			if (data.equipNet.refine < 3) 
			{
				strengConsump.text = (data.GetConsume()).ToString();
			}
		}
		
		if (null != icon)
		{
			icon.spriteName = data.equip_Info.skill_icon;
		}

		if (null != iconNext)
		{
			iconNext.spriteName = data.equip_Info.skill_icon;
		}

		if (null != under && null != square)
		{
			under.SetQuality((EQuality) data.equip_Info.quality);
			square.SetQuality((EQuality) data.equip_Info.quality);
		}

		if (null != underNext && ((bool)squareNext))
		{
			underNext.SetQuality((EQuality)data.equip_Info.quality);
			squareNext.SetQuality((EQuality)data.equip_Info.quality);
		}

		if (null != leve)
		{
			leve.text = data.equip_Info.use_level.ToString();
		}
		if (null != star)
		{
			UICommonUtil.ShowStar(star, data.equipNet.refine);
		}
		if (null != starNext)
		{
			UICommonUtil.ShowStar(starNext, data.equipNet.refine + 1);
		}

		if (null != name)
		{
			name.text = MLangMgr.Inst().GetText(data.equip_Info.name);
			if (null != name.GetComponent<CardUnderColorMono>())
			{
				name.GetComponent<CardUnderColorMono>().SetUnderColor(data.equip_Info.quality,2);
			}
		}
		//目前对于实用等级区分的角色职业数量为4个
		if(null!=wearlimit&&0<wearlimit.Length)
		{
		    // profession is used directly as an index; only that entry is activated, and the
		    // others are not hidden here.
		    wearlimit[data.equip_Info.profession].SetActive(true);
		}

		if (null != useLeve)
		{
			useLeve.text = MLangMgr.Inst().GetTextById(70317,new string[]{data.equip_Info.use_level.ToString()});
		}

		List<string> Pros = new List<string>();
		List<float> Values = new List<float>();
		List<float> levelUps = new List<float>();

		// Pros, Values and levelUps are parallel lists, where each index holds one stat's name,
		// value and per-level gain.
		data.GetProStrAndValue(ref Pros,ref Values);
		data.GerProValueUp(ref levelUps, Pros);
		
		string str = string.Empty;
		
		//全部隐藏
		for (int i = 0; i < maxCount; i++)
		{
			// LvPro is indexed without a check and needs at least maxCount entries; Pro and
			// LvProPro may be empty.
			LvPro[i].transform.parent.gameObject.SetActive(false);
			if(LvProPro.Length != 0)
			    LvProPro[i].transform.parent.gameObject.SetActive(false);
			if(Pro.Length != 0)
			    Pro[i].transform.parent.gameObject.SetActive(false);
		}

		//显示属性
		for (int i = 0, count = Pros.Count; i < count; i++)
		{
			// Each stat index must fall within LvPro and within any non-empty Pro and LvProPro
			// arrays.
			str = MLangMgr.Inst().GetTextByAlias(Pros[i]);
			LvPro[i].transform.parent.gameObject.SetActive(true);
			LvPro[i].text = str;
			if(Pro.Length != 0)
			{
				Pro[i].transform.parent.gameObject.SetActive(true);
				// The value is truncated to int, so 12.7 shows "12".
				Pro[i].text = ((int)Values[i]).ToString();
			}
			if (LvProPro.Length != 0)
			{
				LvProPro[i].transform.parent.gameObject.SetActive(true);
				// The gain is shown with a plus sign, so 3.5 becomes "+3.5".
				LvProPro[i].text = string.Format("+{0}",levelUps[i]);
			}
		}


        if (null != upTag && null != notUp)
        {
            if (data.equipNet.refine >= 3)
            {
                upTag.SetActive(true);
                notUp.SetActive(false);
            }
            else
            {
                upTag.SetActive(false);
                notUp.SetActive(true);
            }
            
        }


	}

	public void StartLevelUpEffect(List<int> aLevelUpQueue,int error = 0 )
	{

		// A null or empty queue is ignored and leaves any running sequence unchanged.
		if (null == aLevelUpQueue || 0 >= aLevelUpQueue.Count)
		{
			return;
		}
		eLevelUpQueue = aLevelUpQueue;
		startTime = Time.realtimeSinceStartup;
		// With three entries lastList is 2, so the third call to CurPlayEff passes true as the
		// last flag.
		lastList = eLevelUpQueue.Count - 1;
		bIsLast = true;
		//强化信息
		errorCode = error;
	}

	void PlayEff(int i)
	{
		// The first entry plays without waiting.
		if (0 == i)
		{
			CurPlayEff(i);
			return;
		}
		//启动间隔
		if (startTime + lifeTime <= Time.time)
		{
			CurPlayEff(i);
		}
	}

	void CurPlayEff(int i)
	{
		ShowEffect (eLevelUpQueue [i]);
		
		if (m_CallLeveUp != null)
		{
			m_CallLeveUp(eLevelUpQueue[i],i==lastList);
		}

		startTime = Time.time;
		iteration++;
	}

	void OnDestroy()
	{

		if (null != normalRef)
		{
			normalRef.Release();
			normalRef = null;
		}
		if (null != superRef)
		{
			superRef.Release();
			superRef = null;
		}
	}

	bool CheckEnd()
	{
		// With lastList 2, iteration reaches 3 after the third entry, and the state resets for the
		// next queue.
		if (iteration > lastList)
		{
			
			iteration = 0;
			lastList = 0;
			bIsLast = false;
			return true;
		}
		return false;
	}

	void ShowEffect(int count)
	{
		if (1 >= count)
		{
			PlayNormal();
			MessageBox.Show(MLangMgr.Inst().GetTextById(70301, new string[] {count.ToString()}),EMsgBoxType.eFlashTips);
		}
		else if(1 < count)
		{
			PlaySuper();
			MessageBox.Show(MLangMgr.Inst().GetTextById(70302, new string[] {count.ToString()}), EMsgBoxType.eFlashTips);
		}
		else
		{
			return;
		}

	}


	void PlayNormal()
	{
		Logger.LogWarning("Normal LevelUp!");
		NcAutoDestruct autoDe = Play(ref normalRef, normalLevelUpEffectFilePath);
		autoDe.ncEffectCB = ReleaseNormalRef;
		normalAutoDeCount++;

	}


	void PlaySuper()
	{
		Logger.LogWarning("Super LevelUp!");
		NcAutoDestruct autoDe = Play(ref superRef, superLevelUpEffectFilePath);
		autoDe.ncEffectCB = ReleaseSuperRef;
		superAutoDeCount++;
	}

	NcAutoDestruct Play(ref AssetRef assetR, string name)
	{
		// The prefab is loaded only when the reference is empty and is reused afterwards.
		if (null == assetR)
		{
			assetR = IResFact.Inst().LoadAssetImmediately(name, true);
		}

		GameObject go = Instantiate(assetR.Asset) as GameObject;
		// An error code above 1000 shows the no-gold message once, clears the code and skips one
		// queue entry by advancing iteration.
		if (1000 < errorCode)
		{
			errorCode = 0;
			ErrorMessageBox.GetInstance().MsgBox(ELogicErrorCode.eEquipStrengNoGold);
			iteration++;
		}
		UtilForFrame.AddParent(go, mTran);
		// The prefab must carry an NcAutoDestruct, because PlayNormal and PlaySuper set its
		// callback without a null check.
		return go.GetComponent(typeof(NcAutoDestruct)) as NcAutoDestruct;
	}

	/// <summary>
	/// Each PlayNormal adds one to the count. A callback that finds the count already at zero
	/// releases the asset and clears the reference, so the next Play reloads it; any other callback
	/// just decrements.
	/// </summary>
	void ReleaseNormalRef(NcAutoDestruct nc)
	{
		if (0 >= normalAutoDeCount)
		{
			normalRef.Release();
			normalRef = null;
		}
		else
		{
			normalAutoDeCount--;
		}
	}

	/// <summary>
	/// Uses the same counting as ReleaseNormalRef, for the super effect.
	/// </summary>
	void ReleaseSuperRef(NcAutoDestruct nc)
	{
		if (0 >= superAutoDeCount)
		{
			superRef.Release();
			superRef = null;
		}
		else
		{
			superAutoDeCount--;
		}
	}
}
