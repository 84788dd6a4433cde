/*
 * Maps tab indexes to selection callbacks and tracks which tab is current. On each switch, the old
 * tab's callback gets false and the new tab's gets true. The value -999 marks "no tab selected".
 */
using System.Collections.Generic;
using ZensaRix.Util;

namespace Welvavex.Logic.UI.Frame
{
	/// <summary>
	/// Wraps the callback that a tab gets when it is selected (true) or deselected (false).
	/// </summary>
	public class TabParam
	{
		public OnTabSelectedCb selectedCb;

		public TabParam(OnTabSelectedCb aSelectedCb)
		{
			selectedCb = aSelectedCb;
		}
	}

	public class CommonTab
	{
		//TabIndex -> tabCb
		private Dictionary<int, TabParam> changeCbDic = new Dictionary<int, TabParam>();

		private const int DEFAULT_UNUSED = -999;
		private int curTabIndex = DEFAULT_UNUSED;
		/// <summary>
		/// Setting this directly changes the current tab without calling any callback, unlike
		/// ChangeTab.
		/// </summary>
		public int mCurTabIndex { 
			get { 
				return curTabIndex; 
			} 
			set { 
				curTabIndex = value; 
			} 
		}

		//-------------interface
		/**
		 * 根据TabIndex保存OnTabSelectedCb
		 * 
		 * @param tabIndex,
		 * @param OnTabSelectedCb,切换时的回调
		 * 
		 * */
		public void SetTabData(int tabIndex, TabParam param)
		{
			// A null param is ignored; registering an index again replaces its earlier callback.
			if(param == null)
			{
				return;
			}
			
			if(changeCbDic.ContainsKey(tabIndex))
			{
				changeCbDic[tabIndex] = param;
			}
			else
			{		
				changeCbDic.Add(tabIndex, param);
			}
		}

		/**
		 * 切换界面，调用之前保存的OnTabSelectedCb
		 * 
		 * @param tabIndex
		 * */
		public void ChangeTab(int tabIndex)
		{
			// Changing to the tab that is already current still calls its callback with false and
			// then true.
			LostSelected();
			
			// Updated even when the index has no callback registered, so the next switch deselects
			// nothing.
			curTabIndex = tabIndex;
			
			if(changeCbDic.ContainsKey(tabIndex))
			{
				changeCbDic[tabIndex].selectedCb(true);
			}
		}
		
		/***************************************impl************************************/
		private void LostSelected()
		{
			if(curTabIndex != DEFAULT_UNUSED)
			{
				if(changeCbDic.ContainsKey(curTabIndex))
				{
					changeCbDic[curTabIndex].selectedCb(false);
				}
			}
		}

		public void Clear()
		{
			// Deselects before clearing, so the current tab's callback gets false while it is
			// still registered.
			LostSelected();
			changeCbDic.Clear();
			
			curTabIndex = DEFAULT_UNUSED;
		}
	}
}
