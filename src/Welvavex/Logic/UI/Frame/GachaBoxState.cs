/*
 * Runs the four-card box draw. Start hooks the back and try buttons and calls BeginGacha, which
 * hides the frame's buttons and sends a CTSgacha4 request. A successful reply goes to ShowCards,
 * which records the cards to forward to the gift frame and starts a timer chain through Play1 to
 * Play3. Each stage of that chain waits on the first of four card animations before scheduling the
 * next. Try asks for confirmation, tears the cards down and begins again; Back tears them down and
 * returns the frame to the type selection state. End must undo the handler hooks made in Start.
 */
using System.Collections.Generic;
using UnityEngine;
using Welvavex.Logic.UData;
using ZensaRix.UI;
using ZensaRix.Time;
using ZensaRix.Res;
using ZensaRix.NetWork;
using ZensaRix.MLan;
using Welvavex.Logic.Util;
using ZensaRix.Event;
using ZensaRix.Util;

namespace Welvavex.Logic.UI.Frame
{
	class GachaBoxState:StateBase
	{
        /// <summary>
        /// Compared against gachaItem.isNewCard, where 1 marks a card new to the player.
        /// </summary>
        enum NewCard {eNotNewCard = 0,  eIsNewCard = 1 }
		bool drawState;
		int animId;
        /// <summary>
        /// Items of the last successful reply, kept so Play2 can run the result animation after its
        /// timer fires.
        /// </summary>
        List<gachaItem> boxList;

		/// <summary>
		/// Parallel lists of item id and count for each card that is not new; they are cleared on
		/// every successful reply and read by Play2 when it opens the gift frame.
		/// </summary>
		List<int> idlist = new  List<int>();
		List<int> numlist = new List<int> ();
		public GachaBoxState(GachaFrame aFrame):base()
		{
			mState = EGachaFrameState.eGachaBoxFrame;
			frame = aFrame;
		}
			
		public override void Start()
		{
			drawState = false;
			// Handlers added here are removed in End; starting again without End would register
			// them twice and run each click twice.
			GUIEventMgr.funcs[(int)GUIFrameEventID.eGachaBackToSelect] += this.OnClickBack;
			GUIEventMgr.funcs[(int)GUIFrameEventID.eGachaTry] += this.OnClickTry;
			this.ChangeBackGround();
			this.BeginGacha();
		}

		void BeginGacha()
		{
			frame.DeactiveCardBtnLabel(false);
			frame.HideAllBtn4Subframe2();
			frame.ChangeButtonStatus("Window/Btn_close", false);
			frame.ShowPeepBtnEffect(false);
			SendReqMsg();
		}

        void ShowCards(List<gachaItem> box)
		{
			// With fewer than four cards the board is left untouched, since the animations below
			// address GachaCard1 to GachaCard4.
			if (box == null||box.Count<4)
			{
				return;
			}
			// The first item of each card is what the board shows.
			List<itemInfo> itemlist = new List<itemInfo>();
            for(int i=0; i< box.Count; i++)
			{
				itemlist.Add(box[i].items[0]);	
			}

			// Holds the 1-based position of the first card that is new or turns into soul. For
			// example, new flags [0,0,1,0] give index 3, and with no such card the loop ends at
			// box.Count + 1, which is 5 for four cards.
			int index = 1;
			bool iscard2soul = false;
			bool isnewcard =false;
            foreach (var i in box)
			{
				iscard2soul = (i.isCard2Soul == 1) ? true : false;
				isnewcard = (i.isNewCard == 1) ? true : false;
				if(isnewcard|| iscard2soul)
				{
                    break;
				}
				index++;	
			}
			frame.SetIndex(index);
            // Only cards that are not new go into the gift lists.
            for (int i = 0; i < box.Count; i++)
            {
                 if(box[i].isNewCard !=(int)NewCard.eIsNewCard)
                 {
					idlist.Add(box[i].items[0].item_id);
					numlist.Add(box[i].items[0].num);
                 }
            }
			frame.ShowGacha(itemlist, -1);
			frame.ShowBoxItemText();
			boxList = box;
			// After one second the box animation on SubFrame2 plays; its completion notifies the
			// newbie guide and starts Play1.
			TimerFactory.GetInstance().CreateAndStart(1000, ()=>
				{
					frame.PlayAnimation("gachaFrame_fram_SoulCard", "SubFrame2", true, () => { IEventFactory.GetInstance().SendEvent(new Event_NewbieStartGachaSelectCardAnimEnd()); Play1(); });
				}, out animId, false, false, true);
		}

