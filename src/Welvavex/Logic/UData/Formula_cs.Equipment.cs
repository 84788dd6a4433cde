/*
 * Static helpers that read configuration tables and the LocalUserData singleton to answer game
 * questions about cards, equipment, items, formations, stages, bags and missions. Equipment data
 * moves between three shapes, the network equipment record, equipment_list rows and EquipData, and
 * converters run in both directions. The heaviest path is GetRoleDataEquipData. It finds a role's
 * equipment package through GetPlayerPackageByFormIdx, adds each item's stats through the
 * out-array overload, counts pieces per set and folds in set bonuses through AddEquipentInfo.
 * Formation edits write straight into LocalUserData dictionaries, so callers see the changes at
 * once, and UpdateUI lets them fire the refresh event afterwards.
 */
using ZensaRix.Db;
using ZensaRix.NetWork;
using ZensaRix.Util;
using Welvavex.Logic.PlayerPackage;
using System.Collections.Generic;
using System.Reflection;
using System;
using ZensaRix.UI;
namespace Welvavex.Logic.UData
{
	public partial class Formula_cs
	{
		//refresh UI
		public static void UpdateUI() 
		{
			// The event is raised only when a handler is attached, so calling this with no
			// listeners does nothing.
			if(GUIEventMgr.EventRefreshUICB != null)
				GUIEventMgr.EventRefreshUICB();
		}
		//卡牌信息 
        public static all_cards_info.all_cards_info_data GetAllCardsInfoById(int card_id)
		{
			// Reads the cached card table held by LocalUserData; an unknown id returns null
			// instead of reaching the indexer.
			if(!LocalUserData.GetInstance().cardGet_CardId.ContainsKey(card_id))
				return null;
			return LocalUserData.GetInstance().cardGet_CardId[card_id];
		}
        public static all_cards_info.all_cards_info_data GetAllCardsInfoByIdFromDB(int card_id)
		{
			// Skips the cache and queries the all_cards_info table directly, matching the card_id
			// column against the id converted to text; the first matching row is returned.
			return all_cards_info.GetFirstDataByQuery(new string[]{"card_id"},new string[]{"="},new string[]{Convert.ToString(card_id)});
		}
		//角色 ： 卡牌信息中的第一个参数  我的军阵中的第一个参数 ， 新增角色里面的az名字->card_id
		//ghost_card	魂魄，碎片//卡牌信息中的第二个参数  我的军阵中的第二个参数->card_id
		// 获得 魂魄的数量
		public static int GetPlayerSoulNumByAllCardInfoCardId(int allCardsId)
		{
			// Without role data there is nothing to search, so the count falls back to 0 with a
			// warning.
			if (LocalUserData.GetInstance().roleDatas == null)
			{
				Logger.LogWarning(" GetPlayerSoulNumByAllCardInfoCardId: localUserdata roleDatas is Null! ");
				return 0;
			}

			// The given id is first mapped through GetCardIdBySoulCardId, and role entries are
			// compared against that mapped id rather than the argument.
			int rcId = GetCardIdBySoulCardId(allCardsId);
			int tempCount = LocalUserData.GetInstance().roleDatas.Count;
			// Linear scan in which the first role whose card_id matches supplies soul_num; if no
			// role matches, the result is also 0.
			for (int i = 0; i < tempCount; i++)
			{
				if (rcId == LocalUserData.GetInstance().roleDatas[i].cardListData.card_id)
				{
					return LocalUserData.GetInstance().roleDatas[i].cardListData.soul_num;
				}
			}
			return 0;
		}
		// 体力精力CD
		public static int GetSiaCool( int type)
		{
			// The table's recover_time for this type is multiplied by 60, so a recover_time of 6
			// gives 360.
			return recover_info.GetDataById( type ).recover_time * 60 ;
		}
		//装备信息
		public static equipment_info.equipment_info_data GetEquipInfoById( int equipId )
		{
			equipment_info.equipment_info_data eData = equipment_info.GetDataById(equipId);
			// A missing row only triggers an assert; the null is still returned to the caller.
			if(eData == null)
				Logger.Assert(false,"Query equipment_info failed! id : " + equipId);
			return eData;
		}
		public static equipment_list.equipment_list_data GetEquipListByNetEquip(ZensaRix.NetWork.equipment equip)
		{
			// Copies the network record's stats field by field into a fresh row. The *_ehc fields
			// map onto the *_enhance fields, and skill_enhance is left at its default.
			equipment_list.equipment_list_data neData = new equipment_list.equipment_list_data();
			neData.level = equip.level;
			neData.id = equip.eid;
			neData.ph_atk = equip.ph_atk;
			neData.mg_atk = equip.mg_atk;
			neData.ph_def = equip.ph_def;
			neData.mg_def = equip.mg_def;
			neData.hp = equip.hp;
			neData.ph_atk_enhance = equip.ph_atk_ehc;
			neData.mg_atk_enhance = equip.mg_atk_ehc;
			neData.ph_def_enhance = equip.ph_def_ehc;
			neData.mg_def_enhance = equip.mg_def_ehc;
			neData.hp_enhance = equip.hp_ehc;
			return neData;
		}
		public static equipment_list.equipment_list_data GetEquipListByEquipInfo(equipment_info.equipment_info_data equip)
		{
			if(equip == null)
				return null;

			// Builds a row for a newly obtained item: level is fixed at 1 and every stat comes
			// from the table's base values, including skill_enhance.
			equipment_list.equipment_list_data eData = new equipment_list.equipment_list_data();

			eData.level = 1;
			eData.id = equip.id;
			eData.ph_atk = equip.ph_atk;
			eData.mg_atk = equip.mg_atk;
			eData.ph_def = equip.ph_def;
			eData.mg_def = equip.mg_def;
			eData.hp = equip.hp;
			eData.ph_atk_enhance = equip.ph_atk_enhance;
			eData.mg_atk_enhance = equip.mg_atk_enhance;
			eData.ph_def_enhance = equip.ph_def_enhance;
			eData.mg_def_enhance = equip.mg_def_enhance;
			eData.hp_enhance = equip.hp_enhance;
			eData.skill_enhance = equip.skill_enhance;
			return eData;
		}
		public static EquipData  GetEquipDataByNetEquip(equipment equip)
		{
			// The EquipData is tagged with EIndenti.eEquipListId, and Fresh is called before it is
			// returned, so callers receive an already refreshed object.
			EquipData eData = new EquipData(equip, EIndenti.eEquipListId);
			eData.Fresh();
			return eData;
		}
		public static equipment GetNetEquip(equipment_list.equipment_list_data data)
		{
			// Reverse of GetEquipListByNetEquip. The enhance values are cast to int, which
			// truncates any fraction, so 12.7 becomes 12. skill_enhance has no counterpart in the
			// network record.
			equipment eqt = new equipment();
			eqt.level = data.level;
			eqt.eid = data.id;
			eqt.ph_atk = data.ph_atk;
			eqt.mg_atk = data.mg_atk;
			eqt.ph_def = data.ph_def;
			eqt.mg_def = data.mg_def;
			eqt.hp = data.hp;
			eqt.ph_atk_ehc = (int)data.ph_atk_enhance;
			eqt.mg_atk_ehc = (int)data.mg_atk_enhance;
			eqt.ph_def_ehc = (int)data.ph_def_enhance;
			eqt.mg_def_ehc = (int)data.mg_def_enhance;
			eqt.hp_ehc = (int)data.hp_enhance;
			eqt.level = data.level;
			return eqt;
		}
		public static IPlayerPackage GetPlayerPackageByFormIdx(int idx, EPlayerPackageType pType)
		{
			// Only the equipment package type is handled; every other type asserts and falls
			// through to null. The key is whatever idx the caller passes, and GetRoleDataEquipData
			// passes a card list id.
			switch(pType)
			{
				case EPlayerPackageType.eEquipment :
					// If the key is missing, the assert runs first and null is returned.
					if( !LocalUserData.GetInstance().mPlayerPackageData.mEquipPackage.ContainsKey(idx) )
					{
						Logger.Assert(false, "PalyerEquipmentPackage not found id :" + idx);
						return null;
					}
					return LocalUserData.GetInstance().mPlayerPackageData.mEquipPackage[idx];
				default :
				{
					Logger.Assert(false ,"Only Support Equipment Package Now!");
				}
				break;
			}
			return null;
		}
		//获得道具类型
		public static EItemType GetItemType(int id)
		{
			// eNone is returned when no configured range contains the id.
			EItemType eType = EItemType.eNone;
			IList<id_info.id_info_data> list = id_info.dataMap.Values;
			int count = list.Count;

			// Every range is checked without breaking, so when ranges overlap, the last matching
			// entry in dataMap's order decides the type. For example, id 1500 inside a 1000–1999
			// range takes that row's item_type.
			for(int i = 0; i < count; ++i)
			{
				id_info.id_info_data data = list[i];
				if(id <= data.id_end && id >= data.id_start)
					eType = (EItemType)data.item_type;
			}
			return eType;
		}
		//同步更换军团中阵型位置（此时为本地修改）
		public static void ChangeLegionInGloryForm(int index , RoleData rd)
		{
			// Forwards the slot index and role unchanged to GameActInstance.UpdateDottForm_Native.
			LocalUserData.GetInstance().GameActInstance.UpdateDottForm_Native(index, rd);
		}
		//同步更换我的阵型位置
		public static void ChangeLegionInPlayerForm(int index , RoleData rd, List<playerForm> pForms)
		{
			// 判断是否存在 该类型阵型，不存在则把pForms写入localUserdata
			if(! LocalUserData.GetInstance().formDatasDic.ContainsKey((int)LocalUserData.GetInstance().curFormationtype))
			{
				// When the current formation type has no dictionary yet, every entry in pForms is
				// added through AddNewForm and nothing else happens.
				AddNewForm(pForms);
				return ;
			}
			// The removals below use formListData.idx as the key of this dictionary.
			Dictionary<int,FormListData>  formDic =  LocalUserData.GetInstance().formDatasDic[(int)LocalUserData.GetInstance().curFormationtype];

			FormListData caData = null;
			FormListData fLData = null;
			int tempKey = 0;
			//新卡牌军阵检测
			foreach (FormListData tempForm in formDic.Values)
			{
				if(tempForm == null)
					continue;

				if( rd != null && tempForm.cardListData.id == rd.cardListData.id)
				{
					caData  = tempForm;
					tempKey = tempForm.formListData.idx;
				}
				//旧卡牌寻找
				if( tempForm.formListData.idx == index)
				{
					fLData = tempForm;
				}
			}

			// If rd's card already sits in a different slot, that old slot is removed so the card
			// moves instead of appearing twice. For example, with the card in slot 2 and index 4,
			// slot 2 is dropped and slot 4 is then updated.
			if(caData  != null && tempKey != index)
			{
				caData = null;
				formDic.Remove(tempKey);
			}
			// No entry at the target slot means the slot is new, and the whole pForms list is
			// added, not just the one slot.
			if(fLData == null)
			{
				AddNewForm(pForms);
				return;
			}
			// 有更新
			if(rd != null)
			{
				fLData.cardListData = rd.cardListData;
				playerForm pForm  = pForms.Find(p => p.idx == index);
				if(pForm == null)
					return ;
				fLData.formListData =GetFormListByPlayerForm(pForm);
			}
			// 删除操作
			else
			{		
				// A null rd clears the slot. The slot is removed only while its card is still
				// among the player's roles; otherwise an assert fires and the slot stays.
				if( !LocalUserData.GetInstance().roleDatasDic.ContainsKey(fLData.cardListData.id) )
				{
					Logger.Assert(false, " cardListData id wrong! cardlistId  :  " + fLData.cardListData.id);
					return;
				}
				formDic.Remove(fLData.formListData.idx);
				fLData = null;
			}
		}
		public static void AddNewForm(List<playerForm> pfs)
		{
			// Each playerForm is copied into a new form_list row and registered through
			// LocalUserData.AddFormData. This method itself does not check for slots that already
			// exist.
			foreach(playerForm pf in pfs)
			{
				form_list.form_list_data flData = new form_list.form_list_data();
				flData.form_id = pf.form_id;
				flData.card_id = pf.card_id;
				flData.pos_x = pf.pos_x;
				flData.pos_z = pf.pos_z;
				flData.idx = pf.idx;
				LocalUserData.GetInstance().AddFormData(flData);
			}
		}
		public static object GetItemDataByID(int id,Action<object> cardCB,Action<object> equipCB,Action<object> runeCB,Action<object> fragCB=null,Action<object> propCB = null, Action<object> drawings = null,Action<object> material = null, Action<object> resCB = null)
		{
			// Dispatches on the id's range type from GetItemType. The matching table row is
			// fetched, passed to the callback for that kind and also returned. Callbacks may be
			// null, and an id whose type has no case returns null.
			object obj = null;
			EItemType type = GetItemType(id);
			switch(type)
			{
			//card
			case EItemType.eCard://获得英雄
			case EItemType.eSoulCard://获得英雄碎片
			case EItemType.eSoldierCard://士兵卡
				// All three card kinds are returned only when present in the cached card table;
				// otherwise obj stays null and cardCB is not called.
				if(LocalUserData.GetInstance().cardGet_CardId.ContainsKey(id))
				{
					obj = LocalUserData.GetInstance().cardGet_CardId[id];
					//get card callback
					if(cardCB!=null)
						cardCB(obj);
				}
				break;
			//equip
			case EItemType.eEquip://获得武器或战马，盔甲，或者头盔
				obj = equipment_info.GetDataById(id);
				equipment_info.equipment_info_data eifData = (equipment_info.equipment_info_data)obj;
				// Equipment rows are split by type: equipment and treasure fragments go to fragCB,
				// and all other equipment goes to equipCB.
				if(eifData.type == (int)EEquipmentType.eEquipFrag || eifData.type == (int)EEquipmentType.eTreaFrag)
				{
					if(fragCB != null)
						fragCB(obj);
				}
				else
				{
					if(equipCB!=null)
						equipCB(obj);
				}
				break;
			case EItemType.eRune://宝石
				obj = rune_info.GetDataById(id);
				if(runeCB!=null)
					runeCB(obj);
				break;
			case EItemType.eProp:
				obj = item_info.GetDataById(id);
				if(propCB != null)
					propCB(obj);
				break;
			case EItemType.eResource:
				obj = resource_info.GetDataById(id);
				if(resCB != null)
					resCB(obj);   
				break;
				//图纸
			case EItemType.eBulePrintPlan:
				obj = equipment_blueprint_info .GetDataById(id);
				if(drawings != null)
					drawings(obj);
				break;
				//材料
			case EItemType.eBulePrintItem:
				// Both blueprint kinds read equipment_blueprint_info and differ only in which
				// callback receives the row.
				obj=equipment_blueprint_info.GetDataById(id);
				if(material!=null)
					material(obj);
				break;
			}
			return obj;
		}
		public static item_info.item_info_data GetItemInfoByID(int id)
		{
			item_info.item_info_data iData = item_info.GetDataById(id);
			// An unknown id asserts and returns null.
			if(iData == null)
			{
				Logger.Assert(false, "error! invaild parameter = "+id);
				return null;
			}
			return iData;
		}
		//装备信息
		public static void ValueCopy(object src , object des)
		{
			// Shallow copy by reflection: each public field of src is read and written to the
			// field of the same name on des.
			if( src == null || des == null)
			{
				Logger.LogWarning("ValueCope object could not be null!");
				return;
			}

			// Exact runtime type equality is required, so a base and derived pair is rejected even
			// where the fields would line up.
			if( !src.GetType().Equals(des.GetType() ) )
			{
				Logger.LogWarning("o1's Type and o2's Type and not Same! ");
				return;
			}

			FieldInfo[] fieldInfos = src.GetType().GetFields();
			if( fieldInfos == null || fieldInfos.Length <= 0 )
			{
				return;
			}

			string name = string.Empty;
			for (int i = 0, max = fieldInfos.Length; i < max; i++)
			{
				name = fieldInfos[i].Name;
				// Reference-typed fields end up pointing at the same objects in both instances.
				des.GetType().GetField(name).SetValue(des ,fieldInfos[i].GetValue(src) );
			}
		}
		public static void GetRoleDataEquipData( RoleData rd, ref card_list.card_list_data totalRaise)
		{
			if(rd == null || rd.cardListData == null)
				return ;

			// Forwards the role's card list id to the main overload.
			GetRoleDataEquipData(ref totalRaise, rd.cardListData.id);

		}
		public static void GetRoleDataEquipData(ref card_list.card_list_data totalRaise, int cardListId)
		{
			// Accumulates one role's equipment bonus into totalRaise. The role must exist and own
			// a non-empty equipment package; otherwise totalRaise is left untouched.
			if( ! LocalUserData.GetInstance().roleDatasDic.ContainsKey(cardListId) )
				return ; 

			IPlayerPackage ipPackage = GetPlayerPackageByFormIdx(cardListId, EPlayerPackageType.eEquipment);
			if( ipPackage == null)
				return ; 

			List<IPackageItem> ipEquipList = ipPackage.GetPlayerPackageList();
			if(ipEquipList == null || 0 >= ipEquipList.Count)
				return ; 

			RoleData rData  =LocalUserData.GetInstance().roleDatasDic[cardListId];
			// A null totalRaise is replaced with a new row, and because it is passed by ref, the
			// caller receives that row.
			if(totalRaise == null)
			{
				totalRaise = new card_list.card_list_data();
			}
			
			// 先计算 装备原始加成
			IPackageItem ipTempItem = null;
			EquipData tempData = null;
			float[] raiseData = null;
			// Running totals, kept in the out-array order [hp, ph_atk, mg_atk, ph_def, mg_def].
			float[] totalRa = new float[5];

			// 计算所有的装备套装属性
			Dictionary<int, int> equipIds = new Dictionary<int, int>();
			foreach(IPackageItem ipItem in ipEquipList)
			{
				if(ipItem == null)
					continue;

				ipTempItem  = ipItem;
				if(ipTempItem == null)
					continue;
				tempData = (EquipData)ipTempItem.GetData();

				if(tempData == null)
					continue; 
				
                // Per-piece stats come from the out-array overload, which uses the role's own card
                // stats as the base for percentage bonuses.
                GetRoleDataEquipData( rData.cardListData, tempData, out raiseData);

				//add to totalRa;
				if(raiseData != null && totalRa.Length == raiseData.Length)
				{
					for(int i = 0; i < totalRa.Length; ++i)
					{
						// Each piece's value is truncated before it is summed, so two pieces worth
						// 10.6 add up to 20, not 21.
						totalRa[i] += (int)raiseData[i];
					}
				}
				if(tempData.equip_Info.set_id == 0)
					continue;

				if(equipIds.ContainsKey(tempData.equip_Info.set_id))
				{
					equipIds[tempData.equip_Info.set_id]++;
				}
				else
				{
					equipIds.Add(tempData.equip_Info.set_id, 1);
				}
			}
			// now add out put
			totalRaise.hp 	  = (int)totalRa[0];
			totalRaise.ph_atk = (int)totalRa[1];
			totalRaise.mg_atk = (int)totalRa[2];
			totalRaise.ph_def = (int)totalRa[3];
			totalRaise.mg_def = (int)totalRa[4];
			equipment_set_info.equipment_set_info_data setInfo = null;
			equipment_set_info.equipment_set_info_data setInfo2   = null;
			equipment_set_info.equipment_set_info_data setInfo3   = null;
			equipment_set_info.equipment_set_info_data setInfo4   = null;
            // Set bonuses are tiered. Two pieces take the 2-piece row, three pieces sum the 2- and
            // 3-piece rows, and four pieces sum the 2-, 3- and 4-piece rows; any other count gives
            // nothing. Lookups go through tempData, the last EquipData read in the loop above.
            foreach( KeyValuePair<int, int> tKey in equipIds)
			{
				setInfo = null;
				if(tKey.Value == 2)
				{
					setInfo = tempData.GetEquipSetInfoByNum(2, tKey.Key);
				}
				else if(tKey.Value == 3)
				{
					setInfo2 = tempData.GetEquipSetInfoByNum(2, tKey.Key);
                    setInfo3 = tempData.GetEquipSetInfoByNum(3, tKey.Key);
					setInfo  =  AddEquipentInfo(setInfo2, setInfo3);
				}
				else if(tKey.Value ==4)
				{
					setInfo2 = tempData.GetEquipSetInfoByNum(2, tKey.Key);
                    setInfo3 = tempData.GetEquipSetInfoByNum(3, tKey.Key);
                    setInfo4 = tempData.GetEquipSetInfoByNum(4,tKey.Key);
                    setInfo  = AddEquipentInfo(setInfo2, setInfo3);
                    setInfo  = AddEquipentInfo(setInfo, setInfo4);
				}
				else
				{
					continue;
				}
				// new Add 
				if(setInfo != null)
				{
					// Flat set values are added first, and the percentages then scale totals that
					// already include them. For example, a ph_atk total of 100 with a set ph_atk
					// of 20 and ph_atk_enhance of 10 gives 120, then 120 + 12 = 132.
					if( setInfo.ph_atk != 0)
						totalRaise.ph_atk += setInfo.ph_atk ;

					if(setInfo.mg_atk != 0)
						totalRaise.mg_atk += setInfo.mg_atk;

					if( setInfo.ph_def != 0)
						totalRaise.ph_def += setInfo.ph_def;

					if( setInfo.mg_def!= 0)
						totalRaise.mg_def += setInfo.mg_def;

					if(setInfo.hp != 0)
						totalRaise.hp += setInfo.hp;

					if(! UnityEngine.Mathf.Approximately(0, setInfo.ph_atk_enhance) )
					{
						totalRaise.ph_atk += (int)(totalRaise.ph_atk * (setInfo.ph_atk_enhance / 100.0f));
					}
					if(! UnityEngine.Mathf.Approximately(0, setInfo.mg_atk_enhance) )
					{
						// The magic-attack percent scales the mg_atk total built above.
						totalRaise.mg_atk += (int)(totalRaise.mg_atk * (setInfo.mg_atk_enhance / 100.0f));
					}
					if(! UnityEngine.Mathf.Approximately(0, setInfo.ph_def_enhance) )
					{
						totalRaise.ph_def += (int)(totalRaise.ph_def * (setInfo.ph_def_enhance / 100.0f));
					}
					if(! UnityEngine.Mathf.Approximately(0, setInfo.mg_def_enhance) )
					{
						totalRaise.mg_def += (int)(totalRaise.mg_def * (setInfo.mg_def_enhance / 100.0f));
					}
					if(! UnityEngine.Mathf.Approximately(0, setInfo.hp_enhance) )
					{
						totalRaise.hp += (int)(totalRaise.hp * (setInfo.hp_enhance / 100.0f));
					}
					if(! UnityEngine.Mathf.Approximately(0, setInfo.skill_enhance) )
					{
						//必杀技暂时不加成
					}
				}
			}
		}
        /// <summary>
        /// Adds every stat of two into one and returns one itself, so the first argument is changed
        /// in place.
        /// </summary>
        private static equipment_set_info.equipment_set_info_data AddEquipentInfo(
            equipment_set_info.equipment_set_info_data one,
            equipment_set_info.equipment_set_info_data two)
        {
            one.ph_atk+= two.ph_atk ;
            one.mg_atk += two.mg_atk;
            one.ph_def += two.ph_def;
            one.mg_def += two.mg_def;
            one.hp += two.hp;                    
            one.ph_atk_enhance += two.ph_atk_enhance;
            one.mg_atk_enhance += two.mg_atk_enhance;
            one.ph_def_enhance += two.ph_def_enhance;
            one.mg_def_enhance += two.mg_def_enhance;
            one.hp_enhance += two.hp_enhance;
            one.skill_enhance += two.skill_enhance;
            return one;
        }
		// output  float[5]  [hp, ph_atk, mg_atk, ph_def, mg_def] 
		public static void GetRoleDataEquipData(card_list.card_list_data srcData,EquipData eData, out float[] raise)
		{
			// raise is always a new five-element array, so a null srcData leaves the caller with
			// zeros rather than null.
			raise = new float[5];
			// 正常的装备数值
			if(srcData == null)
			{
				Logger.LogWarning("GetRoleDataEquipData srcData is Null!");
				return ;
			}
			// Each stat is the card's base value times the item's enhance percent, plus the item's
			// flat value. For example, base ph_atk 200 with ph_atk_enhance 10 and flat ph_atk 30
			// gives 200 × 0.1 + 30 = 50.
			raise[1] = ((srcData.ph_atk * (eData.equip_List.ph_atk_enhance * 0.01f)) + eData.equip_List.ph_atk);
			raise[2] = ((srcData.mg_atk * (eData.equip_List.mg_atk_enhance * 0.01f)) + eData.equip_List.mg_atk);
			raise[3]=  ((srcData.ph_def * (eData.equip_List.ph_def_enhance * 0.01f)) + eData.equip_List.ph_def);
			raise[4] = ((srcData.mg_def * (eData.equip_List.mg_def_enhance * 0.01f)) + eData.equip_List.mg_def);
			raise[0] = ((srcData.hp * (eData.equip_List.hp_enhance * 0.01f)) + eData.equip_List.hp);
		}
		//==================================
		// 玩家卡牌信息 改变
		// changeDic => add key
		// ========================================
		public static void ProCardListProperty(card_list.card_list_data baseData, card_list.card_list_data raiseData)
		{
			// Adds each listed field of raiseData onto baseData in place; a null raiseData changes
			// nothing.
			if(raiseData == null)
			{
				return ;
			}
			if(baseData == null)
				baseData = new card_list.card_list_data();

			baseData.hp  += raiseData.hp;
			baseData.mg_def += raiseData.mg_def;
			baseData.mg_atk += raiseData.mg_atk;
			baseData.ph_atk += raiseData.ph_atk;
			baseData.ph_def += raiseData.ph_def;
			baseData.am_hp  +=raiseData.am_hp;
			baseData.am_mg_def += raiseData.am_mg_def;
			baseData.am_mg_atk += raiseData.am_mg_atk;
			baseData.am_ph_atk += raiseData.am_ph_atk;
			baseData.am_ph_def += raiseData.am_ph_def;
			baseData.hit_rate += raiseData.hit_rate;
			baseData.dodge  +=raiseData.dodge;
			baseData.crit += raiseData.crit;
			baseData.anti_crit  +=raiseData.anti_crit;
			baseData.member_num  +=raiseData.member_num;
			baseData.level +=raiseData.level;
			baseData.quality  +=raiseData.quality;
			baseData.star += raiseData.star;
			baseData.grade  +=raiseData.grade;
			baseData.grade_exp  +=raiseData.grade_exp;
		}
		// 成长卡，战斗成长 
		public static void FreshCardListHighProperty(RoleData rd)
		{
			if(rd == null)
				return ;
		}
		// ===============================节~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~`
		// 根据装备等级需求计算每次强化所需的金钱数 
		// 例:装备1 某个功能强化列表中进阶数值0 基础消耗1000 原始数值80点
		// 防魔强化一次需要消耗金币 80x0+1000=1000小于1000金币强化失败。
		// 大于等于1000金币扣除1000后防魔上升80点
		public static float GetEquipStrengthenCost(EquipData eData)
		{
			// 升级 需要 算法
			int level = eData.equip_List.level;
			int build_consume_up = eData.equip_Info.build_consume_up;
			int build_consume = eData.equip_Info.build_consume;
			// The cost grows linearly with the current level. For example, level 2 with
			// build_consume_up 80 and build_consume 1000 gives 2 × 80 + 1000 = 1160.
			return level * build_consume_up + build_consume;
		}


