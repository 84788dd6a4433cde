/*
 * Shows short text tips one after another, each as a clone of a prefab node under the frame root.
 * SetText adds a text to a pending list. Refresh turns pending texts into staggered timers and a
 * queue. Each timer callback clones the node and shows the next queued text, and a final timer
 * closes the frame once the queue is empty. Texts added before the frame is ready wait until
 * OnActive runs Refresh.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ZensaRix.UI;
using Welvavex.Logic.UI;
using Welvavex.Logic.UData;
using ZensaRix.MLan;
using ZensaRix.NetWork;
using ZensaRix.Res;
using ZensaRix.Event;
using ZensaRix.Time;
using Welvavex.Logic.Util;
using ZensaRix.Util;
using Welvavex.Logic.UI.Frame;
using ZensaRix.Db;

namespace Welvavex.Logic.UI.Frame
{
    public class ScreenTipsFrame : GUIFrameDefaultImpl
    {
        /// <summary>
        /// Spacing between successive tips, in timer units.
        /// </summary>
        const int INTERVAL = 500;
        protected int lifeTime;

        GameObject cloneTarget;
        protected virtual string prefabPath{get{ return "UI/Prefab/Layer_Background/ScreenTips.prefab";}}
        protected virtual string labelPath { get { return "background/under_black"; } }
        float width;
        List<string> mPrepareTexts = new List<string>();
        Queue<string> mTimeUpTexts = new Queue<string>();
        /// <summary>
        /// Delay for the next scheduled tip. It grows by INTERVAL for each text scheduled and
        /// shrinks by INTERVAL for each text shown.
        /// </summary>
        int interAcc = 1;
        /// <summary>
        /// 0 means no close timer is pending.
        /// </summary>
        int fresh_time_id = 0;

        public ScreenTipsFrame( int id )
            :base( id )
        {
            lifeTime = 1500;
        }

        public void SetText( string aStr )
        {
            mPrepareTexts.Add( aStr );

            // When the frame is not ready, the text stays pending until OnActive calls Refresh.
            if ( !OnIsReadyActive() )
                return;

            Refresh();
        }

        //刷新节点数据
        protected void Refresh()
        {
            if ( mPrepareTexts.Count <= 0 )
                return;

            int id = 0;
            // Example: two texts on a fresh frame get timers at 1 and 501, leaving interAcc at
            // 1001, and the close timer is set for 1001 + lifeTime.
            for ( int i = 0, count = mPrepareTexts.Count; i < count; ++i )
            {
                TimerFactory.GetInstance().Create( interAcc, OnTimerCB, out id, false, false, true );
                TimerFactory.GetInstance().Start( id );

                interAcc += INTERVAL;
                mTimeUpTexts.Enqueue( mPrepareTexts[i] );
            }

            // Only one close timer exists; new texts replace it so the frame stays open until
            // after the last one.
            if ( 0 != fresh_time_id )
            {
                TimerFactory.GetInstance().Remove( fresh_time_id );
                fresh_time_id = 0;
            }

            TimerFactory.GetInstance().CreateAndStart( interAcc + lifeTime, OnFreshOver, out fresh_time_id, false, true, true );


            mPrepareTexts.Clear();
        }

        protected void OnTimerCB()
        {
            // Without a clone source or root, the text goes back to pending for a later Refresh.
            if ( null == cloneTarget || null == GetRoot())
            {
                mPrepareTexts.Add( mTimeUpTexts.Dequeue( ) );
                return;
            }

            GameObject node = GameObject.Instantiate( cloneTarget, Vector3.zero, Quaternion.identity ) as GameObject;
            node.transform.parent = GetRoot( ).transform;
            node.transform.localPosition = Vector3.zero;
            node.transform.localScale = new Vector3( 1.0f, 1.0f, 1.0f );

            if ( null != node ) node.SetActive( true );
            UILabel tipLabel = node.GetComponentInChildren( typeof( UILabel ) ) as UILabel;
            if(mTimeUpTexts.Count >0)
            {
                tipLabel.text = mTimeUpTexts.Dequeue();
                interAcc -= INTERVAL;
                // The background scales with text length: a 30-character text gives an x scale of
                // 2.
                width = tipLabel.text.Length / 15.0f;
                Transform wt = node.transform.Find(labelPath);
                if ( null != wt )
                {
                    wt.localScale = new Vector3( width, wt.localScale.y, wt.localScale.z );
                }
            }


        }

        protected virtual void OnFreshOver()
        {
            // Closes only when every queued text has been shown; clearing cloneTarget makes the
            // next OnActive load the prefab again.
            if ( 0 == mTimeUpTexts.Count )
            {
                cloneTarget = null;
                GUIFrameMgrFactory.GetInstance( ).Deactive((int) GUIFrameID.eScreenTipsFrame, true );
            }
        }

        public override void OnActive()
        {
            base.OnActive( );

            // The root's collider, if any, is turned off.
            BoxCollider bc = GetRoot().transform.GetComponent<BoxCollider>();
            if(bc!=null)
            {
                bc.enabled = false;
            }
            if ( null == cloneTarget )
                cloneTarget = IResFact.Inst( ).LoadAssetImmediately( prefabPath ).Asset as GameObject;
            Refresh();
        }
        public override void OnLoadAsset()
        {
            base.OnLoadAsset();
            // Loads the root synchronously and finishes at once rather than waiting on a callback.
            OnLoadFinished(string.Empty,IResFact.Inst().LoadAssetImmediately(DefaultPrefabPth + "Layer_Background/ScreenTipsFrame.prefab"));
        }
        protected void OnLoadFinished(string name, AssetRef asset)
        {
            asset.AddRef( );
            GameObject go = GameObject.Instantiate(asset.Asset, Vector3.zero, Quaternion.identity) as GameObject;
            SetRoot(go);
        }


    }
}
