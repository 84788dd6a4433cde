/*
 * Tutorial panel that pages through teaching screens and steps through story dialogue. Its prefab
 * comes from a bundle loaded asynchronously, so the root is set in OnLoadOverFrameBundle and
 * OnActive expects it to exist. The left and right buttons move index, and every change removes
 * the previous effect before ChangeTeachContent spawns the one for the new page. A separate
 * dialogue list, filled by SetSessionID, advances one line per text click. Closing sends
 * Event_IKown, can undo a time pause, and then either goes back or deactivates a frame by id.
 */
using System;
using System.Collections.Generic;
using ZensaRix.Db;
using ZensaRix.Time;
using Welvavex.Logic.NewbieGuide;
using Welvavex.Logic.UData;
using Welvavex.Logic.Util;
using ZensaRix.UI;
using ZensaRix.Event;
using ZensaRix.MLan;
using UnityEngine;
using ZensaRix.Res;
using ZensaRix.Util;

namespace Welvavex.Logic.UI.Frame
{
	public class TeachMoveFrame : GUIFrameDefaultImpl
	{
        //我会攻击农场的镜头光圈消失效果 
        const string HALO_CLOSE = "background/OKbtn/Missions_Effect_delete/Effect";

        //点击移动及战斗
        const string MOVE = "UI/Prefab/Layer_Background/FX_Teaching_move.prefab";
		//我会攻击农场
		const string ATTACK = "UI/Prefab/Layer_Background/FX_Teaching_aim";
		// “我会攻击诸侯塔，并为农场提供保护。”
		const string ATTACK_TOWER = "UI/Prefab/Layer_Background/FX_Teaching_attack_fight";
		//赶紧击败他们，锻炼下你的率领能力吧！高亮"立即战斗"按钮
		const string CLICK_TARGET = "FX_Teaching_move_attack001";
		//点击"立即战斗"按钮，找敌人练练手吧！ 
		const string TEACHING_MOVE2 = "FX_Teaching_move_attack002";
        //点击"阵型"
        const string TEACHING_MOVE3 = "FX_Teaching_move_attack003";
        //二代指引界面
        //闪击战  是否攻击
        const string SNEAK_ATTACK = "FX_Teaching_move_fight";
        //诸侯塔动画
        const string TOWER_ARCHER = "UI/Prefab/Layer_Background/FX_Teaching_tower_archer.prefab";
        const string TOWER_MAGIC = "UI/Prefab/Layer_Background/FX_Teaching_tower_magic.prefab";
        const string TOWER_WARRIOR = "UI/Prefab/Layer_Background/FX_Teaching_tower_warrior.prefab";

		//教学按钮 左
		const string LEFT = "background/OKbtn2";
		//教学按钮 右
		const string RIGHT = "background/OKbtn1";
		//标题
		const string TITLE = "background/Title";
		//标题内容
		const string CONTENT = "background/Content";


        //情景资源
        private GameObject go_move;
		private GameObject go_attack;
		private GameObject go_attack_tower;
		public GameObject go_sneak_attack;
		private GameObject go_tower_archer;
		private GameObject go_tower_magic;
		private GameObject go_tower_warrior;
		public GameObject go_click_target;
		public GameObject go_teaching_move2;
		public GameObject go_teaching_move3;



		//教学按钮 左 右
		private GameObject go_left;
		private GameObject go_right;
		//标题
		public UILabel title;
		//标题内容
		private UILabel content;
		private bool closeRightHalo = false;

		/// 重置游戏时间  
		public bool reset_time = false;

		public int[] title_id = {21024,21078,20024,21080,21109,21108,20049,21110,20024,20024};

		public int[] content_id = {21025,21082,19993,21084,21112,20013,20048,21113,19994,19995};

		/// <summary>
		/// Current page; the left button is hidden whenever it is at or below begin.
		/// </summary>
		public int index = 1;

		public int begin = 1;

