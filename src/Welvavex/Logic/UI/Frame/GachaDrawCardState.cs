/*
 * Runs the single-card draw, in which the player picks one of four face-down cards. Start hooks
 * four button handlers, shows the buttons and each card's price, and plays the opening animation
 * after one second. A card click passes its 1-based index in the command string to
 * OnClickLuckyDraw, which may ask for payment confirmation before Drawing sends a CTSgacha
 * request. The reply stores the result in frame fields, updates gacha info through an event, and
 * starts a timer chain, Play1 to Play3, that flips the other three cards. Try resets the board
 * through Restart, reStart1 and reStart2; Back tears it down and returns to type selection.
 */
using UnityEngine;
using System.Collections.Generic;
using ZensaRix.Event;
using ZensaRix.MLan;
using ZensaRix.NetWork;
using ZensaRix.Time;
using ZensaRix.UI;
using ZensaRix.Util;
using Welvavex.Logic.UData;
using Welvavex.Logic.Util;
namespace Welvavex.Logic.UI.Frame
{
	class GachaDrawCardState:StateBase
	{
		/// <summary>
		/// Set true once a card is drawn and false on restart; ShowBtn reads it to choose the
		/// button layout.
		/// </summary>
		bool drawState;
		int AnimId;
		public GachaDrawCardState(GachaFrame aFrame):base()
		{
			mState = EGachaFrameState.eDrawCardFrame;
			frame = aFrame;
		}

		public override void Start()
		{
			drawState = false;
			// Each handler added here is removed in End; a second Start without End would run
			// every click twice.
			GUIEventMgr.funcs[(int)GUIFrameEventID.ePeepBtn] += this.OnClkPeepBtn;
			GUIEventMgr.funcs[(int)GUIFrameEventID.eGachaBackToSelect] += this.OnClickBack;
			GUIEventMgr.funcs[(int)GUIFrameEventID.eLuckyDraw] += OnClickLuckyDraw;
			GUIEventMgr.funcs[(int)GUIFrameEventID.eGachaTry] += this.OnClickTry;
			frame.EnableCardClick(true);
			frame.HideAllBtn4Subframe2();
			this.ShowBtn(true);
			ShowDrawPrice();
			this.ChangeBackGround();
			IEventFactory.GetInstance().SendEvent(new Event_NewbieStartGachaSelectCard());
			IEventFactory.GetInstance().RegisterEvent(Event_CloseNewFeatureUI.EVENT_ID, NewFeaturePeep);
			frame.ShowPeepBtnEffect(false);
			frame.ShowItemText(frame.curGachaType, true, string.Empty);
			int peekTimerId = 0;
			TimerFactory.GetInstance().CreateAndStart(1000, new Void_Void(frame.PlayOpenDrawAnim),out peekTimerId,false,false,true);
		}

		public override void End()
		{
			GUIEventMgr.funcs[(int)GUIFrameEventID.ePeepBtn] -= this.OnClkPeepBtn;
			GUIEventMgr.funcs[(int)GUIFrameEventID.eGachaBackToSelect] -= this.OnClickBack;
			GUIEventMgr.funcs[(int)GUIFrameEventID.eLuckyDraw] -= OnClickLuckyDraw;
			GUIEventMgr.funcs[(int)GUIFrameEventID.eGachaTry] -= this.OnClickTry;
			frame.ClearCardGrp();
			this.ShowBtn(false);
		}

		void NewFeaturePeep(EventDataBase data)
		{
		}

