/*
 * Provides a modal overlay that blocks input, driven by Event_WaitingBlock events rather than
 * direct calls. The handler is registered once in OnInitOnce and removed in OnDestroy.
 * IsReleaseAfterDeactive returns false, so the frame and its registration survive between
 * showings. An enable event opens the frame modally, or reuses it if it is already active. It then
 * turns on the GUI camera and the box collider that swallows input, and shows the loading card at
 * once or after a timer, depending on showCard. A disable event turns all three off and removes
 * the pending timer stored in timeId.
 */
using ZensaRix.Res;
using ZensaRix.UI;
using Welvavex.Logic.Util;
using ZensaRix.Time;
using ZensaRix.Event;
using UnityEngine;

namespace Welvavex.Logic.UI.Frame
{
    public class WaitingBlockFrame : GUIFrameDefaultImpl
    {
        /// <summary>
        /// Set to -1 before any timer exists. Each delayed-card timer overwrites it, so only the
        /// latest timer can be removed on disable.
        /// </summary>
        private int timeId = -1;
        
        public WaitingBlockFrame( int id ) : base( id ) { }

        public override bool IsReleaseAfterDeactive()
        {
            // Keeps the frame instance, and with it the event registration, alive after
            // deactivation.
            return false;
        }

        public override void OnInitOnce()
        {
            base.OnInitOnce();
            IEventFactory.GetInstance().RegisterEvent( Event_WaitingBlock.EVENT_ID, OnWaitingBlockEvent );
        }

        public override void OnDestroy()
        {
            IEventFactory.GetInstance().UnregisterEvent( Event_WaitingBlock.EVENT_ID, OnWaitingBlockEvent );
            base.OnDestroy();
        }

        public override void OnActive()
        {
            base.OnActive();
        }

        public override void OnLoadAsset()
        {
            base.OnLoadAsset();
            var asset = IResFact.Inst().LoadAssetImmediately("Default/WaitingFrame.prefab", true);
            asset.AddRef();
            SetRoot(InstantiateFrame(asset.Asset));
        }

        private void showBlock()
        {
            // The delayed timer can fire after the root is gone, so the card is only shown when a
            // root still exists.
            if(null != GetRoot() )
                GetRoot().transform.FindChild("background/card/card").GetComponent<UITexture>().enabled = true;
        }

        public override bool IsCustomOpenCloseAnimation()
        {
            return true;
        }

        private void OnWaitingBlockEvent(EventDataBase data)
        {
            Event_WaitingBlock evt = (Event_WaitingBlock )data;
            if( evt.enable )
            {
                // When the frame is not yet active, the setup runs in the callback after the modal
                // opens, where the root is available. Otherwise the same setup is applied directly
                // to the existing root.
                if( !GUIFrameMgrFactory.GetInstance().IsActive( (int)GUIFrameID.eWaitingBlockFrame, false ) )
                    GUIFrameMgrFactory.GetInstance().ShowModal( (int)GUIFrameID.eWaitingBlockFrame, ()=>{
                    if( GetRoot() == null)return;
                    GetRoot().transform.parent.FindChild("GUIFrameCamera").GetComponent<Camera>().enabled = true;
                    GetRoot().transform.GetComponent<BoxCollider>().enabled = true;
                    // The card is hidden first. eQuickCard then shows it at once, and eDelayCard
                    // shows it only when the timer calls showBlock. Any other value blocks input
                    // without a card.
                    GetRoot().transform.FindChild("background/card/card").GetComponent<UITexture>().enabled = false;
                        switch(evt.showCard)
                        {
                            case EEvent_WaitingBlockState.eQuickCard:
                                GetRoot().transform.FindChild("background/card/card").GetComponent<UITexture>().enabled = true;
                                break;
                            case EEvent_WaitingBlockState.eDelayCard:
                                // Schedules showBlock after a delay of 2000 and stores its id for
                                // removal on disable.
                                TimerFactory.GetInstance().CreateAndStart( 2000, showBlock, out timeId, false, false, true );
                                break;
                            default:
                                break;
                        }

                });
                else
                {
                    if( GetRoot() == null)return;
                    GetRoot().transform.FindChild("background/card/card").GetComponent<UITexture>().enabled = false;
                    GetRoot().transform.GetComponent<BoxCollider>().enabled = true;
                    GetRoot().transform.parent.FindChild("GUIFrameCamera").GetComponent<Camera>().enabled = true;
                    switch(evt.showCard)
                    {
                    case EEvent_WaitingBlockState.eQuickCard:
                        GetRoot().transform.FindChild("background/card/card").GetComponent<UITexture>().enabled = true;
                        break;
                    case EEvent_WaitingBlockState.eDelayCard:
                        TimerFactory.GetInstance().CreateAndStart( 2000, showBlock, out timeId, false, false, true );
                        break;
                    default:
                        break;
                    }
                }
            }
            else
            {
                if( GetRoot() == null)return;
                // Returns without changing anything when the root or its sibling GUIFrameCamera is
                // missing.
                if( GetRoot().transform.parent.FindChild("GUIFrameCamera") == null)return;
                GetRoot().transform.FindChild("background/card/card").GetComponent<UITexture>().enabled = false;
                GetRoot().transform.GetComponent<BoxCollider>().enabled = false;
                GetRoot().transform.parent.FindChild("GUIFrameCamera").GetComponent<Camera>().enabled = false;
                // Cancels a pending delayed card, so it cannot appear after blocking has ended.
                TimerFactory.GetInstance().Remove( timeId );
            }
        }
       
    }
}
