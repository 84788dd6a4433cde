/*
 * Presents equipment for one slot in one of two modes, picked by controlType when the frame
 * activates. In eFromAttr mode it reads all owned equipment of the slot type given by mPosFilter
 * and orders it. It then builds one row per piece from a template prefab, and each row's use
 * button sends its index to ReplaceEquip through GUI event 1150. In the other mode it looks up a
 * single piece tied to the latest PVE stage and shows it with a drop button whose stage text
 * reaches GoToGetCard through event 343. Activation needs the root and template that OnLoadAsset
 * loads, and OnDeactive removes the handlers OnActive adds and releases the template.
 */
using System;
using System.Collections.Generic;
using static ZensaRix.Db.equipment_info;
using ZensaRix.Db;
using static ZensaRix.Db.equipment_list;
using static ZensaRix.Db.stage_info;
using ZensaRix.MLan;
using ZensaRix.Res;
using ZensaRix.UI;
using ZensaRix.Util;
using Welvavex.Logic.Frame;
using Welvavex.Logic.PlayerPackage;
using Welvavex.Logic.Role.CoDef;
using Welvavex.Logic.Scene;
using Welvavex.Logic.UData;
using UnityEngine;

namespace Welvavex.Logic.UI.Frame
{
    public class ControlNoneEquip : GUIFrameDefaultImpl
    {
        /// <summary>
        /// Row template loaded in OnLoadAsset and instantiated once per entry by Refresh; released
        /// and set to null in OnDeactive.
        /// </summary>
        private AssetRef assetR;

        private string prefabPath = "UI/Prefab/Layer_Background/EquipControl3.prefab";
        private string heroitem = "UI/Prefab/Layer_Background/Equip_Icon.prefab";

        /// <summary>
        /// List shown in eFromAttr mode; the index written into each row's use button is an index
        /// into this list, so the list must keep its order while rows are shown.
        /// </summary>
        private List<EquipData> equipList = new List<EquipData> ();
        /// <summary>
        /// Stages collected by DropEnable; only the first entry drives the drop button, and the
        /// list is cleared on deactivation so entries don't pile up across openings.
        /// </summary>
        private  List<stage_info_data> cardDropList = new List<stage_info_data> ();

        /// <summary>
        /// Read in OnActive to choose the mode: eFromAttr lists owned equipment, and any other
        /// value shows the single drop-stage piece. It has to be set before activation.
        /// </summary>
        public EControlFrameType controlType = EControlFrameType.eNone;

        public ControlNoneEquip (int id)
            : base (id)
        {
        }

        /// <summary>
        /// Slot filter, -1 until set. In eFromAttr mode it is cast to EequipType; in the other mode
        /// it is passed with the latest stage id to pick the drop piece.
        /// </summary>
        private int posFilter = -1;

        public int mPosFilter {
            get { return posFilter; }
            set { posFilter = value; }
        }

        private int curItemNum = 1;

        public override void OnInitOnce ()
        {
            base.OnInitOnce ();
        }
       

        public override void OnActive ()
        {
            base.OnActive ();

            // Each handler added here is removed in OnDeactive with the same delegate; without
            // that pairing, every reopening would add another call.
            GUIEventMgr.funcs [23] += BackFrame;//android

            if (controlType == EControlFrameType.eFromAttr) {

                equipList = LocalUserData.GetInstance ().mPlayerPackageData.GetSomeEquipTypeAll ((EequipType)mPosFilter, -1, false, 0);

                // The list is sorted ascending by first attribute value, then regrouped and
                // reversed. Example: values 1 (cid 0), 2 (cid 5), 3 (cid 0) sort to [1,2,3],
                // regroup to [2,1,3] and reverse to [3,1,2], so pieces with cid 0 come first,
                // highest value first.
                equipList.Sort (SortEquipByPro);
                SortEquipByCid (ref equipList);

                Refresh (equipList);
            } else {
                RefReshItem (Formula_cs.GetCanCrossByDropStageId (IGameMapFactory.GetInstance ().GetLatestPveStage ().stageInfoData.id, posFilter));
            }

            // Hands the state manager the root and the ItemControl animation; OnDeactive shuts the
            // manager down.
            EquipStateManager.Inst ().SetEquipMainState (EquipMainstate.ENoneEquipControl, GetRoot (), GetRoot ().transform.FindChild ("ItemControl").GetComponent<Animation> ());

            GUIEventMgr.funcs [1150] += ReplaceEquip;//ok2
            GUIEventMgr.funcs [343] += GoToGetCard;//card
        }


