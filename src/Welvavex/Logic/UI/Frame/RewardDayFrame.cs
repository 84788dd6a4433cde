/*
 * Shows the daily purchase reward activity inside the welfare panel: its dates, description,
 * purchase goal, up to four reward cards and whether the reward can be claimed. The prefab loads
 * asynchronously, and OnLoadFinished sets the root. Refresh runs on activation and only warns
 * while that root is missing. Refresh also stores the activity step and quest that
 * OnRewardDayGetGifts and SetListShow read later. A claim sends a request and, on OK, stores the
 * new server status and swaps the claim button for the received label.
 */
namespace Welvavex.Logic.UI.Frame
{
	using System;
	using ZensaRix.Event;
	using ZensaRix.MLan;
	using ZensaRix.NetWork;
	using ZensaRix.Res;
	using ZensaRix.UI;
	using ZensaRix.Util;
	using Welvavex.Logic.UData;
	using Welvavex.Logic.Util;
	using SimpleJson;
	using UnityEngine;

	public class RewardDayFrame : GUIFrameDefaultImpl, IWelfareFrame
	{
		/// <summary>
		/// First entry of the activity's dones, set by Refresh and null until a refresh finds the
		/// activity.
		/// </summary>
		private activityDone done;

		/// <summary>
		/// Quest matching done.id, set by Refresh; a claim is refused while it or done is null.
		/// </summary>
		private ActivityQuestData quest;

		public RewardDayFrame(int id) : base(id)
		{
		}

		public void SetFrameText(ActivityQuestData done, WelfAcvitityData data)
		{
		}

		public void SetData(ActivityQuestData done, WelfAcvitityData data)
		{
		}

		/// <summary>
		/// Rewrites the tips label with today's purchase total, using 0 when there is no purchase
		/// info; Refresh must already have set quest.
		/// </summary>
		public void SetListShow(bool show)
		{
			int num = (LocalUserData.GetInstance().PurChaseInfo != null) ? LocalUserData.GetInstance().PurChaseInfo.daily_purchase : 0;
			this.GetRoot().transform.FindChild("awardinfo/text/lable5").GetComponent<UILabel>().text = MLangMgr.Inst().GetTextById(this.quest.localData.tips, new string[]
			{
				num.ToString()
			});
		}

		public override void OnRelease()
		{
			base.OnRelease();
		}

		public override void OnActive()
		{
			base.OnActive();
			GUIEventMgr.funcs[(int)GUIFrameEventID.eRewardDayPay] += new GUIEventMgr.EventFunction(this.OnRewardDayPay);
			GUIEventMgr.funcs[(int)GUIFrameEventID.eRewardDayGetGifts] += new GUIEventMgr.EventFunction(this.OnRewardDayGetGifts);
			// Removed in OnDeactive by an equal delegate on the WelfareUIUtil instance that Inst
			// returns.
			GUIEventMgr.funcs[(int)GUIFrameEventID.eOperateAction] += new GUIEventMgr.EventFunction(WelfareUIUtil.Inst().OnClickAction);
			this.Refresh();
		}