		//根据装备等级算出，出售该装备需要消耗的金额
		public static float GetEquipmentSellValue(EquipData eData)
		{
			int level = eData.equip_List.level;
			int sell_consume_up = eData.equip_Info.sell_consume_up;
			int sell_consume = eData.equip_Info.sell_consume;

			// (level + 1) / 2 uses integer division, so an odd level and the even level after it
			// share a factor. With sell_consume_up 10 and sell_consume 50, level 3 gives 3 × 2 ×
			// 10 + 50 = 110, and level 4 gives 4 × 2 × 10 + 50 = 130.
			return level * ((level + 1) / 2) * sell_consume_up + sell_consume;
		}
		// 强化装备
		public static void FreshEquipmentData(EquipData eData , int levelUp)
		{
			if(eData == null )
			{
				Logger.Assert(false, "data is null :  FreshEquipmentData!!");
				return ;
			}
			// 强化数据总和
			eData.equip_List.hp += eData.equip_Info.hp_up  * levelUp;
			eData.equip_List.mg_def += eData.equip_Info.mg_def_up * levelUp;
			eData.equip_List.mg_atk +=eData.equip_Info.mg_atk_up * levelUp;
			eData.equip_List.ph_atk += eData.equip_Info.ph_atk_up * levelUp;
			eData.equip_List.ph_def += eData.equip_Info.ph_def_up * levelUp;

			eData.equip_List.hp_enhance += eData.equip_Info.hp_enhance_up * levelUp;
			eData.equip_List.mg_def_enhance += eData.equip_Info.mg_def_enhance_up * levelUp;
			eData.equip_List.mg_atk_enhance += eData.equip_Info.mg_atk_enhance_up *levelUp ;
			eData.equip_List.ph_atk_enhance +=eData.equip_Info.ph_atk_enhance_up * levelUp;
			eData.equip_List.ph_def_enhance += eData.equip_Info.ph_def_enhance_up * levelUp;
			eData.equip_List.level += levelUp;
		}
		// 获得 之后的装备信息
		public static EquipData GetNextEquipData(EquipData aData, int levelUp)
		{
			
			if(aData == null)
			{
				Logger.Assert(false, "data is null :  GetNextEquipData!!!");
				return null;
			}
			// Preview of the item after levelUp more levels. The same increments as
			// FreshEquipmentData are applied to a new row, leaving aData's equip_List unchanged.
			equipment_list.equipment_list_data data = new equipment_list.equipment_list_data();
			EquipData eData = new EquipData(data, EIndenti.eEquipListId);
			// 强化数据总和
			eData.equip_List.hp = aData.equip_List.hp + aData.equip_Info.hp_up  * levelUp;
			eData.equip_List.mg_def = aData.equip_List.mg_def + aData.equip_Info.mg_def_up * levelUp;
			eData.equip_List.mg_atk =aData.equip_List.mg_atk + aData.equip_Info.mg_atk_up * levelUp;
			eData.equip_List.ph_atk = aData.equip_List.ph_atk + aData.equip_Info.ph_atk_up * levelUp;
			eData.equip_List.ph_def = aData.equip_List.ph_def + aData.equip_Info.ph_def_up * levelUp;
			
			eData.equip_List.hp_enhance = aData.equip_List.hp_enhance + aData.equip_Info.hp_enhance_up * levelUp;
			eData.equip_List.mg_def_enhance = aData.equip_List.mg_def_enhance + aData.equip_Info.mg_def_enhance_up * levelUp;
			eData.equip_List.mg_atk_enhance = aData.equip_List.mg_atk_enhance + aData.equip_Info.mg_atk_enhance_up *levelUp ;
			eData.equip_List.ph_atk_enhance = aData.equip_List.ph_atk_enhance + aData.equip_Info.ph_atk_enhance_up * levelUp;
			eData.equip_List.ph_def_enhance = aData.equip_List.ph_def_enhance + aData.equip_Info.ph_def_enhance_up * levelUp;
			eData.equip_List.level = aData.equip_List.level + levelUp;

			// The info row and equipNet are assigned from aData rather than built anew, and refine
			// on that equipNet is then set to aData's refine plus levelUp.
			eData.equip_Info = aData.equip_Info;
			eData.equipNet = aData.equipNet;
			eData.equipNet.refine = aData.equipNet.refine + levelUp;
			return eData;
		}
		/// <summary>
		/// 获得关卡掉落的信息
		/// </summary>
		/// <returns>The stage drop item info.</returns>
		/// <param name="itemId">关卡Id</param>
		public static List<stage_info.stage_info_data> GetStageDropItemInfo(int itemId, Dictionary<string,string> rowName)
		{
			List<stage_info.stage_info_data> sData= new List<stage_info.stage_info_data>();
			List<stage_info.stage_info_data> tempData = null;
			List<int> tempAddList = new List<int>();
			// The columns reward_item1, reward_item2 and so on are queried for itemId in turn, up
			// to dropItemMaxCount.
			for(int i= 1; i <= dropItemMaxCount ; ++i)
			{
				// rewardItem{i}  的格式 
				tempData = stage_info.GetDataByQuery(new string[]{"reward_item" + i}, new string[]{"="}, new string[]{itemId.ToString()}, rowName); 
				if(tempData == null || 0 >= tempData.Count)
					continue ;
				
				for(int tt= 0, ttMax = tempData.Count; tt < ttMax; ++tt)
				{
					// A stage that lists the item in several columns is kept only once, in the
					// order it was first seen.
					if( !tempAddList.Contains(tempData[tt].id) )
					{
						tempAddList.Add(tempData[tt].id);
						sData.Add(tempData[tt]);
					}
				}
			}
			
			return sData;
		}