		void Play1()
		{
			TimerFactory.GetInstance().CreateAndStart(1000, ()=>
				{
					bool playNext = true;
					// All four cards animate, and playNext lets only the first completion start
					// Play2, so the later three callbacks do nothing.
					for(int i = 1; i <= 4; i++)
					{
						frame.PlayAnimation("gacha_Soul_Bozz_down", "SubFrame2/GachaCard" + i + "/GachaCard",false, () =>
							{
								if(playNext)
								{
									Play2();
									playNext = false;
								}
							});
					}
				}, out animId, false, false, true);
		}
		void Play2()
		{
			TimerFactory.GetInstance().CreateAndStart(1000, ()=>
				{
					bool playNext = true;
					for (int i = 1; i <= 4; i++)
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
                    // The result effects and the gift frame start together with the slow rise, not
                    // after it.
                    ShowGachaResultAnimation(boxList);
					UICommonUtil.ForwardGetGiftFrame(idlist,numlist);
				}, out animId, false, false, true);
		}
		void Play3()
		{
			TimerFactory.GetInstance().CreateAndStart(2000, ()=>
				{
					// Back and try buttons appear two seconds after the rise begins, which ends
					// the chain.
					frame.ShowBackNTryButton(true);
				}, out animId, false, false, true);
		}
		public override void End()
		{
			GUIEventMgr.funcs[(int)GUIFrameEventID.eGachaBackToSelect] -= this.OnClickBack;
			GUIEventMgr.funcs[(int)GUIFrameEventID.eGachaTry] -= this.OnClickTry;
			frame.ClearCardGrp();
			this.ShowBtn(false);
		}

		void OnClickTry(GameObject go, UnityEngine.Object obj, string command)
		{
			// The check goes through the error manager, which handles any non-OK code before this
			// handler returns.
			if (ErrMgrFact.Inst().Process(Formula_cs.CanGacha(frame.curGachaType, EGachaPriceType.eNormDraw, 0)) != ErrorCode.OK)
				return;
			int price = (int)Formula_cs.GetGachaPriceByType(5);
			string[] confirmArgs = {MLangMgr.Inst().GetText(9002), price.ToString()};
			string title = MLangMgr.Inst().GetTextById(910692, confirmArgs);

			string[] contentArgs = { price.ToString(),MLangMgr.Inst().GetText(9002)};
			string body = MLangMgr.Inst().GetTextById(910638, contentArgs);
			// The draw only restarts when the message box is confirmed.
			UICommonUtil.ShowMessageBoxJP(title, body, ()=> this.Restart(), true);
		}

