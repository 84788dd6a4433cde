/*
 * Shows a loading screen that outlives scene loads, blocks input while active and shows load
 * progress. OnLoadAsset loads the prefab named by assetName, makes it the root and keeps it across
 * scene loads. OnActive turns input off, listens for load progress events and makes sure a
 * LoadingHandler is attached. OnDeactive stops listening and turns input back on.
 */
using ZensaRix.Res;
using ZensaRix.UI;
using ZensaRix.Event;
using UnityEngine;

using Object = UnityEngine.Object;

namespace Welvavex.Logic.UI.Frame
{
    public class LoadingUIFrame : GUIFrameDefaultImpl
    {
		/// <summary>
		/// Prefab path used by the next OnLoadAsset; changing it affects only later loads.
		/// </summary>
		public string assetName
		{
			get{ return mAssetName; }
			set{mAssetName = value;}
		}

        public LoadingUIFrame(int id) : base(id) 
        { 
        }

        public override bool IsCustomOpenCloseAnimation()
        {
            return true;
        }

		private LoadingHandler progressHandler=null;
		private string mAssetName = "Default/LoadingUI.prefab";
		public override void OnLoadAsset ()
		{
			base.OnLoadAsset();
            // The load is synchronous, so the root is set before OnLoadAsset returns.
            OnLoadFinished(string.Empty, IResFact.Inst().LoadAssetImmediately(mAssetName,true));
		}
		
		private void OnLoadFinished (string name, AssetRef asset)
		{
			GameObject go = InstantiateFrame(asset.Asset);
            SetRoot(go);
            // The instance is kept across scene changes, so one loading screen can cover a scene
            // switch.
            Object.DontDestroyOnLoad(go);
			InitInfo(go);
		}

		private void InitInfo(GameObject rootGo)
		{
			if(null==rootGo) return;
			Transform labelGo = rootGo.transform.FindChild("label");
            if (labelGo != null)
            {
                // The label is shown only while the current stage is the login stage.
                labelGo.gameObject.SetActive(Welvavex.Logic.Stage.EStageType.eStageLogin == Welvavex.Logic.Stage.StageMgr.Inst().GetCurStageType());
            }

			LoadingReFreshInfo loadInfoCom = rootGo.GetComponent(typeof(LoadingReFreshInfo)) as LoadingReFreshInfo;
			if(null!=loadInfoCom)
			{
				loadInfoCom.RandomFresh();
			}
		}
        /// <summary>
        /// The active.
        /// </summary>
        public override void OnActive()
        {
            // Both input switches are turned off before the base activation; OnDeactive turns them
            // on again.
            InputMgr.GetInstance().SetInputSwitch(false);
            ZensaRix.UI.GUIFrameMgrFactory.GetInstance().EnableUIInput(false);
            base.OnActive();

            ZensaRix.Event.IEventFactory.GetInstance().RegisterEvent(Welvavex.Logic.Util.Event_LoadProgress.EVENT_ID, OnProgress);
			GameObject rootGo = GetRoot();
			// Reuses a LoadingHandler already on the root or adds one, so progress has a target.
			if(null==(progressHandler=rootGo.GetComponent(typeof(LoadingHandler)) as LoadingHandler))
			{
				progressHandler=rootGo.AddComponent("LoadingHandler") as LoadingHandler;
			}

        }

        /// <summary>
        /// The deactive.
        /// </summary>
        public override void OnDeactive()
        {
            ZensaRix.Event.IEventFactory.GetInstance().UnregisterEvent(Welvavex.Logic.Util.Event_LoadProgress.EVENT_ID, OnProgress);
            InputMgr.GetInstance().SetInputSwitch(true);
            ZensaRix.UI.GUIFrameMgrFactory.GetInstance().EnableUIInput(true);
            base.OnDeactive();
        }

        /// <summary>
        /// Forwards the event's percent to the handler; events arriving while no handler is set are
        /// ignored.
        /// </summary>
        private void OnProgress(ZensaRix.Event.EventDataBase data)
        {
            Welvavex.Logic.Util.Event_LoadProgress loadProgress = (Welvavex.Logic.Util.Event_LoadProgress)data;
			if(null!=progressHandler)
			{
                progressHandler.SetPercent(loadProgress.percent);
            }
        }
    }
}
