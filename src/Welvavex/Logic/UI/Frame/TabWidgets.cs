/*
 * Base holder for a tab frame's widget root, with empty refresh hooks that subclasses fill in.
 */
using UnityEngine;
using ZensaRix.UI;
using ZensaRix.Util;
using Welvavex.Logic.Frame;
using Welvavex.Logic.UData;

// 对 Tab 的每个标签 对应的父节点的缓存
namespace Welvavex.Logic.UI.Frame
{
	// 各个缓存组建
	public class TabWidgets
	{
		// Tab Item 的根节点
		protected GameObject	frameRoot;

		public TabWidgets()
		{
		}

		// 若有多种Widget切换 需要子类override
		// 但应该是每个tab只有一组
		protected GameObject FrameRoot
		{
			get{ return frameRoot; }
			set{ frameRoot = value; }
		}

		// 加载tab widget
		public TabWidgets GetDefaultWidget( GameObject _frameRoot )
		{
			// A null root leaves the object unchanged, and the method returns itself either way;
			// ReFreshSomething runs before ReFreshAll.
			if( null != _frameRoot )
			{
				frameRoot = _frameRoot;
				ReFreshSomething();
				ReFreshAll();
			}
			return this;
		}

		// 刷新tab widget - 父类提供默认刷新方式
		// 若需要刷某些特殊UI控件, City界面很多控件频繁使用，所以需要缓存一下特殊的UI控件到GuidGUI中
		public virtual void ReFreshAll()
		{
		}
		public virtual bool ReFreshSomething()
		{
			return false;
		}

		public virtual void Destroy()
		{
			if( null != frameRoot )
			{
				// Destroys the root immediately and clears the field, so a second call does
				// nothing.
				GameObject.DestroyImmediate( frameRoot );
				frameRoot = null;
			}
		}
	}
}