		/// <summary>
		/// 根据地图ID查询相应关卡信息
		/// </summary>
		/// <returns>The stage info by map identifier.</returns>
		/// <param name="map_id">Map identifier.</param>
		public static List<stage_info.stage_info_data> GetStageInfoByMapId(int map_id, Dictionary<string, string> rowName)
		{
			// rowName is passed through to the query unchanged.
			return stage_info.GetDataByQuery(new string[]{"map_id"}, new string[]{"="}, new string[]{map_id.ToString()}, rowName);
		}

		/// <summary>
		/// 显示该任务的去完成按钮，显示去完成按钮暂时包含：
		/// 1.免费抽卡次数 FREE_GACHA_TIMES : 33
		/// 2.虔诚抽卡次数 FAITH_GACHA_TIMES : 34
		/// 3.钻石抽卡次数 DIAMOND_GACHA_TIMES : 35
		/// 4.通关初级关卡 FINISH_EASY_LEVEL : 7
		/// 5.通关初级关卡X次 FINISH_EASY_LEVEL_TIMES : 37
		/// 6.通关高级关卡 FINISH_HARD_LEVEL : 32
		/// 7.通关高级关卡X次 FINISH_HARD_LEVEL_TIMES : 38
		/// 8.进化成蓝色英雄X个 FINISH_HERO_BLUE_EVOLVE_NUM : 72
		/// 9.进化成绿色英雄X个 FINISH_HERO_GREEN_EVOLVE_NUM : 73
		/// 10.进化成紫色英雄X个 FINISH_HERO_PURPLE_EVOLVE_NUM : 74
		/// </summary>
		/// <returns><c>true</c> if this instance show mission go to the specified data; otherwise, <c>false</c>.</returns>
		/// <param name="data">Data.</param>
		public static bool ShowMissionGoTo(quest_info.quest_info_data data)
		{
			// obj_type is cast to QuestType; the ten types named in the summary return true, and
			// all others return false.
			QuestType type = (QuestType)data.obj_type;
			if(type == QuestType.eFreeGachaTimes || type == QuestType.eFaithGachaTimes || type == QuestType.eDiamondGachaTimes)
			{
				return true;
			}
			
			if(type == QuestType.eFinishEasyLevel || type == QuestType.eFinishEasyLevelTimes || type == QuestType.eFinishHardLevel || type == QuestType.eFinishHardLevelTimes)
			{
				return true;
			}

			if(type == QuestType.eFinishHeroBlueEvolveNum || type == QuestType.eFinishHeroGreenEvolveNum || type == QuestType.eFinishHeroPurpleEvolveNum)
			{
				return true;
			}
			
			return false;
		}