		public int end = 7;
		/// <summary>
		/// 窗口关闭类型，
		/// 1 回退到上一个窗口
		/// 2 直接跳到 home 窗口
		/// </summary>
		public int close_type=1;
		public TeachMoveFrame(int id) : base(id)
		{
		}
		//id列表
		private List<story_info.story_info_data> saylist = new List<story_info.story_info_data>();
		//文本下标
		int dialogue_index;

		public override void OnLoadAsset ()
		{	
			base.OnLoadAsset ();
            // The root exists only once this asynchronous load calls OnLoadOverFrameBundle;
            // OnRelease unloads the same bundle name.
            DownloadManager.Instance.LoadBundle("FX_Teaching_frame", "Teaching", OnLoadOverFrameBundle);
		}
		public override void OnRelease()
		{
            base.OnRelease();
		    DownloadManager.Instance.UnloadBundle("FX_Teaching_frame");
        }
        private void OnLoadOverFrameBundle(string str, object obj)
        {
            GameObject root = InstantiateFrame(obj as UnityEngine.Object);
			
            SetRoot(root);
        }
		public override void OnActive()
		{
            base.OnActive();
            // 注册关闭界面事件
            GUIEventMgr.funcs[(int)GUIFrameEventID.eIKown] += OnCloseFrame;
	
            GUIEventMgr.funcs[(int)GUIFrameEventID.eNewbieTeachLeft] += OnLeft;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eNewbieTeachRight] += OnRight;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eClickTeachingFrameText] += OnChangeText;

            // These lookups use GetRoot without a null check, so the bundle must have finished
            // loading before activation.
            title = GetRoot().transform.Find(TITLE).gameObject.GetComponent<UILabel>();
            content = GetRoot().transform.Find(CONTENT).gameObject.GetComponent<UILabel>();
			go_left = GetRoot ().transform.Find (LEFT).gameObject;
			// With the default index 1 and begin 1, the left button starts hidden.
			if (index <= begin) {
				go_left.SetActive(false);
			}
            ChangeTeachContent(index);
			UITextureWrap girlTexture = GetRoot ().transform.Find ("background/bg_girl").GetComponent<UITextureWrap> ();
			if (girlTexture != null) {
				girlTexture.textureFileName = "CH_00_L";
			}