		private void Refresh()
		{
			if (null == this.GetRoot())
			{
				Logger.LogWarning("Error:GetRoot () is null");
			}
			else
			{
				// Needs activity entry 1 with at least one done; otherwise only a warning is
				// logged and the view stays as it was.
				if (!WelfareAwardData.Inst().dataDic.ContainsKey(1) || WelfareAwardData.Inst().dataDic[1].activityData.dones == null || 0 >= WelfareAwardData.Inst().dataDic[1].activityData.dones.Count)
				{
					Logger.LogWarning("Error:WelfareAwardData.Inst ().dataDic not Contains Key; key=" + TabType.RewardDay.ToString());
				}
				else
				{
					WelfAcvitityData welfAcvitityData = WelfareAwardData.Inst().dataDic[1];
					this.done = welfAcvitityData.activityData.dones[0];
					if (!WelfareAwardData.Inst().ActivityQuestsDic.ContainsKey(this.done.id))
					{
						Logger.LogWarning("Error:WelfareAwardData.Inst ().ActivityQuestsDic not Contains Key; key=" + this.done.id.ToString());
					}
					else
					{
						this.quest = WelfareAwardData.Inst().ActivityQuestsDic[this.done.id];
						if (LocalUserData.GetInstance().PurChaseInfo != null)
						{
							// The claim button shows only when claims are unlimited (get_num 0) or
							// times is below get_num, the daily purchase has reached the goal, and
							// sts is 0. With goal 1000, purchase 1200 and sts 0 it shows; with
							// purchase 800 it hides. Without purchase info the button keeps its
							// earlier state.
							this.GetRoot().transform.Find("awardinfo/RewardsBtn").gameObject.SetActive((this.quest.localData.get_num == 0 || this.quest.serverData.times < this.quest.localData.get_num) && LocalUserData.GetInstance().PurChaseInfo.daily_purchase >= this.done.goal && this.quest.serverData.sts == 0);
						}
						// Any non-zero sts counts as already claimed.
						this.GetRoot().transform.Find("awardinfo/text/lableGotGift").gameObject.SetActive(this.quest.serverData.sts != 0);
						// A zero action id hides the recharge button, and a zero tips id hides the
						// tips label.
						bool flag = this.quest.localData.action != 0;
						bool flag2 = this.quest.localData.tips != 0;
						this.GetRoot().transform.FindChild("awardinfo/note").gameObject.SetActive(this.quest.localData.explan != 0);
						// Both dates must split into at least five '/'-separated parts, which fill
						// the ten arguments of the explan and des texts; fewer parts throw an
						// index error.
						string[] array = welfAcvitityData.activityData.dateBegin.Split(new char[]
						{
							'/'
						});
						string[] array2 = welfAcvitityData.activityData.dateEnd.Split(new char[]
						{
							'/'
						});
						this.GetRoot().transform.FindChild("awardinfo/note/note_txt").GetComponent<UILabel>().text = MLangMgr.Inst().GetTextById(this.quest.localData.explan, new string[]
						{
							array[0],
							array[1],
							array[2],
							array[3],
							array[4],
							array2[0],
							array2[1],
							array2[2],
							array2[3],
							array2[4]
						});
						this.GetRoot().transform.FindChild("text/ContentPanel/Text/text").GetComponent<UILabel>().text = MLangMgr.Inst().GetTextById(this.quest.localData.des, new string[]
						{
							array[0],
							array[1],
							array[2],
							array[3],
							array[4],
							array2[0],
							array2[1],
							array2[2],
							array2[3],
							array2[4]
						});
						this.GetRoot().transform.FindChild("awardinfo/text/lable5").gameObject.SetActive(flag2);
						if (LocalUserData.GetInstance().PurChaseInfo != null)
						{
							this.GetRoot().transform.FindChild("awardinfo/text/lable5").GetComponent<UILabel>().text = MLangMgr.Inst().GetTextById(this.quest.localData.tips, new string[]
							{
								LocalUserData.GetInstance().PurChaseInfo.daily_purchase.ToString()
							});
						}
						this.GetRoot().transform.FindChild("awardinfo/RechargeBtn").gameObject.SetActive(flag);
						this.GetRoot().transform.FindChild("awardinfo/RechargeBtn/Label").GetComponent<UILabel>().text = MLangMgr.Inst().GetText(this.quest.localData.action);
						this.GetRoot().transform.FindChild("awardinfo/RechargeBtn").GetComponent<BtnMonoHandler>().EventMsg = this.quest.localData.goto_ui.ToString();
						this.GetRoot().transform.Find("awardinfo/text/lable_num").gameObject.GetComponent<UILabel>().text = this.done.goal.ToString();
						// There are up to four reward slots. Each slot is cleared first, and the
						// loop stops at the first slot with no reward. With two rewards, root1 and
						// root2 are filled, root3 is cleared and root4 is left untouched.
						for (int i = 0; i < 4; i++)
						{
							this.ClearGachaBox(this.GetRoot().transform.Find("awardinfo/GiftAll/root" + (i + 1).ToString()));
							if (this.done.rewards.Count <= i)
							{
								break;
							}
							cellMap cellMap = this.done.rewards[i];
							GameObject box = this.GetRoot().transform.Find("awardinfo/GiftAll/root" + (i + 1).ToString()).gameObject;
							UICommonUtil.ShowCard(cellMap.id, box, cellMap.num, true);
						}
					}
				}
			}
		}

