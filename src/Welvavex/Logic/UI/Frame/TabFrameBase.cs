/*
 * Hosts several tab pages in one frame. Callers register each tab index with its page frame ID and
 * label through AddTab, and activation then builds the widgets, the tag buttons and one
 * TabContentBase per index. Tag clicks arrive as the eOperateCard_Tab event, whose command text
 * becomes an index for ChangeTab, which moves the tag highlight, refreshes the widgets, hides the
 * previous page and shows the new one. Deactivation hides the current page, release destroys the
 * tag objects, and destroy tears down every page.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Welvavex.Logic.UData;
using ZensaRix.UI;
using ZensaRix.Res;
using Welvavex.Logic.Frame;
using ZensaRix.Event;
using ZensaRix.Util;

namespace Welvavex.Logic.UI.Frame
{
	// 包含多个Tab子界面 + widget 等内部逻辑
	public class TabFrameBase : GUIFrameDefaultImpl
	{
		protected TabWidgets				widgets						= null;
		protected TabContentBase			curTab						= null;
		protected TabContentBase			lastTab						= null;

		protected string 					prefabFileName				= string.Empty;
		protected Dictionary<int, TabContentBase> tabs					= new Dictionary<int, TabContentBase>();
		// 每个Tab的Tag
		protected TabTagMgr					tabTagMgr					= new TabTagMgr();
		Dictionary<int, GUIFrameID>			tabIDs						= new Dictionary<int, GUIFrameID>();
		/// <summary>
		/// -1 means no tab is selected; only indexes above 0 get a page.
		/// </summary>
		protected int						curIndex					= -1;
		private int							lastIndex					= -1;

		public TabFrameBase( int _id ):base(_id) 
		{
		}

		// override
		public override void OnInitOnce()
		{
			base.OnInitOnce();

			curIndex = -1;
			lastIndex = -1;

		}
		// 刷新点
		public override bool IsNeedShowBg()
		{
			return true;
		}
		public override bool OnIsReadyActive()
		{
			return base.OnIsReadyActive();
		}

		public override void OnActive()
		{
			base.OnActive();

			GUIEventMgr.funcs[(int)GUIFrameEventID.eOperateCard_Tab] += new GUIEventMgr.EventFunction(OnChangeTabClick);

			initWidget();
			// 初始化一些tab tag 父节点的固定位置的button
			initTabTag();
			// 某些东西必须等到界面initOnce之后才能add
			// 也可以考虑重置内容
			initContent();
			
		}

		public override void OnLoadAsset()
		{
			base.OnLoadAsset();

			// Loads the prefab named by prefabFileName synchronously, so a subclass must set that
			// name before loading.
			OnLoadAssetFinished(string.Empty, IResFact.Inst().LoadAssetImmediately(prefabFileName, true));
		}
		
		public override void OnDeactive()
		{
			// Resets curIndex to -1, so after reactivation a click on the same tab still counts as
			// a change.
			DeactiveCur();
			// 这段逻辑应该放到DestroyOnce里面，但上次更新已经incomplete了，只能延用当前的
			base.OnDeactive();

			GUIEventMgr.funcs[(int)GUIFrameEventID.eOperateCard_Tab] -= new GUIEventMgr.EventFunction( OnChangeTabClick );
		}

		public override void OnRelease()
		{
			base.OnRelease();
			ReleaseTab();
		}

		// override
		// 释放 Tab Items 的缓存
		protected virtual void ReleaseTab()
		{
			curTab			= null;
			lastTab			= null;
			tabIDs.Clear();
			tabTagMgr.Release();
		}

		public override void OnDestroy()
		{
			foreach( TabContentBase tab in tabs.Values )
			{
				tab.Destroy();
			}
			tabs.Clear();

			// 这个Mgr 的功能
			tabTagMgr.Destroy();
			TabWidgetFact.GetInstance().Destroy();

			base.OnDestroy();
		}

		// override
		public virtual void OnLoadAssetFinished(string name, AssetRef asset)
		{
			GameObject frame = InstantiateFrame(asset.Asset);
			asset.AddRef();
			SetRoot(frame);
		}

        // override 
		protected virtual void initWidget()
		{
			widgets = TabWidgetFact.GetInstance().GetDefaultWidget( GetRoot() );
		}

		// override - 注册的tab内容有哪些
		// 每个按钮对应一个注册的content
		protected virtual void initContent()
		{
			// Only positive keys get a page, and tabIDs is cleared afterwards, so AddTab calls
			// must come before OnActive and each registration is used once.
			if( null != tabIDs && 0 < tabIDs.Count )
			{
				foreach( KeyValuePair<int, GUIFrameID> pair in tabIDs )
				{
					if( pair.Key > 0 )
					{
						tabs.Add( pair.Key, new TabContentBase( pair.Value ) );
					}
				}
				tabIDs.Clear();
			}
		}

		// override -  obj find parent and new Mono
		protected virtual void initTabTag()
		{
            tabTagMgr.SetTagRoot( GetRoot() );
			tabTagMgr.InitGoDic();
		}


		// override
		protected virtual void DeactiveCur()
		{
			if( curTab != null )
			{
				curTab.Enable( false );
				curIndex = -1;
			}
		}

		// 外部注册的 tab
		// 必须的
		public void AddTab( int _index, GUIFrameID tabFrameId, string tabStr )
		{
			// A repeated index is ignored, so the first frame ID and label registered for it are
			// kept.
			if( !tabIDs.ContainsKey(_index) )
			{
				tabIDs.Add( _index, tabFrameId );
				// 此处可以通过传入不同GameObject， 来实现各种不同位置的 Tag(tabStr) 
				tabTagMgr.Add( _index, tabStr );
			}
		}


		public void OnChangeTabClick(GameObject _go, UnityEngine.Object obj, string command)
		{
			// command must be decimal text, because int.Parse throws on anything else; TabTagMgr
			// sets each tag button's EventMsg to its index as text.
			int index = int.Parse(command);
			ChangeTab(index);
		}

		// date : 2014.8.6
		// tab点击
		protected virtual void ChangeTab(int _index)
		{
			// Clicking the tab that is already selected does nothing; e.g. from curIndex 1, a
			// click on 3 sets lastIndex 1 and curIndex 3 and refreshes.
			if ( _index != curIndex )
			{
				lastIndex = curIndex;
				curIndex = _index;
				ReFresh();
			}
		}
		// 通用的 Refresh
		protected virtual void ReFresh()
		{
			// When an index has no page, curTab or lastTab keeps its previous value instead of
			// becoming null.
			if( tabs.ContainsKey( curIndex ) )
			{
				curTab = tabs[curIndex];
			}
			
			if( tabs.ContainsKey( lastIndex ) )
			{
				lastTab = tabs[ lastIndex ];
			}
			// 通用刷新tab tag
			tabTagMgr.ChangeTab( lastIndex, curIndex );

			// 原则上执行一次, 也可以考虑在widget的时候 调用api
			ReFreshTabWidget();
			ReFreshTabContent();

		}

		// protected
		// date : 2015.8.7
		// 刷新tab widget
		protected void ReFreshTabWidget()
		{
			// 如果没有特殊刷新逻辑 调用通用刷新逻辑
			if( widgets != null && !widgets.ReFreshSomething() )
			{
				// The general refresh runs only when the widgets report that no special refresh
				// was done.
				widgets.ReFreshAll();
			}
		}
		// tab的原因可能只是刷新内容而widget
		// 并不需要更新
		protected virtual void ReFreshTabContent()
		{
			// 将原页面置为不可用
			if (lastTab != null)
			{
				// The previous page is hidden before the new one is shown; on the first switch
				// lastTab is null, so only the new page is enabled.
				lastTab.Enable( false );
			}
			// 通用刷新
			if (curTab != null)
			{
				curTab.Enable( true );
			}

		}

		// 只刷新内容不刷新tab
		// 有时候只是想刷新内容
		protected virtual void ReFreshContent()
		{
			if( null != curTab )
			{
				curTab.ReFresh();
			}
		}

		// 已知问题， tab子界面没有返回逻辑
		// date : 2015.8.5
		// 每个界面特性不同, 对TAB来说无法统一
		public override void CloseByAndroidBackBtn()
		{
		}

	}
}