		void Restart()
		{
			frame.ShowBackNTryButton(false);
			EndGacha();
			int timer;
			// BeginGacha waits 800 ms, the same delay EndGacha uses for the cards' down animation
			// and for clearing the card group.
			TimerFactory.GetInstance().CreateAndStart(800, ()=>
				{
					BeginGacha();
				}, out timer, false, false, true);
		}
		void EndGacha()
		{
			// Teardown is staggered by timers: withdraw at 100 ms, cards up at 300 ms, cards down
			// and card group cleared at 800 ms.
			frame.ClearHeroModal();
			int timer;
			TimerFactory.GetInstance().CreateAndStart(100, ()=>
				{
					frame.PlayWithdrawAnim();
				}, out timer, false, false, true);	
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
				}, out timer, false, false, true);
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
				}, out timer, false, false, true);
			TimerFactory.GetInstance().CreateAndStart(800, ()=>
				{
					frame.ClearCardGrp();
				}, out timer, false, false, true);
		}

		void OnClickBack(GameObject go, UnityEngine.Object obj, string command)
		{
			EndGacha();
			int timer;
			// The state switch waits 1000 ms, so EndGacha's timers, the last set at 800 ms, have
			// fired first.
			TimerFactory.GetInstance().CreateAndStart(1000, ()=>
				{
					frame.ChangeState(EGachaFrameState.eSelectTypeFrame);
				}, out timer, false, false, true);
		}

		void ShowBtn(bool show)
		{
			frame.ChangeButtonStatus("Window/Btn_close", show);
			frame.ChangeButtonStatus("SubFrame2/DrawFrame/BackButton", show);
			frame.SetTryButton();
			frame.ChangeButtonStatus("SubFrame2/DrawFrame/TryButton", show);
			frame.ChangeButtonStatus("SubFrame2/DrawFrame/PeepBtn", show);
			// When showing, drawState picks the layout: after a draw, Try is shown and Back moves
			// left to x = -170; otherwise Try and Peep stay hidden and Back is centred at x = 0.
			if (show)
			{
				if (drawState)
				{
					frame.ChangeButtonStatus("SubFrame2/DrawFrame/TryButton", true);
					frame.ChangeButtonStatus("SubFrame2/DrawFrame/PeepBtn", false);
					frame.GetRoot().transform.Find("SubFrame2/DrawFrame/BackButton").localPosition = new Vector3(-170, frame.GetRoot().transform.Find("SubFrame2/DrawFrame/BackButton").localPosition.y, frame.GetRoot().transform.Find("SubFrame2/DrawFrame/BackButton").localPosition.z);
				}
				else
				{
					frame.ChangeButtonStatus("SubFrame2/DrawFrame/TryButton", false);
					frame.ChangeButtonStatus("SubFrame2/DrawFrame/PeepBtn", false);
					frame.GetRoot().transform.Find("SubFrame2/DrawFrame/BackButton").localPosition = new Vector3(0, frame.GetRoot().transform.Find("SubFrame2/DrawFrame/BackButton").localPosition.y, frame.GetRoot().transform.Find("SubFrame2/DrawFrame/BackButton").localPosition.z);
				}
			}
		}

		void SendReqMsg()
		{
			UIUtil.BlockScreenForWaiting(true,EEvent_WaitingBlockState.eDelayCard);
			CTSgacha4 ctsMsg = new CTSgacha4();
			SocketClient.ShareInstance().SendMsg(ctsMsg, (jd) =>
				{
					UIUtil.BlockScreenForWaiting(false,EEvent_WaitingBlockState.eDelayCard);
					STCgacha4 stc = new STCgacha4();
					stc.Parse(jd);
					if (stc.code == ErrorCode.OK)
					{
						// Clearing here keeps the gift lists from growing across repeated draws.
						idlist.Clear();
						numlist.Clear();
						ShowCards(stc.Items);
					}
					else
					{
						// A failed reply takes the same path as the back button, then reports the
						// code through the nethint event.
						OnClickBack(null, null, string.Empty);
						EventSystem.Instance().DispatchEvent("nethint", stc.code);
					}
				});
		}
        void ShowGachaResultAnimation(List<gachaItem> items)
        {
			int timer=0;
            // Same scan as in ShowCards: index is the 1-based card found, and the flags keep the
            // values of that card, or of the last card when none matches.
            int index = 1;
			bool iscard2soul = false;
			bool isnewcard =false;
            int soulnum=0;
            foreach (var i in items)
            {
                iscard2soul = (i.isCard2Soul == 1) ? true : false;
                isnewcard = (i.isNewCard == 1) ? true : false;
                soulnum = i.soulNumber;
                if (isnewcard || iscard2soul)
                {
                    break;
                }
                index++;
            }

            // Only a new card gets the effect at 1 s and the change to role at 2 s; a card that
            // turns into soul stops the scan but plays neither.
            if (isnewcard)
            { 
                TimerFactory.GetInstance().CreateAndStart(1000, ()=> { frame.CardEffect(index); }, out timer, false, false, true);
                TimerFactory.GetInstance().CreateAndStart(2000, ()=> { frame.Card2Role(index);  }, out timer, false, false, true);
            }

			// RoleTo3D is a frame field that this state does not set; GachaDrawCardState sets it
			// from its own reply.
			if (frame.RoleTo3D)
			{
				TimerFactory.GetInstance().CreateAndStart(3500, ()=>{ frame.NewCardTips();  }, out timer, false, false, true);
            }	
        }
    }
}