		void OnClickLuckyDraw(GameObject go, UnityEngine.Object obj, string command)
		{
			// Clicks are ignored while the frame is inactive.
			if (!frame.IsActive()) return;

			if (ErrMgrFact.Inst().Process(Formula_cs.CanGacha(frame.curGachaType, EGachaPriceType.eNormDraw, 0))
				!= ErrorCode.OK) 
				return;
			int clickIdx = 0;
			// The command carries the clicked card's index; a value that does not parse as an
			// integer drops the click.
			if (!SysUtil.TryParseIntValue(command, out clickIdx)) { return; }
			// A free-type draw whose free use is spent costs money, so it needs confirmation with
			// its price; the gem type does the same with its own currency text and the message
			// box's last argument set to true.
			if (frame.curGachaType == EGachaType.eFreeGacha&&!ResetFreeGoldGachaCount.GetInstance().is_free)
			{
				int price = Formula_cs.GetGachaPrice(EGachaType.eFreeGacha, EGachaPriceType.eNormDraw,0);
				string[] confirmArgs = { MLangMgr.Inst().GetText(9001),price.ToString()};
				string title = MLangMgr.Inst().GetTextById(910692, confirmArgs);

				string[] contentArgs = { price.ToString(),MLangMgr.Inst().GetText(9001)};
				string body = MLangMgr.Inst().GetTextById(910638, contentArgs);

				UICommonUtil.ShowMessageBoxJP(title, body, ()=> this.Drawing(clickIdx), false);
			}
			else if (frame.curGachaType == EGachaType.eGemGacha&&!ResetFreeGemGachaCount.GetInstance().is_free)
			{
				int price = Formula_cs.GetGachaPrice(EGachaType.eGemGacha, EGachaPriceType.eNormDraw,0);
				string[] confirmArgs = { MLangMgr.Inst().GetText(9002),price.ToString()};
				string title = MLangMgr.Inst().GetTextById(910692, confirmArgs);

				string[] contentArgs = { price.ToString(),MLangMgr.Inst().GetText(9002)};
				string body = MLangMgr.Inst().GetTextById(910638, contentArgs);

				UICommonUtil.ShowMessageBoxJP(title, body, ()=> this.Drawing(clickIdx), true);
			}
			else
			{
				// Draws that are still free, and credit draws, start at once.
				this.Drawing(clickIdx);
			}
		}

		void Drawing(int clickIdx)
		{
			frame.ShowPeepBtnEffect(false);
			// Stored on the frame before the request, because the reply handler and Play1 to Play3
			// read frame.clickCardIdx to tell the drawn card from the others.
			frame.clickCardIdx = clickIdx;
			drawState = true;
			Formula_cs.ReFreshLocalData_Gacha(frame.curGachaType, EProcessType.eFromNative);
			// Card clicks and buttons stay off until reStart2 or Play3 turns them back on, so a
			// second card cannot be drawn while this one resolves.
			frame.EnableCardClick(false);
			this.ShowBtn(false);
			this.SendReqMsg(frame.clickCardIdx);
			string drawAnimationName = "gachaCard_down";
			// Gem draws use a different down animation on the clicked card.
			if (frame.curGachaType == EGachaType.eGemGacha)
			{
				drawAnimationName = "gacha_Gold_Bozz_down";
			}
			frame.PlayAnimation(drawAnimationName, "SubFrame2/GachaCard"+frame.clickCardIdx+"/GachaCard", false, null);
		}

		void OnClickTry(GameObject go, UnityEngine.Object obj, string command)
		{
			if (ErrMgrFact.Inst().Process(Formula_cs.CanGacha(frame.curGachaType, EGachaPriceType.eNormDraw, 0)) != ErrorCode.OK)
				return;
			Transform subFrame = frame.GetRoot().transform.FindChild("SubFrame2");
			// Clears the GachaRemind mark that ShowGachaResultAnimation set on the drawn card; all
			// four are reset because any of them may hold it.
			for (int i = 1; i <= 4; i++)
			{
				Transform trans = subFrame.Find("GachaCard" + i + "/GachaCard/CardFore");
				trans.FindChild("GachaRemind").gameObject.SetActive(false);
			}
			Restart();
		}

		void Restart()
		{
			// Four completions call back, and restartNext lets only the first go on to reStart1.
			bool restartNext=true;
			frame.ShowItemText(frame.curGachaType, true, string.Empty);
			frame.ClearHeroModal();
			frame.HideAllBtn4Subframe2();
			int timer;
			TimerFactory.GetInstance().CreateAndStart(100, ()=>
				{
					if (null == frame.GetRoot())
					{
						return;
					}
					for (int i = 1; i <= 4; i++)
					{
						frame.PlayAnimation("gachaCard_up", "SubFrame2/GachaCard" + i + "/GachaCard", true, () =>
							{
								if(restartNext)
								{
									reStart1();
									restartNext = false;
								}
							});
					}
				}, out timer, false, false, true);
			// Set at once, before the timers fire, so the ShowBtn call in reStart2 gets the
			// pre-draw layout with Try and Peep hidden and Back centred.
			drawState = false;
		}

