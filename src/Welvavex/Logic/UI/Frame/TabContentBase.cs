/*
 * Wraps one tab page's frame, looked up once by its GUIFrameID, and shows or hides that page
 * through the frame manager when the owning tab frame switches tabs.
 */
using UnityEngine;
using ZensaRix.UI;
using Welvavex.Logic.Frame;
using ZensaRix.Util;

namespace Welvavex.Logic.UI.Frame
{
	// 这是一个很普通的tab子项，自身被Tab类持有，可用于各种界面的变换
	public class TabContentBase
	{
		// 需要动态变化的原画面
		private TabContentFrameBase	frame = null;
		private GUIFrameID tabFrameID = GUIFrameID.eNone;


		public TabContentBase( GUIFrameID _id )
		{
			tabFrameID = _id;
			// The cast gives null if the registered frame is not a TabContentFrameBase, and the
			// next line dereferences it, so every ID passed in must name such a frame.
			frame = GUIFrameMgrFactory.GetInstance().GetFrame( (int)(tabFrameID) ) as TabContentFrameBase;
			frame.SetWidget( TabWidgetFact.GetInstance().Widgets );
		}

		public TabContentFrameBase GetFrame()
		{
			return frame;
		}
			
		// 删除等逻辑 需要子类override
		// enable == false 使得该页面的各种delegate失效, enable == true 成功激活
		// 如果因为特殊状况 需要在tab切换一刻立刻显示, 则需要子类override
		public virtual void Enable( bool enable )
		{
			if( null != frame )			
			{
				if( enable )
				{
					GUIFrameMgrFactory.GetInstance().Active( (int)(tabFrameID) );
				}
				else
				{
					// Hides the frame's root object first and then has the manager deactivate the
					// frame; a missing frame or root skips that step.
					GUIFrame subF = GUIFrameMgrFactory.GetInstance().GetFrame( (int)(tabFrameID) );
					if( null == subF) return;
					GameObject root = subF.GetRoot();
					if( null != root )
					{
						root.SetActive( false );
					}
					
					GUIFrameMgrFactory.GetInstance().Deactive( (int)(tabFrameID) );
				}
			}
		}

		// 刷新逻辑 需要子类override
		public virtual void ReFresh()
		{
			if( null != frame )
			{
				frame.ReFresh();
			}
		}
		// 销毁逻辑 - 写成virtual 方便子类override
		public virtual void Destroy()
		{
			// Only drops the reference; the frame itself stays registered with the manager.
			frame = null;
		}
	}

}