		/// <summary>
		/// Removes only the first child of a slot; Destroy takes effect at the end of the frame, so
		/// the old child still counts until then.
		/// </summary>
		private void ClearGachaBox(Transform root)
		{
			if (null != root && 0 < root.childCount)
			{
				UnityEngine.Object.Destroy(root.GetChild(0).gameObject);
			}
		}

		public override void OnDeactive()
		{
			GUIEventMgr.funcs[(int)GUIFrameEventID.eRewardDayPay] -= new GUIEventMgr.EventFunction(this.OnRewardDayPay);
			GUIEventMgr.funcs[(int)GUIFrameEventID.eRewardDayGetGifts] -= new GUIEventMgr.EventFunction(this.OnRewardDayGetGifts);
			GUIEventMgr.funcs[(int)GUIFrameEventID.eOperateAction] -= new GUIEventMgr.EventFunction(WelfareUIUtil.Inst().OnClickAction);
			base.OnDeactive();
		}

		public override void OnLoadAsset()
		{
			base.OnLoadAsset();
			IResFact.Inst().LoadAssetAsync("UI/Prefab/Layer_Background/ActivityReward/ActivityRewardday.prefab", this, "OnLoadFinished", true, ELoadAsyncChannel.eHigh);
		}

		protected virtual void OnLoadFinished(string name, AssetRef asset)
		{
			GameObject go = base.InstantiateFrame(asset.Asset);
			this.SetRoot(go);
		}

		private void OnRewardDayPay(GameObject go, UnityEngine.Object obj, string command)
		{
			// Closes the enclosing activity reward frame before opening the pay frame.
			ActitRewdConl actitRewdConl = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eActivReward) as ActitRewdConl;
			actitRewdConl.CloseFrame(null, null, string.Empty);
			GUIFrameMgrFactory.GetInstance().Active((int)GUIFrameID.ePayFrame, null);
		}

		private void OnRewardDayGetGifts(GameObject go, UnityEngine.Object obj, string command)
		{
			if (this.done == null || this.quest == null)
			{
				Logger.LogWarning("Error: done is null");
			}
			else
			{
				CTSgetPurchaseDailyGift cTSgetPurchaseDailyGift = new CTSgetPurchaseDailyGift();
				// The block is lifted at the top of the callback, whatever the reply code.
				UIUtil.BlockScreenForWaiting(true, EEvent_WaitingBlockState.eDelayCard);
				SocketClient.ShareInstance().SendMsg(cTSgetPurchaseDailyGift, delegate(JsonObject jd)
				{
					UIUtil.BlockScreenForWaiting(false, EEvent_WaitingBlockState.eDelayCard);
					STCgetPurchaseDailyGift sTCgetPurchaseDailyGift = new STCgetPurchaseDailyGift();
					sTCgetPurchaseDailyGift.Parse(jd);
					if (sTCgetPurchaseDailyGift.code == ErrorCode.OK)
					{
						// On OK, the new server status replaces quest.serverData and the gift
						// frame opens with the reward. The claim button gives way to the received
						// label, and the home frame's operation UI is refreshed if that frame has
						// a root.
						this.quest.serverData = sTCgetPurchaseDailyGift.NewStatus;
						UICommonUtil.ForwardGetGiftFrame(sTCgetPurchaseDailyGift.RewardItem);
						this.GetRoot().transform.Find("awardinfo/text/lableGotGift").gameObject.SetActive(true);
						this.GetRoot().transform.Find("awardinfo/RewardsBtn").gameObject.SetActive(false);
						HomeFrame homeFrame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eStageHomeFrame) as HomeFrame;
						if (homeFrame != null && null != homeFrame.GetRoot())
						{
							homeFrame.OnEventRefreshOprationUICB();
						}
					}
					else
					{
						EventSystem.Instance().DispatchEvent("nethint", sTCgetPurchaseDailyGift.code);
					}
				});
			}
		}

		/// <summary>
		/// The back button is handled by the enclosing activity reward frame instead of this one.
		/// </summary>
		public override void CloseByAndroidBackBtn()
		{
			ActitRewdConl actitRewdConl = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eActivReward) as ActitRewdConl;
			actitRewdConl.CloseByAndroidBackBtn();
		}
	}
}