		void reStart1()
		{
			bool restartNext=true;
			string animationName = frame.curGachaType == EGachaType.eGemGacha ? "gachaCard_Gold_down" : "gachaCard_down";
			TimerFactory.GetInstance().CreateAndStart(700, ()=>
				{
					if (null == frame.GetRoot())
					{
						return;
					}
					for(int i = 1; i <= 4; i++)
					{
						frame.PlayAnimation(animationName, "SubFrame2/GachaCard" + i + "/GachaCard", true, () =>
							{
								if(restartNext)
								{
									reStart2();
									restartNext = false;
								}
							});
					}
				}, out AnimId, false, false, true);
			// The card group is cleared right away, before the 700 ms timer plays the down
			// animation.
			frame.ClearCardGrp();
		}

		void reStart2()
		{
			TimerFactory.GetInstance().CreateAndStart(200, ()=>
				{
					frame.EnableCardClick(true);
					ShowDrawPrice();
					this.ShowBtn(true);
					// Last step of a restart: clicks, prices, buttons and card back colliders
					// return for the next pick.
					frame.AllowCardBackCollider(true);
				}, out AnimId, false, false, true);
		}

		void OnClkPeepBtn(GameObject go, UnityEngine.Object obj, string command)
		{
		}

		void OnClickBack(GameObject go, UnityEngine.Object obj, string command)
		{
			// Teardown is staggered: hero modal cleared now, withdraw at 100 ms, cards up at 300
			// ms, cards down and card group cleared at 800 ms, state change at 1000 ms.
			frame.ClearHeroModal();
			int timerID;
			TimerFactory.GetInstance().CreateAndStart(100, ()=>
				{
					frame.PlayWithdrawAnim();
				}, out timerID, false, false, true);
			TimerFactory.GetInstance().CreateAndStart(300, ()=>
				{
					// The frame may close before the timer fires; without a root the card paths
					// cannot be found.
					if (null == frame.GetRoot())
					{
						return;
					}
					for(int i = 1; i <= 4; i++)
					{
						frame.PlayAnimation("gachaCard_up", "SubFrame2/GachaCard" + i + "/GachaCard", true, null);
					}
				}, out timerID, false, false, true);
			TimerFactory.GetInstance().CreateAndStart(800, ()=>
				{
					if (null == frame.GetRoot())
					{
						return;
					}
					for(int i = 1; i <= 4; i++)
					{
						frame.PlayAnimation("gachaCard_down", "SubFrame2/GachaCard" + i + "/GachaCard", true, null);
					}
				}, out timerID, false, false, true);
			TimerFactory.GetInstance().CreateAndStart(800, ()=>
				{
					frame.ClearCardGrp();
				}, out timerID, false, false, true);
			TimerFactory.GetInstance().CreateAndStart(1000, ()=>
				{
					frame.ChangeState(EGachaFrameState.eSelectTypeFrame);
					// With drawState true, ShowBtn lays out the post-draw buttons; it returns
					// early if the frame or its root is gone.
					drawState = true;
					this.ShowBtn(true);
				}, out timerID, false, false, true);
		}

		void ShowBtn(bool show)
		{
			if (frame == null|| frame.GetRoot() == null)
			{
				return;
			}
			frame.ChangeButtonStatus("Window/Btn_close", show);
			frame.ChangeButtonStatus("SubFrame2/DrawFrame/BackButton", show);
			frame.SetTryButton();
			frame.ChangeButtonStatus("SubFrame2/DrawFrame/TryButton", show);
			frame.ChangeButtonStatus("SubFrame2/DrawFrame/PeepBtn", show);
			if (show)
			{
				// After a draw, Try is shown and Back moves left to x = -170; before one, Try and
				// Peep stay hidden and Back is centred at x = 0.
				if (drawState)
				{
					frame.ChangeButtonStatus("SubFrame2/DrawFrame/TryButton", true);
					frame.ChangeButtonStatus("SubFrame2/DrawFrame/PeepBtn", false);
					Transform trans = frame.GetRoot().transform.Find("SubFrame2/DrawFrame/BackButton");
					if(trans == null)
					{
						return;
					}
					trans.localPosition = new Vector3(-170, trans.localPosition.y, trans.localPosition.z);
				}
				else
				{
					frame.ChangeButtonStatus("SubFrame2/DrawFrame/TryButton", false);
					frame.ChangeButtonStatus("SubFrame2/DrawFrame/PeepBtn", false);
					Transform trans = frame.GetRoot().transform.Find("SubFrame2/DrawFrame/BackButton");
					if(trans == null)
					{
						return;
					}
					trans.localPosition = new Vector3(0, trans.localPosition.y, trans.localPosition.z);
				}
			}
		}