        /// <summary>
        /// Moves every piece with cid 0 behind the rest, keeping their relative order, then
        /// reverses the whole list. As a result, cid-0 pieces end up first, and both groups come
        /// out in reverse of their sorted order. An empty list stays empty.
        /// </summary>
        private static void SortEquipByCid (ref List<EquipData> equipList)
        {
            List<EquipData> tempList = new List<EquipData> ();

            for (int i = 0; i < equipList.Count; i++) {

                EquipData tempData = equipList [i];

                if (tempData.equipNet.cid == 0) {
                    
                    tempList.Add (tempData);
                }
            }

            
            for (int i = 0; i < tempList.Count; i++) {

                equipList.Remove (tempList [i]);
            }

            equipList.AddRange (tempList);

            equipList.Reverse ();
        }


        /// <summary>
        /// Comparison for List.Sort: orders by the first value GetProStrAndValue yields for each
        /// piece, smaller first, with equal values returning 0. Each piece must yield at least one
        /// value, since index 0 is read without a check.
        /// </summary>
        public int SortEquipByPro (EquipData e1, EquipData e2)
        {
            
            List<string> tempEquipAttrName1 = new List<string> ();
            List<float> tempEquipAttrValue1 = new List<float> ();
            e1.GetProStrAndValue (ref tempEquipAttrName1, ref tempEquipAttrValue1);

            
            List<string> tempEquipAttrName2 = new List<string> ();
            List<float> tempEquipAttrValue2 = new List<float> ();
            e2.GetProStrAndValue (ref tempEquipAttrName2, ref tempEquipAttrValue2);

            if (tempEquipAttrValue1 [0] < tempEquipAttrValue2 [0]) {
                    return -1;
            } else if (tempEquipAttrValue1 [0] > tempEquipAttrValue2 [0]) {
                    return 1;
            } else {
                return 0;
            }
        }

        public override void OnDeactive ()
        {
            GUIEventMgr.funcs [23] -= BackFrame;//android

            GUIEventMgr.funcs [1150] -= ReplaceEquip;//ok2
            GUIEventMgr.funcs [343] -= GoToGetCard;//card

            if (assetR != null) {
                assetR.Release ();
                assetR = null;
            }

            // Cleared so that the next activation's DropEnable result and cardDropList[0] come
            // only from its own lookup.
            cardDropList.Clear ();



            EquipStateManager.Inst ().ShutDown ();

            base.OnDeactive ();

        }
        
        public void ReplaceEquip (GameObject btnGo, UnityEngine.Object obj, string command)
        {
            
            // command is the row index Refresh wrote into Btn_use, so "2" puts on equipList[2];
            // int.Parse throws on a non-numeric command.
            EquipTools.GetInstance ().TakeOnEquip (equipList [int.Parse (command)], -1);

        }


        public override void OnLoadAsset ()
        {
            base.OnLoadAsset ();
            
            // The frame prefab is loaded synchronously and made the root at once, so GetRoot works
            // as soon as this returns; the row template is kept in assetR for Refresh.
            OnLoadFinished (string.Empty, IResFact.Inst ().LoadAssetImmediately (prefabPath, true));

            assetR = IResFact.Inst ().LoadAssetImmediately (heroitem, true);
            
        }


