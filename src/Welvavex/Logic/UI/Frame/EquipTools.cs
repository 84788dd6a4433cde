using SimpleJson;
using ZensaRix.Db;
using ZensaRix.Event;
using ZensaRix.MLan;
using ZensaRix.NetWork;
using ZensaRix.UI;
using ZensaRix.Util;
using Welvavex.Logic.UData;
using Welvavex.Logic.Util;

namespace Welvavex.Logic.UI.Frame
{
	/// <summary>
	/// Sends the equipment requests of the equipment screens: wearing and taking off one piece,
	/// wearing or taking off a hero's whole set at once, and enlarging a bag. A success sends
	/// Event_EquipDataChanged(1) for the screens to redraw; a failure sends -1 and the "nethint"
	/// error. The server pushes the changed equipment itself.
	/// </summary>
	public class EquipTools
	{
		static EquipTools instance = null;

		public static EquipTools GetInstance()
		{
			if (null == instance)
			{
				instance = new EquipTools();
			}
			return instance;
		}

		/// <summary>
		/// Puts data on the hero with card id heroId, in the slot of its kind; -1 means the hero
		/// shown by the hero equipment frame.
		/// </summary>
		public void TakeOnEquip(EquipData data, int heroId)
		{
			if (null == data || null == data.equipNet)
			{
				Logger.LogWarning("TakeOnEquip: no equipment");
				return;
			}
			if (-1 == heroId)
			{
				RoleData rd = GetEquipFrameRole();
				if (null == rd)
				{
					Logger.LogWarning("TakeOnEquip: no hero");
					return;
				}
				heroId = rd.cardListData.id;
			}
			CTSchangeEqpt msg = new CTSchangeEqpt();
			msg.Eqpt_id = data.equipNet.id;
			msg.Card_id = heroId;
			msg.Pos = equipment_info.GetDataById(data.equipNet.eid).pos;
			Send(msg, new STCchangeEqpt());
		}

		/// <summary>
		/// Takes the piece shown in the equipment panel off its hero: its slot gets no equipment.
		/// </summary>
		public void TakeOffEquip()
		{
			EquipData data = EquipStateManager.Inst().equipData;
			if (null == data || null == data.equipNet)
			{
				Logger.LogWarning("TakeOffEquip: no equipment");
				return;
			}
			CTSchangeEqpt msg = new CTSchangeEqpt();
			msg.Eqpt_id = 0;
			msg.Card_id = data.equipNet.cid;
			msg.Pos = equipment_info.GetDataById(data.equipNet.eid).pos;
			Send(msg, new STCchangeEqpt());
		}

		// 一键穿戴
		public void TakeOnEquipFast(RoleData rd)
		{
			CTSequip1Key msg = new CTSequip1Key();
			msg.Card_id = rd.cardListData.id;
			Send(msg, new STCequip1Key());
		}

		// 一键卸下
		public void TakeOffEquipFast(RoleData rd)
		{
			CTStakeOffEqpts1key msg = new CTStakeOffEqpts1key();
			msg.CardID = rd.cardListData.id;
			Send(msg, new STCchangeEqpt());
		}

		/// <summary>
		/// Asks the server to enlarge the bag; cb, if any, runs once it has.
		/// </summary>
		public void OnEquipPackageExpand(EPackType type, Void_Void cb)
		{
			Send(new CTSextendEqptPackage(), new STCchangeEqpt(), cb);
		}

		/// <summary>
		/// Opens the bag-full popup for the bag of type.
		/// </summary>
		public void ShowEquipPop(EPackType type)
		{
			EquipPop pop = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eEquipPop) as EquipPop;
			if (null == pop)
			{
				return;
			}
			pop.packType = type;
			GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eEquipPop, true, null);
		}

		// The lang_info id of the quick sale's tip is not known here, so a run's texts must use
		// this number.
		const int QuickSellOkText = 990058;

		/// <summary>
		/// Tells the player that the quick sale went through, in a screen tip as the other
		/// equipment tips do.
		/// </summary>
		public void ShowQuickSellOkTips()
		{
			MessageBox.Show(MLangMgr.Inst().GetText(QuickSellOkText), EMsgBoxType.eTips);
		}

		RoleData GetEquipFrameRole()
		{
			IFrameWithEquipInfo frame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eCardAttrWithEquip) as IFrameWithEquipInfo;
			return null == frame ? null : frame.GetRoleData();
		}

		// The replies of these routes carry only their code.
		void Send(CTSObject msg, STCObject ack, Void_Void onOk = null)
		{
			UIUtil.BlockScreenForWaiting(true);
			SocketClient.ShareInstance().SendMsg(msg, (JsonObject jd) =>
			{
				UIUtil.BlockScreenForWaiting(false);
				ack.Parse(jd);
				if (ack.code == ErrorCode.OK)
				{
					IEventFactory.GetInstance().SendEvent(new Event_EquipDataChanged(1));
					if (null != onOk)
					{
						onOk();
					}
				}
				else
				{
					IEventFactory.GetInstance().SendEvent(new Event_EquipDataChanged(-1));
					EventSystem.Instance().DispatchEvent("nethint", ack.code);
				}
			});
		}
	}
}