		public static bag_info.bag_info_data GetEquipInfo(int type)
		{
			// Returns the first bag_info row whose bag_type equals type.
			List<bag_info.bag_info_data> dataList  = bag_info.GetDataByQuery(new string[]{"bag_type"},new string[]{"="},new string[]{Convert.ToString(type)});
			return dataList[0];
		}

		/// <summary>
		/// 获取背包出售奖励配置
		/// </summary>
		/// <returns>The pkg limit.</returns>
		/// <param name="type">1装备，0资源</param>
		public static bag_info.bag_info_data GetPkgLimit(int type)
		{
			List<bag_info.bag_info_data> dataList  = bag_info.GetDataByQuery(new string[]{"bag_type"},new string[]{"="},new string[]{Convert.ToString(type)});
			// Sorted by SortPkgLimit so the row with the largest pkg_limit comes first and is
			// returned.
			dataList.Sort(SortPkgLimit);
			return dataList[0];
		}

		/// <summary>
		/// 按pkg_limit降排序
		/// </summary>
		/// <returns>The event.</returns>
		/// <param name="limit1">Limit1.</param>
		/// <param name="limit2">Limit2.</param>
		private static int SortPkgLimit(bag_info.bag_info_data limit1,bag_info.bag_info_data limit2)
		{
			if (limit1.pkg_limit > limit2.pkg_limit)
			{
				return -1;//limit1排在前面
			}
			else if (limit1.pkg_limit < limit2.pkg_limit)
			{
				return 1;//limit2排在后面
			}
			
			return 0;//保持原来的顺序
		}