		void ShowDrawPrice()
		{
			// isGoldDraw is true when the current type's free draw is used up; credit draws, and
			// any type the switch does not list, stay false.
			bool isGoldDraw = false;
			if (frame == null|| frame.GetRoot() == null)
			{
				return;
			}
			switch (frame.curGachaType)
			{
			case EGachaType.eFreeGacha:
				{
					isGoldDraw = !ResetFreeGoldGachaCount.GetInstance().is_free;
					break;
				}
			case EGachaType.eGemGacha:
				{
					isGoldDraw = !ResetFreeGemGachaCount.GetInstance().is_free;
					break;
				}
			case EGachaType.eCreditGacha:
				{
					isGoldDraw = false;
					break;
				}
			}
			Transform child = null;
			Transform subFrame = frame.GetRoot().transform.FindChild("SubFrame2");
			if (subFrame == null) { return; }
			// Each card back shows either the price label and money icon for a paid draw, or the
			// general_flip sprite for a free one; a card whose price label is not found is
			// skipped.
			for (int i = 1; i <= 4; i++)
			{
				child = frame.ShowGo(subFrame, "GachaCard"+i+"/GachaCard_ForeFrame/CardBack/Button/num", isGoldDraw);
				if (child == null) { continue; }
				child.GetComponent<UILabel>().text = Formula_cs.GetGachaPrice(frame.curGachaType, EGachaPriceType.eNormDraw, 0).ToString();
				child = frame.ShowGo(subFrame, "GachaCard"+i+"/GachaCard_ForeFrame/CardBack/Button/gold", isGoldDraw);
				child.GetComponent<UISprite>().spriteName = UICommonUtil.GetMoneyIconName(Formula_cs.GetGachaMoneyType(frame.curGachaType));
				frame.ShowGo(subFrame, "GachaCard"+i+"/GachaCard_ForeFrame/CardBack/Button/general_flip", !isGoldDraw);
			}
		}

