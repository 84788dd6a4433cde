/*
 * Modal card showing another player's profile, opened from the chat list. The caller sets playerid
 * before activation; OnActive then registers the close and add-friend buttons and requests that
 * player's data, and UPdateUI fills the labels when the server answers. The prefab is loaded
 * synchronously in OnLoadAsset and becomes the frame root in OnLoadFinished.
 */
using System;
using ZensaRix.Event;
using ZensaRix.MLan;
using ZensaRix.NetWork;
using ZensaRix.UI;
using ZensaRix.Res;
using Welvavex.Logic.UData;
using SimpleJson;
using UnityEngine;
using ZensaRix.Util;

namespace Welvavex.Logic.UI.Frame
{
	public class TalkPlayerFrame : GUIFrameDefaultImpl
	{
		/// <summary>
		/// Player id to show, assigned by TalkFrame.ShowDetailFrame; it must not be null, since
		/// every check here calls Trim on it.
		/// </summary>
		public string playerid = string.Empty;
		public TalkPlayerFrame (int id) : base (id)
		{
		}
		
		public override void OnActive ()
		{
			base.OnActive ();
            // With an empty id the frame stays blank and no handlers are registered; OnDeactive's
            // removals then leave the delegate lists unchanged.
            if (string.IsNullOrEmpty (playerid.Trim ())) {
                Logger.LogWarning ("Error:TalkPlayerFrame playerid is empty");
				return;
			}
			GUIEventMgr.funcs [(int)GUIFrameEventID.eCloseTalkDetail] += CloseDetailFrame;
			GUIEventMgr.funcs [(int)GUIFrameEventID.eTalkAddFriend] += TalkAddFriend;
            FindFriend();
		}

		public override void OnDeactive ()
		{
			GUIEventMgr.funcs [(int)GUIFrameEventID.eCloseTalkDetail] -= CloseDetailFrame;
			GUIEventMgr.funcs [(int)GUIFrameEventID.eTalkAddFriend] -= TalkAddFriend;
			base.OnDeactive ();
		}

		private void CloseDetailFrame(GameObject go,UnityEngine.Object obj,string command)
		{
			GUIFrameMgrFactory.GetInstance ().Deactive (186, true);
		}
		private void TalkAddFriend(GameObject go,UnityEngine.Object obj,string command)
		{
            if (string.IsNullOrEmpty (playerid.Trim ())) {
                Logger.LogWarning ("Error:TalkPlayerFrame TalkAddFriend playerid is empty");
				return;
			}
            CTSapply4Friend friend = new CTSapply4Friend();
            friend.PlayerId = playerid;
            // The detail frame is closed after either outcome, whether the success tip or the
            // network hint is shown.
            SocketClient.ShareInstance().SendMsg(friend, delegate(JsonObject jd)
		    {
                STCapply4Friend msg = new STCapply4Friend();
                msg.Parse(jd);
                if (msg.code == ErrorCode.OK)
                {
                    MessageBox.Show(MLangMgr.Inst().GetText(70169), EMsgBoxType.eTips);
                }
                else
                {
                    EventSystem.Instance().DispatchEvent("nethint", msg.code);
                }
                
		        GUIFrameMgrFactory.GetInstance().Deactive((int)GUIFrameID.eTalkDetail, true);
            });
		}
        private void FindFriend()
        {
            CTSgetFriendByID player = new CTSgetFriendByID();
            player.UserId = playerid.Trim();
            // Only ErrorCode.OK updates the view; any other reply leaves the labels as they were,
            // with no hint shown.
            SocketClient.ShareInstance().SendMsg(player,  delegate(JsonObject jd) {
                STCgetFriendByID msg = new STCgetFriendByID();
                msg.Parse(jd);
                if (msg.code == ErrorCode.OK)
                {
                    UPdateUI(msg.Friend);
                }
            });
        }
		private void UPdateUI (playerFriend friend)
		{
			if (null == GetRoot ()) {
				Logger.LogWarning ("Error:TalkPlayerFrame is null");
				return;
			}
			// Level is written twice, to the icon's Exp/Number label and to PlayerLV/Number.
			GetRoot().transform.FindChild("Window_Up/Player_Info/PlayerIcon/Exp/Number").GetComponent<UILabel>().text=friend.level.ToString();
			GetRoot().transform.FindChild("Window_Up/Player_Info/PlayerIcon/Vip/Number").GetComponent<UILabel>().text=friend.vip.ToString();
			GetRoot().transform.FindChild("Window/Title_Label").GetComponent<UILabel>().text=friend.player_name.ToString();
			GetRoot().transform.FindChild("Window_Up/Player_Info/PlayerWild/Number").GetComponent<UILabel>().text=friend.total_force.ToString();
			GetRoot().transform.FindChild("Window_Up/Player_Info/PlayerLV/Number").GetComponent<UILabel>().text=friend.level.ToString();
			// A null guild is shown as empty text.
			GetRoot().transform.FindChild("Window_Up/Player_Info/PlayerGuild/Guild_Name").GetComponent<UILabel>().text=friend.guild==null?string.Empty:friend.guild.ToString();
			GetRoot().transform.FindChild("Window_Up/Player_Info/PlayerNote/Label").GetComponent<UILabel>().text=friend.self_status.ToString();
			UISprite PlayerIcon = GetRoot().transform.FindChild("Window_Up/Player_Info/PlayerIcon/Texture").GetComponent<UISprite>();
			// The head sprite is the role's icon name with an _L suffix.
			PlayerIcon.spriteName = Formula_cs.GetRoleDataByCardId(friend.card_id).roleHeroInfo.icon_name + "_L";
		}
		public override  void OnLoadAsset ()
		{
			base.OnLoadAsset ();
			OnLoadFinished (string.Empty, IResFact.Inst ().LoadAssetImmediately ("UI/Prefab/Layer_Background/TalkPlayer.prefab", true));
		}
		private void OnLoadFinished (string name, AssetRef asset)
		{
			// AddRef keeps the loaded asset referenced by this frame before it is instantiated and
			// set as the root.
			asset.AddRef ();
			GameObject root = InstantiateFrame (asset.Asset);
			SetRoot (root);
		}

		public override void CloseByAndroidBackBtn ()
		{
			// The back button closes the card the same way as its close button.
			CloseDetailFrame(null,null,string.Empty);
		}
	}
}