		public static quest_info.quest_info_data GetAllQuestInfoById(int id)
		{
			return quest_info.GetDataById(id);
		}
		
		public static daily_reward_info.daily_reward_info_data GetAllDailyQuestInfoById(int id)
		{
			daily_reward_info.daily_reward_info_data dData = null;
			dData = daily_reward_info.GetDataById(id);
			return dData;
		}
		
		///任务系统是否有任务完成
		public static bool MissionDone()
		{
			// Returns true as soon as one mission unlocked at the player's level is marked done;
			// missions above the player's level are ignored.
			if(LocalUserData.GetInstance().missions.Count > 0)
			{
				foreach( MissionData msData in LocalUserData.GetInstance().missions)
				{
					int openLevel = msData.data.open_level;
					//if plyer leval is not enough , filter it!
					if(openLevel > LocalUserData.GetInstance().userListData.level)
						continue;
					if(msData.done)
					{
						return true;
					}
				}
			}	
			return false;
		}
		
		public static bool MissionDone(MissionData data)
		{
			int obj_num = data.mission.done;
			// need_count picks the target. With 0, progress is compared with obj_length; with 1,
			// it is compared with obj_num; any other value is never done. For example, need_count
			// 1, obj_num 5 and done 5 gives true.
			if(data.data.need_count == 0)
			{
				if(obj_num >= data.data.obj_length)
					return true;
				else
					return false;
			}
			else if(data.data.need_count == 1)
			{
				if(obj_num >= data.data.obj_num)
					return true;
				else
					return false;
			}
			return false;
		}
		
