/*
 * Shows a data object's number fields one at a time as floating text. SetDataSrc picks the
 * field-name list and reads the values by reflection. BeginShow starts the timer, and Update then
 * spawns one prefab per value at intervalTime spacing. After the last one, lastIntervalTime passes
 * and End destroys every spawned object and releases the prefab.
 */
using UnityEngine;
using ZensaRix;
using System;
using System.Collections.Generic;
using ZensaRix.Event;
using ZensaRix.Res;
using ZensaRix.Util;
using System.Reflection;

public enum EPropertyType
{
	eRoleData,	//角色属性名
	eEquip,		//装备属性名
	eManual,	//手动配置
}

/// <summary>
/// Change property mono. 通用显示一个Object的对应属性的动态变化。
/// </summary>
public class ChangePropertyMono : MonoBehaviour {
	public Transform locTran;				//在什么位置显示
	
	public EPropertyType ePType;			//动态对象的属性类型
	/// <summary>
	/// Field names read by reflection on the source object. Each one must be a public field of type
	/// float or int, because other types fail the unboxing cast.
	/// </summary>
	public List<string> propertyName;		//所需检测的属性名列表，如：hp，ph_atk，m_atk
	/// <summary>
	/// Matched to propertyName by position: entry i here is the text id for propertyName[i].
	/// </summary>
	public List<int> propertyNameId;		//表示属性名称列表。
	
	//默认的属性列表.用于在列表undefine的时候使用
	private List<string> DefaultRoleDataPNames = new List<string>()
	{
		"level",
		"member_num",
		"ph_atk",
		"mg_atk",
		"ph_def",
		"mg_def",
		"hp",
		"am_ph_atk",
		"am_mg_atk",
		"am_ph_def",
		"am_mg_def",
		"am_hp",
		"force"
	};
	
	//默认的属性列表.用于在列表undefine的时候使用
	private List<string> DefaultEquipPNames = new List<string>()
	{
		"level",
		"ph_atk",
		"mg_atk",
		"ph_def",
		"mg_def",
		"hp",
		"ph_atk_enhance",
		"mg_atk_enhance",
		"ph_def_enhance",
		"mg_def_enhance",
		"hp_enhance",
		"skill_enhance",
	};
	
	//名称对照——基于FlyStringResource表名称。
	private List<int> DefaultRoleDataNamesId = new List<int>()
	{
		71001,
		71002,
		71003,
		71004,
		71005,
		71006,
		71007,
		71008,
		71009,
		71010,
		71011,
		71012,
		71013,
	};
	
	//装备列表属性名称
	private List<int> DefaultEquipNamesId = new List<int>()
	{
		71101,
		71102,
		71103,
		71104,
		71105,
		71106,
		71107,
		71108,
		71109,
		71110,
		71111,
		71112,
	};
	
	/// <summary>
	/// Example: with 3 values, intervalTime 0.5 and lastIntervalTime 2, items appear at about t,
	/// t+0.5 and t+1.0, and End runs at about t+3.0.
	/// </summary>
	public float intervalTime = 0.5f;			//间隔显示时间
	public float lastIntervalTime = 2.0f;		//最后显示后的结束时间。
	public string itemPrefabStr = string.Empty;	//显示的属性值ui名。
	
	private int loopIndex = 0;					//当前输出的属性名在列表的位置
	private bool isShowTime = false;			//是否开启计时器
	
	private float startTime = 0;
	private float tempIntervalTime = 0.0f;
	
	private List<string> loopList = new List<string>();			//需要遍历的属性名列表。
	private List<int> loopList_int = new List<int>();			//属性名的Id列表。
	
	private Dictionary<string, FlyStrParam> propertyValue = new Dictionary<string, FlyStrParam>();
	
	//生成的属性值显示物体。
	private List<GameObject> refGoList = new List<GameObject>();

	private AssetRef assetRef = null;
	//外部传入对象的源属性和当前该对象的属性的源数据。
	public void SetDataSrc(System.Object objSrc)
	{
		if (isShowTime)
		{
			End();
		}
		
		//未设置显示位置
		if(null == locTran)
		{ 
			Logger.Assert(false, " Loc is Null! ");
			End();
			return;
		}

		isShowTime = false;
		// For eManual, the lists set in the Inspector stay in use; End keeps them, but clears them
		// for the other two types.
		if (objSrc == null ) 
		{
			Logger.Assert(false, (objSrc == null?"Src":"New") + " object is null!! ");
			return;
		}
		
		if(EPropertyType.eRoleData == ePType)
		{
			propertyName = DefaultRoleDataPNames;
			propertyNameId = DefaultRoleDataNamesId;
		}
		else if(EPropertyType.eEquip == ePType)
		{
			propertyName = DefaultEquipPNames;
			propertyNameId = DefaultEquipNamesId;
		}
		else if(EPropertyType.eManual == ePType)
		{
			Logger.LogMsg(" Nothing to Do !");
		}
		
		InitValueStrList (objSrc);
	}
	