        private void OnLoadFinished (string name, AssetRef asset)
        {
            
            GameObject objParent = InstantiateFrame (asset.Asset);

            SetRoot (objParent);

            // hero_list is switched on here; its child widgets are switched on per mode by Refresh
            // or RefReshItem.
            GetRoot ().transform.FindChild ("hero_list").gameObject.SetActive (true);

            

        }

        private void GoToGetCard (GameObject go, System.Object obj, string command)
        {
            // command is the "id/map_id" text that RefReshItem set on Btn_Drop.
            DropInfoUtil.GetInstance ().GoToDropStageBattle (command);
        }
        

        /// <summary>
        /// Shows one drop piece in the get_list panel. A null piece shows only the close button and
        /// the empty-state text. Otherwise the icon, name, quality frames and attribute rows are
        /// filled only when the piece's drop_stage resolves to a stage; if it does not, the icon
        /// block is hidden.
        /// </summary>
        private void RefReshItem (equipment_info_data equipdata)
        {
            if (equipdata == null) {
                GetRoot ().transform.FindChild ("hero_list/closeBtn").gameObject.SetActive (true);
                GetRoot ().transform.FindChild ("hero_list/background/text").gameObject.SetActive (true);

                return;
            }

            equipment_list_data data3 = Formula_cs.GetEquipListByEquipInfo (equipment_info.GetDataById (equipdata.id));
            // Wraps the list entry in EquipData so GetProStrAndValue yields attribute rows the
            // same way it does for owned pieces.
            EquipData a1 = new EquipData (data3, 2);
            GameObject imageRes = GetRoot ().transform.FindChild ("hero_list/get_list/Equip_Icon").gameObject;
            GetRoot ().transform.FindChild ("hero_list/closeBtn").gameObject.SetActive (true);


            if (null != GetRoot ().transform.FindChild ("hero_list/get_list")) {
                GetRoot ().transform.FindChild ("hero_list/get_list").gameObject.SetActive (true);
                if ( DropEnable( equipdata.drop_stage ) ) {
                    imageRes.transform.FindChild ("Icon").gameObject.SetActive (true);

                    imageRes.transform.FindChild ("Icon").GetComponent<UISprite> ().spriteName = equipdata.skill_icon;//icon显示
                    imageRes.transform.FindChild ("equip_name").GetComponent<UILabel> ().text = MLangMgr.Inst ().GetText (equipdata.name);

                    imageRes.transform.FindChild ("under").GetComponent<BgUISpriteHelper> ().SetQuality ((EQuality)equipdata.quality);
                    imageRes.transform.FindChild ("square").GetComponent<BgUISpriteHelper> ().SetQuality ((EQuality)equipdata.quality);

                    List<string> tempEquipAttrName = new List<string> ();
                    List<float> tempEquipAttrValue = new List<float> ();
                    a1.GetProStrAndValue (ref tempEquipAttrName, ref tempEquipAttrValue);
                    int index = 1;

                    // Attribute i goes to child Pro(i+1), so three attributes fill Pro1 to Pro3,
                    // and the prefab needs one Pro child per attribute. A value of zero shows the
                    // up marker; negative values show down.
                    for( int i = 0, count = tempEquipAttrName.Count; i < count; i ++ ) {
                        imageRes.transform.FindChild ("Pro" + index).gameObject.SetActive (true);
                        imageRes.transform.FindChild ("Pro" + index + "/label").GetComponent<UILabel> ().text = MLangMgr.Inst ().GetTextByAlias (tempEquipAttrName [i]);
                        imageRes.transform.FindChild ("Pro" + index + "/change").GetComponent<UILabel> ().text = tempEquipAttrValue [i].ToString ();

                        if (0.0f <= tempEquipAttrValue [i]) {
                            imageRes.transform.FindChild ("Pro" + index + "/up").gameObject.SetActive (true);
                        } else {
                            imageRes.transform.FindChild ("Pro" + index + "/down").gameObject.SetActive (true);
                        }

                        index++;
                    }


                    // The button text is "id/map_id" of the first collected stage; for example,
                    // stage 12 on map 3 gives "12/3", which GoToGetCard forwards.
                    imageRes.transform.FindChild ("Btn_Drop").GetComponent<BtnMonoHandler> ().EventMsg = cardDropList [0].id + "/" + cardDropList [0].map_id;

                    root.transform.FindChild ("hero_list/get_list/NoneText").gameObject.SetActive (false);
                } else {
                    root.transform.FindChild ("hero_list/get_list/Equip_Icon").gameObject.SetActive (false);
                }
            }
        }