		//隐藏装饰物
		if (BattleData.GetInstance().StageID == 1104) {
				// For stage 1104 the background layer, halo effect, girl art, title frame and
				// title label are all hidden.
				GetRoot ().transform.Find ("background/BG_layer").gameObject.SetActive (false);
				GetRoot ().transform.Find ("background/OKbtn/Missions_Effect_delete").gameObject.SetActive (false);
				GetRoot ().transform.Find ("background/bg_girl").gameObject.SetActive (false);
				GetRoot ().transform.Find ("background/bg_title").gameObject.SetActive (false);
				GetRoot ().transform.Find (TITLE).gameObject.SetActive (false);
		}
        }

		public override void OnDeactive()
		{
            // 取消关闭界面事件注册
            GUIEventMgr.funcs[(int)GUIFrameEventID.eIKown] -= OnCloseFrame;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eNewbieTeachLeft] -= OnLeft;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eNewbieTeachRight] -= OnRight;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eClickTeachingFrameText] -= OnChangeText;
            //清空故事剧情数据
            DestoryTeachContent();
            base.OnDeactive();
        }

        //点击左侧按钮
        private void OnLeft(UnityEngine.GameObject go, UnityEngine.Object obj, string command)
		{
			// Stepping left from 2 to 1 reaches begin and hides the button again.
			index--;
			if (index <= begin) {
				go_left.SetActive(false);
			}
			ChangeTeachContent (index);
		}
        //点击右侧按钮
        private void OnRight(UnityEngine.GameObject go, UnityEngine.Object obj, string command)
        {
            index++;
            // Any step right past begin shows the left button again.
            if (index > begin) {
				go_left.SetActive(true);
			}
            ChangeTeachContent (index);
		}

        //清空教学故事内容
        private void DestoryTeachContent()
        {
            // Each effect is destroyed, its field cleared so a repeated call skips it, and then
            // the bundle with the same name it was created from is unloaded.
            if (go_sneak_attack != null)
            {
				UnityEngine.Object.Destroy(go_sneak_attack);
                go_sneak_attack = null;
                DownloadManager.Instance.UnloadBundle(SNEAK_ATTACK);
            }
            if (go_click_target != null)
            {
				UnityEngine.Object.Destroy(go_click_target);
                go_click_target = null;
                DownloadManager.Instance.UnloadBundle(CLICK_TARGET);
            }
			if (go_teaching_move3 != null)
            {
				UnityEngine.Object.Destroy(go_teaching_move3);
				go_teaching_move3 = null;
				DownloadManager.Instance.UnloadBundle(TEACHING_MOVE3);
			}
			if (go_teaching_move2 != null)
            {
				UnityEngine.Object.Destroy(go_teaching_move2);
				go_teaching_move2 = null;
				DownloadManager.Instance.UnloadBundle(TEACHING_MOVE2);
			}
			
        }

        /// <summary>
        /// 修改教学界面效果
        /// </summary>
        /// <param name="index">Index.</param>
        private void ChangeTeachContent(int index)
        {
            //先清空之前的
            DestoryTeachContent();
			// Without a root or an addroot child nothing is created, although the previous effect
			// has already been removed.
			if (GetRoot ()==null) {
				return;
			}
			Transform addroot = GetRoot().transform.Find("addroot");

			if (addroot==null) {
				return;
			}

            // Only pages 3, 7, 9 and 10 get an effect; every other page is left empty after the
            // cleanup above.
            if (index == 3)
            {
				UICommonUtil.CreateGo(SNEAK_ATTACK,addroot);
            }
            if (index == 9)
            {    //从布阵进入
				UICommonUtil.CreateGo(TEACHING_MOVE2,addroot);
            }
			if (index == 10)
			{
				UICommonUtil.CreateGo(TEACHING_MOVE3,addroot);
			}
			if (index == 7) {
				//从指引跳转至布阵界面 按钮跳转
				UICommonUtil.CreateGo(CLICK_TARGET,addroot);
            }
        }

		//关闭界面
		public void OnCloseFrame(UnityEngine.GameObject go, UnityEngine.Object obj, string command)
		{
			// The pause is undone at most once: colliders are re-enabled with type 1, time is set
			// running again and the flag is cleared.
			if (reset_time) {
				new Step_EnableColliders () {
					type = 1
				}.Enter ();
				new Step_PauseTime () {
					timePauseOrRun = false
				}.Enter ();
				reset_time = false;
			}

			Event_IKown ikownEvent = new Event_IKown ();

			// Event_IKown is sent before the frame closes.
			IEventFactory.GetInstance ().SendEvent (ikownEvent);

			// Any close_type other than 1 takes the Deactive branch.
			if (close_type == 1) {
				GUIFrameMgrFactory.GetInstance ().BackFrame ();
			} else {
				GUIFrameMgrFactory.GetInstance ().Deactive (116, true);
			}
		}



#region change text

        private void ClearList()
        {
            saylist.Clear();
            dialogue_index = 0;
        }
        /// <summary>
        /// Replaces the dialogue with the story list for this id and shows its first line; content
        /// must already have been assigned by OnActive.
        /// </summary>
        public void SetSessionID(int id)
        {
            ClearList();
            saylist = Formula_cs.GetStoryListByStoryId(id);
            FreshText();
        }
        private void FreshText()
        {
            // An index past the end, including any index into an empty list, leaves the current
            // text unchanged.
            if (dialogue_index >= saylist.Count)
            {
                return;
            }
            int temp = saylist[dialogue_index].info_describe;
            content.text = MLangMgr.Inst().GetText(temp);
        }

        private void OnChangeText(GameObject btnGo, UnityEngine.Object obj, string command)
        {
            // With three lines, clicks show the second and third; the next click clears the list
            // with the third line still on screen, and further clicks change nothing until
            // SetSessionID is called again.
            dialogue_index++;
            if (dialogue_index < saylist.Count)
            {
                FreshText();
            }
            else
            {
                ClearList();
            }
        }
#endregion

	}
}