		///所有日常任务完成提示功能
		public static int DailyMissionDone()
		{
			// Counts the done daily missions that are unlocked at the player's level; entries with
			// null data are skipped.
			int doneNum = 0;
			if(LocalUserData.GetInstance().dailyMissions.Count > 0)
			{
				foreach( DailyMissionData dData in LocalUserData.GetInstance().dailyMissions)
				{
					if(dData.data == null)
						continue;
					int openLevel = dData.data.open_level;
					//if plyer leval is not enough , filter it!
					if(openLevel > LocalUserData.GetInstance().userListData.level)
						continue;
					//铜钱副本：挂机赚钱0次时，任务还未完成
					if(dData.data.id == 30 && dData.mission.done == 0)
						continue;
					if(dData.done)
						++doneNum;
				}
			}	
			return doneNum;
		}
		public static bool DailyMissionDone(DailyMissionData data)
		{
			if(data == null || data.data == null)
			{
				Logger.Assert(false, "Error:DailyMissionData data is null");
				return false;
			}
			int obj_num = data.mission.done;

			// The progress check comes first, so mission 30 reaches its special case only while
			// its progress is below obj_num.
			if(obj_num >= data.data.obj_num)
				return true;
			
			if(data.data.id == 30)//挂机赚钱需要特别处理，挂机时间到就可以领取
				return true;
			return false;
		}

