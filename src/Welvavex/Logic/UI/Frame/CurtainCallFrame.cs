/*
 * A GUI frame that loads its prefab synchronously and plays the "CurtainCallAnim" animation when
 * it becomes active. It starts two timers whose lengths come from the root's NcAutoDestruct
 * component. The earlier timer, from m_PerformLifeTime, fires the absolute-close callback once.
 * The later one, from m_fLifeTime, deactivates the eCurtainCall frame, and that deactivation runs
 * the end callback in OnDeactive.
 */
using System;
using ZensaRix.Event;
using ZensaRix.Res;
using ZensaRix.UI;
using ZensaRix.MLan;
using ZensaRix.Util;
using ZensaRix.NetWork;
using ZensaRix.Time;
using Welvavex.Logic.UData;
using Welvavex.Logic.Util;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Welvavex.Logic.UI.Frame
{
	public class CurtainCallFrame : GUIFrameDefaultImpl
	{
		private Void_Void deactiveCb;
		private Void_Void absoluteCloseCb;


		public CurtainCallFrame (int id) : base(id)
		{
		}
		
		override public void OnActive()
		{
			base.OnActive();

			if (null != GetRoot())
			{
				Animation anim = GetRoot().GetComponentInChildren(typeof(Animation)) as Animation;
				if (null != anim)
				{
					Logger.LogMsg(" Play Anim!!! ");
					anim.Play("CurtainCallAnim");
				}
			}

			StartNc();
		}

		override public void OnLoadAsset()
		{
			base.OnLoadAsset();

			AssetRef asset = IResFact.Inst().LoadAssetImmediately("UI/Prefab/Common/CurtainCall.prefab");
			asset.AddRef();
			GameObject go = InstantiateFrame(asset.Asset);
			SetRoot(go);
		}

		override public void OnDeactive()
		{
			base.OnDeactive();
			if (null != deactiveCb)
			{
				deactiveCb();
			}
		}

		/// <summary>
		/// Null arguments are skipped, so passing null keeps any callback set before.
		/// </summary>
		public void SetEndCallBack(Void_Void abCloseCb, Void_Void endCb)
		{
			if (null != endCb)
			{
				deactiveCb = endCb;
			}

			if (null != abCloseCb)
			{
				absoluteCloseCb = abCloseCb;
			}
		}

		private void StartNc()
		{
			if (null == GetRoot())
			{
				Logger.LogWarning(" StartNc not found Root for Frmae CurtainCall! ");
				return;
			}

			// Both durations are in seconds and are turned into milliseconds, e.g. 2.5 becomes
			// 2500; the int cast drops fractions, so 1.0005 becomes 1000.
			NcAutoDestruct autoDestruct = GetRoot().GetComponent(typeof(NcAutoDestruct)) as NcAutoDestruct;
			//播报时间轴
			float curtainCallTime = autoDestruct.m_PerformLifeTime;
			int id = -1;
			// The timer id is not kept; the second call overwrites it.
			TimerFactory.GetInstance().CreateAndStart((int)(curtainCallTime * 1000), OnAbsoluteCloseTimeOver, out id);
			//整个播报结束时间点
			curtainCallTime = autoDestruct.m_fLifeTime;
			TimerFactory.GetInstance().CreateAndStart((int)(curtainCallTime * 1000), OnEndTimeOver, out id);
		}

		private void OnAbsoluteCloseTimeOver()
		{
			if (null != absoluteCloseCb)
			{
				absoluteCloseCb();
				// Cleared after the call so that the callback fires only once until SetEndCallBack
				// is called again.
				absoluteCloseCb = null;
			}
		}

		private void OnEndTimeOver()
		{
			GUIFrameMgrFactory.GetInstance().Deactive((int)GUIFrameID.eCurtainCall);
		}
	}
}