	//设置滚动列表的属性值Str列表
	void InitValueStrList(System.Object srcObj)
	{
		Type srcType = srcObj.GetType();
		
		propertyValue.Clear ();
		loopList.Clear ();
		loopList_int.Clear ();
		
		FieldInfo fieldInfo = null;
		// The index grows for every name, even skipped ones, so propertyNameId stays in line with
		// propertyName.
		int index = -1;
		foreach (var str in propertyName) 
		{
			index ++;
			fieldInfo = srcType.GetField(str);
			if(null == fieldInfo)
			{
				Logger.LogWarning(" Property Name : "+str+ " Not Found!");
				continue;
			}
			
			object temp = fieldInfo.GetValue (srcObj);
			
			float val = ( temp.GetType() == typeof(float))? (float)temp: (int)temp;
			
			// Zero and negative values are left out of the show.
			if(0f >= val)
			{
				continue;
			}
			
			string v = val.ToString();
			
			// If a name appears twice, only its first appearance is kept.
			if(!loopList.Contains(str))
			{
				int vId = propertyNameId[index];
				
				propertyValue.Add(str, new FlyStrParam(vId, v, (val>0)?EFlyStrType.Normal:EFlyStrType.Lose));
				loopList.Add(str);
				loopList_int.Add(vId);
			}
		}
	}	
	
	public void BeginShow()
	{
		if(null == propertyValue || 0 >= propertyValue.Count)
		{
            Logger.Assert(false, " ------ Nothing to Show!");
            End();
			return;
		}
		
		// startTime is not reset here, so the first item comes on the first Update once
		// intervalTime has passed since the last spawn, which on a fresh component means at once.
		isShowTime = true;
		loopIndex = 0;
		tempIntervalTime = intervalTime;
	}

	//属性显示结束事件
	void End()
	{
		isShowTime = false;
		if (EPropertyType.eManual != ePType)
		{
			propertyName = null;
		}
		loopIndex = 0;
		propertyValue.Clear ();
		loopList.Clear ();
		loopList_int.Clear ();
		ReleaseAsset ();
	}

	//释放生成的属性设置
	void ReleaseAsset(){
		
		GameObject tempGo = null;
		if (null != refGoList) {
			for (int i = 0; i < refGoList.Count; i++) {
				tempGo = refGoList[i];
				// Removing an entry and stepping i back keeps i at 0, so the list is emptied from
				// the front.
				refGoList.RemoveAt(i);
				i--;
				GameObject.DestroyImmediate(tempGo);
			}
		}
		refGoList.Clear();
		
		if (null != assetRef) {
			assetRef.Release();
			assetRef = null;
		}

	}

	// Update is called once per frame
	void Update () {
		if(!isShowTime)
		{
			return;
		}
		
		//还未到生成下一个属性图像的时间
		if ( startTime + tempIntervalTime > Time.realtimeSinceStartup ) {
			return ;
		}
		
		NewOne ();
	}
	
	void NewOne()
	{
		// This check is reached once lastIntervalTime has passed after the final item.
		if (loopIndex >= loopList.Count) 
		{
			End ();
			return;
		}
        if (null == assetRef)
        {
            // The prefab is loaded once and kept until End releases it, so every item uses the
            // same asset.
            assetRef = IResFact.Inst().LoadAssetImmediately(itemPrefabStr, true);
            if (null == assetRef)
            {
                End();
                return;
            }
        }

		GameObject refGo = GameObject.Instantiate (assetRef.Asset, new Vector3 (10000, 10000, 1), Quaternion.identity) as GameObject;
		if (null == refGo) {
			Logger.Assert (false, " refGo is null! ");
			End ();
			return;
		}
		
		refGo.transform.parent = locTran;
		refGo.transform.localScale = Vector3.one;
		refGo.transform.localPosition = Vector3.zero;
		// The item takes its parent's layer so that the same camera renders it.
		GameObjectExtension.SetLayerRecursively(refGo,(locTran.gameObject).layer);
		
		//修改层级，让生成的属性值能够显示在层级的最上层
		UIPanel panel = refGo.GetComponent<UIPanel> ();
		// Gives each new item the next free panel depth, so later items draw on top of earlier
		// ones.
		panel.depth = UIPanel.nextUnusedDepth;
		
		FlyStrItem item = refGo.GetComponent (typeof(FlyStrItem)) as FlyStrItem;
		if (null == item) {
			Logger.Assert (false, " not found FlyStrItem from New Go of FlyStrItem! ");
			End ();
			return;
		}

		string prop = loopList [loopIndex];
		// The index moves forward only after the prefab has been spawned and checked.
		int propId =loopList_int [loopIndex++];
		
		if (!propertyValue.ContainsKey (prop)) {
			Logger.Assert (false, " ----- PropertyValue key:" + prop);
		} else {
			item.SetString (new FlyStrParam (propId, prop, propertyValue [prop].sType), 
				propertyValue [prop]);
			
			item.BeginShow ();
		}
		
		refGoList.Add (refGo);
		
		//重置计时器时间
		startTime = Time.realtimeSinceStartup;
		// After the last item, the wait becomes lastIntervalTime and the next Update call ends the
		// show.
		if (loopIndex == loopList.Count)
		{
			tempIntervalTime = lastIntervalTime;
		}
	}
	
	/// <summary>
	/// Makes sure spawned items and the loaded prefab are released when this component is
	/// destroyed.
	/// </summary>
	void OnDestroy(){
		End ();
	}
}