		/// <summary>
		/// 检查卡牌是否可以用来出征，返回TRUE可以正常使用，返回FALSE无法出征
		/// </summary>
		/// <returns><c>true</c> if this instance is card usable for FRM card_id; otherwise, <c>false</c>.</returns>
		/// <param name="cardListId">Card identifier.</param>
		public static  bool IsCardUseableForFrm(int cardListId)
		{
			// A card is rejected if the player does not own it, its role entry is null, or it is
			// still only a piece (has_card equals eCardPiece). A role whose cardListData is null
			// passes.
			if(! LocalUserData.GetInstance().roleDatasDic.ContainsKey(cardListId) )
			{
				Logger.LogWarning(" player haven't the card with id :" + cardListId);
				return false;
			}
			RoleData rData = LocalUserData.GetInstance().roleDatasDic[cardListId];
			if(rData == null)
			{
				Logger.LogWarning(" player's card with id :" + cardListId + " is Null!");
				return false;
			}
			//卡牌碎片（has_card值为0时）不能出战
			if(rData.cardListData != null)
				if(rData.cardListData.has_card == (int)ECardPieceStatus.eCardPiece)
			{
				Logger.LogWarning(" player's card with id :" + cardListId + " is CardSoul!");
				return false;
			}
			return true;
		}

