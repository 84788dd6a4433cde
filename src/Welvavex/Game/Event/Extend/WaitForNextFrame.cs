/*
 * Defers callbacks by at least one frame. WaitNextFrame records each callback together with the
 * frame it was queued on. On first use it creates a GameObject kept across scene loads, whose
 * component calls Update every frame. Update runs only entries from earlier frames, so a callback
 * queued during frame N first runs in frame N+1. After ShutDown, the next WaitNextFrame creates a
 * new GameObject.
 */
using System.Collections.Generic;
using UnityEngine;
using ZensaRix.Util;

namespace Welvavex.Game.Event.Extend
{
    /// <summary>
    /// Runs a callback on the next frame: a component on a GameObject kept across scenes calls,
    /// each Update, the callbacks queued during an earlier frame. ShutDown drops the queue and
    /// the GameObject.
    /// </summary>
    public class WaitForNextFrame
    {
        private static WaitForNextFrame inst = null;

        public static WaitForNextFrame GetInstance()
        {
            if (null == inst)
            {
                inst = new WaitForNextFrame();
            }
            return inst;
        }

        private class Waiting
        {
            public Void_Void cb;
            public int frame;
        }

        private List<Waiting> waiting = new List<Waiting>();
        private GameObject go = null;

        public void WaitNextFrame(Void_Void cb)
        {
            if (null == cb)
                return;
            if (null == go)
            {
                go = new GameObject("WaitForNextFrame");
                Object.DontDestroyOnLoad(go);
                go.AddComponent<WaitForNextFrameMono>();
            }
            Waiting w = new Waiting();
            w.cb = cb;
            w.frame = Time.frameCount;
            waiting.Add(w);
        }

        internal void Update()
        {
            // The due list is taken before the entries are removed. A callback that queues another
            // one adds it with the current frame number, so the new callback runs on the next
            // frame; it is neither lost nor run now.
            List<Waiting> due = waiting.FindAll(w => w.frame < Time.frameCount);
            waiting.RemoveAll(w => w.frame < Time.frameCount);
            foreach (Waiting w in due)
            {
                w.cb();
            }
        }

        public void ShutDown()
        {
            waiting.Clear();
            if (null != go)
                Object.Destroy(go);
            go = null;
        }
    }

    public class WaitForNextFrameMono : MonoBehaviour
    {
        void Update()
        {
            WaitForNextFrame.GetInstance().Update();
        }
    }
}