        /// <summary>
        /// Appends the stage looked up for cardId, then reports whether the list is non-empty. A
        /// null lookup result is not added.
        /// </summary>
        private bool DropEnable( int cardId ) {
            
            var stage = Formula_cs.GetPVEStoryById (cardId);
            if (null != stage) {
                cardDropList.Add (stage);
            }
            
            if ( null == cardDropList || 0 >= cardDropList.Count ) {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Builds one row per piece under the Grid. An empty list shows the empty-state text and
        /// stops. Rows also need role data from frame 79, and without it nothing is built.
        /// </summary>
        private void Refresh (List<EquipData> RecommentData)
        {
            Logger.LogMsg ("RecommentData.Count = " + RecommentData.Count);
            GetRoot ().transform.FindChild ("hero_list/closeBtn").gameObject.SetActive (true);

            GetRoot ().transform.FindChild ("hero_list/Title").gameObject.SetActive (true);
            
            
            
            if (0 >= RecommentData.Count) {
                
                GetRoot ().transform.FindChild ("hero_list/background/text").gameObject.SetActive (true);
                return;
            }
            
            // Frame 79 supplies the role being equipped; that role's level decides whether each
            // row gets a use button.
            IFrameWithEquipInfo frame = GUIFrameMgrFactory.GetInstance ().GetFrame (79) as IFrameWithEquipInfo;
            RoleData roleData = frame.GetRoleData ();
            
            if (roleData == null) {
                Logger.LogWarning ("RoleData is null");
                return;
            }
            
            for (int i = 0, count = RecommentData.Count; i < count; i++) {
                
                GameObject go = UnityEngine.Object.Instantiate (assetR.Asset, Vector3.zero, Quaternion.identity) as GameObject;
                var queueTr = GetRoot ().transform.FindChild ("hero_list/HeroList/Grid");
                go.transform.parent = queueTr;
                go.transform.localScale = Vector3.one;

                go.transform.GetComponent<UIDragObject> ().target = queueTr;

                
                // Pieces above the role's level show the "text" child instead of Btn_use; a Lv.30
                // piece for a level-25 role gets no use button.
                if (RecommentData [i].equip_Info.use_level > roleData.cardListData.level) {
                    
                    go.transform.FindChild ("text").gameObject.SetActive (true);
                    
                } else {
                    go.transform.FindChild ("Btn_use").gameObject.SetActive (true);
                }
                
                if (RecommentData [i].equipNet.cid > 0) {

                    var useTxt = go.transform.FindChild ("use").gameObject;
                    useTxt.SetActive (true);

                    // The wearer's name is filled only when that role is in roleDatasDic;
                    // otherwise the label keeps its prefab text.
                    if (LocalUserData.GetInstance ().roleDatasDic.ContainsKey (RecommentData [i].equipNet.cid)) {
                        useTxt.GetComponent<UILabel> ().text = MLangMgr.Inst ().GetTextById (70327, MLangMgr.Inst ().GetText (LocalUserData.GetInstance ().roleDatasDic [RecommentData [i].equipNet.cid].roleHeroInfo.role_name));
                    }


                }
                
                
                var itemIcon = go.transform.FindChild ("Icon");
                
                // The row index links back to equipList in ReplaceEquip; it is set even on rows
                // whose button stays hidden.
                go.transform.FindChild ("Btn_use").GetComponent<BtnMonoHandler> ().EventMsg = i.ToString ();
            
                itemIcon.gameObject.SetActive (true);
                itemIcon.GetComponent<UISprite> ().spriteName = RecommentData [i].equip_Info.skill_icon;//icon显示
                go.transform.FindChild ("equip_name").GetComponent<UILabel> ().text = MLangMgr.Inst ().GetText (RecommentData [i].equip_Info.name) + "  Lv." + RecommentData [i].equip_Info.use_level;

                go.transform.FindChild ("under").GetComponent<BgUISpriteHelper> ().SetQuality ((EQuality)RecommentData [i].equip_Info.quality);
                go.transform.FindChild ("square").GetComponent<BgUISpriteHelper> ().SetQuality ((EQuality)RecommentData [i].equip_Info.quality);

                List<string> tempEquipAttrName = new List<string> ();
                List<float> tempEquipAttrValue = new List<float> ();
                RecommentData [i].GetProStrAndValue (ref tempEquipAttrName, ref tempEquipAttrValue);
                int index = 1;
                for (int j = 0, count1 = tempEquipAttrName.Count; j < count1; j++) {
                    go.transform.FindChild ("Pro" + index).gameObject.SetActive (true);
                    go.transform.FindChild ("Pro" + index + "/label").GetComponent<UILabel> ().text = MLangMgr.Inst ().GetTextByAlias (tempEquipAttrName [j]);
                    
                    go.transform.FindChild ("Pro" + index + "/change").GetComponent<UILabel> ().text = tempEquipAttrValue [j].ToString ();
                    
                    // Unlike RefReshItem, every attribute row here shows the up marker whatever
                    // the value's sign.
                    go.transform.FindChild ("Pro" + index + "/up").gameObject.SetActive (true);
                    index++;
                }
            }
            
            // The grid is repositioned once, after all rows are added, so they lay out in list
            // order.
            GetRoot ().transform.FindChild ("hero_list/HeroList/Grid").GetComponent<UIGrid> ().Reposition ();

        }


        public void BackFrame (GameObject btnGo, UnityEngine.Object obj, string command)
        {

            // Closing goes through the frame manager's back navigation; this runs both for event
            // 23 and for the Android back button.
            GUIFrameMgrFactory.GetInstance ().BackFrame ();


        }

       
        
        
        //for android
        public override void CloseByAndroidBackBtn ()
        {
            base.CloseByAndroidBackBtn ();
            
            BackFrame (null, null, string.Empty);
        }


    }

    /// <summary>
    /// Grid payload whose hash is item.Id(), so item must be set before the hash is taken.
    /// </summary>
    class PackageItem : GridContentUserData
    {
        public IPackageItem item;

        public override int GetHashCode()
        {
            return item.Id();
        }
    }

    public class EquipFrameData : FrameRecData
    {
        public int tab;

        public bool isNeedSetTab;

        public string equipId = String.Empty;
    }


    /// <summary>
    /// Same hash as PackageItem, from item.Id(); page and backType play no part in it.
    /// </summary>
    class EquipCardData : PackageItem
    {
        public int page;
        public int backType;

        public override int GetHashCode()
        {
            return item.Id();
        }
    }


    /// <summary>
    /// The hash comes from page alone, so fragments on one page share a hash code.
    /// </summary>
    class FragmentData : GridContentUserData
    {
        public int page;
        public int isComp;
        public int backType;

        public override int GetHashCode()
        {
            return page;
        }
    }


    /// <summary>
    /// The hash comes from id alone; page and backType play no part in it.
    /// </summary>
    class PropPackData : GridContentUserData
    {
        public int page;
        public int id;
        public int backType;

        public override int GetHashCode()
        {
            return id;
        }
    }


    /// <summary>
    /// No hash override, so the hashing inherited from GridContentUserData applies.
    /// </summary>
    class MatreialPackData : GridContentUserData
    {
        public int num;
        public int name;
        public int dec;
        public string icon = String.Empty;
        public int quality;
        public int page;
    }
}