		/// 获取卡牌id对应的士兵的卡牌id
		public static  int GetSoldierRoleIdByAllCardId(int cardId)
		{
			// Reads the cached card table, so only cards in cardGet_CardId resolve; -1 marks a
			// miss.
			all_cards_info.all_cards_info_data aData = GetAllCardsInfoById(cardId);
			if(aData == null)
			{
				Logger.LogWarning(" allcard_info not found card_id:" + cardId);
				return -1;
			}
			return aData.army_id;
		}
		public static int GetUserPowerLimit(int userLv)
		{
			// Returns the energy value of the user_level_info row for this level, or 0 when the
			// level has no row.
			user_level_info.user_level_info_data data  = user_level_info.GetDataById(userLv);
			if(data == null)
				return 0;
			return data.energy;
		}


		public static map_info.map_info_data GetMapInfo(int map_id, int difficulty)
		{
			// Both map_id and difficulty must match; the first matching row is returned, or null
			// if there is none.
			List<map_info.map_info_data> map_list  = map_info.GetDataByQuery(new string[]{"map_id","difficulty"},new string[]{"=","="},new string[]{map_id.ToString(),difficulty.ToString()});
			if(map_list == null || map_list.Count <= 0)
				return null;
			return map_list[0];
		}

		/// <summary>
		/// Mail数据初始化
		/// </summary>
		/// <param name="_data">Data.</param>
		public static void UpdateMailText(Mail _data)
		{
			// Only type 1 has a case, and that case takes no action; other types fall through.
			switch(_data.mail.type)
			{
			case 1://last nights dream
				break;
			}
		}
	}
}