		void SendReqMsg(int clickIdx)
		{
			// The screen stays blocked until the reply callback runs.
			UIUtil.BlockScreenForWaiting(true,EEvent_WaitingBlockState.eDelayCard);
			CTSgacha ctsMsg = new CTSgacha();
			ctsMsg.ClickIndex = clickIdx;
			ctsMsg.GachaType = (int)frame.curGachaType;
			SocketClient.ShareInstance().SendMsg(ctsMsg, (jd) =>
			{
				UIUtil.BlockScreenForWaiting(false,EEvent_WaitingBlockState.eDelayCard);
				STCgacha stcMsg = new STCgacha();
				stcMsg.Parse(jd);
				
				if (stcMsg.code == ErrorCode.OK)
				{
					// These frame fields carry the result to the animation methods, where RoleTo3D
					// gates CardEffect, Card2Role and NewCardTips.
					frame.CardToSoul = (stcMsg.Item.isCard2Soul == 1) ? true : false;
					frame.RoleTo3D = (stcMsg.Item.isNewCard == 1) ? true : false;
					frame.SoulNum = stcMsg.Item.soulNumber;
					frame.ShowGacha(stcMsg.Item.items, clickIdx);
					Event_UpdateGachaInfo dataBase = new Event_UpdateGachaInfo();
					dataBase.gold_cnt = stcMsg.Info.gold_cnt;

					dataBase.goldRecoveryTime = stcMsg.Info.goldRecoveryTime;
					dataBase.diamondRecoveryTime = stcMsg.Info.diamondRecoveryTime;
					dataBase.gold1st = stcMsg.Info.gold1st;
					dataBase.free1st = stcMsg.Info.free1st;
					dataBase.multiple = stcMsg.Info.multiple;
					dataBase.multiItems.Clear();
					for (int i=0; i<stcMsg.Info.multiItems.Count; ++i)
					{
						 dataBase.multiItems.Add(stcMsg.Info.multiItems[i]);
					}	
					// Only a card that is not new is forwarded to the gift frame.
					if(stcMsg.Item.isNewCard != 1)
					{
						List<int> idlist = new List<int>();
						List<int> numlist = new List<int>();
						// ClickIndex is 1-based and items is 0-based, so a click on card 3 reads
						// items[2]; a null or short list skips the gift frame.
						int index = ctsMsg.ClickIndex-1;
						if(stcMsg.Item.items != null && stcMsg.Item.items.Count > index)
						{
							idlist.Add(stcMsg.Item.items[index].item_id);
							numlist.Add(stcMsg.Item.items[index].num);
							UICommonUtil.ForwardGetGiftFrame(idlist,numlist);
						}
					}
					// Listeners get the gold count, recovery times, first-draw flags and multi
					// items from this reply.
					IEventFactory.GetInstance().SendEvent(dataBase);
					ShowGachaResultAnimation();
				}
				else
				{
					// A failed reply takes the back button's teardown path, then reports the code
					// through the nethint event.
					OnClickBack(null, null, string.Empty);
					EventSystem.Instance().DispatchEvent("nethint", stcMsg.code);
				}
			});
		}

		void ShowGachaResultAnimation()
		{
			string path="SubFrame2/GachaCard"+frame.clickCardIdx+"/GachaCard";
			TimerFactory.GetInstance().CreateAndStart(400, ()=>
				{
					frame.PlayAnimation("gachaCard_up", path, false, Play1);
				}, out AnimId, false, false, true);
			// The reminder mark on the drawn card turns on now, before the rise plays; OnClickTry
			// turns it off again.
			frame.GetRoot().transform.FindChild(path+"/CardFore/GachaRemind").gameObject.SetActive(true);
		}
		void Play1()
		{
			TimerFactory.GetInstance().CreateAndStart(600, ()=>
				{
					bool playNext = true;
					for (int i = 1; i <= 4; i++)
					{
						// Only the three cards not drawn animate, and the first of their
						// completions starts Play2.
						if(i!=frame.clickCardIdx)
						{
							frame.PlayAnimation("gachaCard_down", "SubFrame2/GachaCard" + i + "/GachaCard",false, () =>
								{
									if(playNext)
									{
										Play2();
										playNext = false;
									}
								});
						}
					}
					if(frame.RoleTo3D)
					{
						// CardEffect is called here without a card index, unlike in GachaBoxState.
						frame.CardEffect();
					}
				},  out AnimId, false, false, true);
		}

		void Play2()
		{
			TimerFactory.GetInstance().CreateAndStart(1000, ()=>
				{
					bool playNext = true;
					for (int i = 1; i <= 4; i++)
					{
						if(i!=frame.clickCardIdx)
						{
							frame.PlayAnimation("gachaCard_slowUp", "SubFrame2/GachaCard" + i + "/GachaCard",false, () =>
								{
									if(playNext)
									{
										Play3();
										playNext = false;
									}
								});
						}
					}
					if(frame.RoleTo3D)
					{
						frame.Card2Role();
					}
				}, out AnimId, false, false, true);
		}

		void Play3()
		{
			TimerFactory.GetInstance().CreateAndStart(1000, ()=>
				{
					this.ShowBtn(true);
					//guide event
					EventSystem.Instance().DispatchEvent(EEvent_UIGuideEvent.NewbieGachaEnd.ToString(), null);
				}, out AnimId, false, false, true);
			// NewCardTips runs right away, while the 1000 ms timer for the buttons still waits;
			// those buttons come up in the post-draw layout because Drawing set drawState.
			if (frame.RoleTo3D)
			{
				frame.NewCardTips();
			}
		}
	}
}
