/*
 * Manages a tab frame's tag buttons, which are children of the root named by a fixed prefix plus a
 * number counting up from 1. InitGoDic binds each found button to the eOperateCard_Tab event with
 * its number as the message, and Add stores the label text for each tab. ChangeTab marks one tag
 * selected and the rest unselected, while ReOrder rewrites labels and bindings and lets an
 * optional ITabChange adjust each tag. Release destroys the tag objects, and Destroy drops the
 * labels and the callback.
 */
using System.Collections.Generic;
using UnityEngine;
using ZensaRix.Event;
using ZensaRix.UI;
using Welvavex.Logic.Frame;
using ZensaRix.Util;

namespace Welvavex.Logic.UI.Frame
{
	// 对Tab的Tag位置进行管理, 方便Tab增加该tag
	public class TabTagMgr
	{
		// 每个Tab的Tag
		private GameObject tagRootGo = null;
		// tabGo 的 检测器, 使得放在不同位置的tag 对应不同的Tagid
		// tag_1 的位置应该是 Tab/BannerBtn1
		Dictionary<int, GameObject> tagGoDic = new Dictionary<int, GameObject>();
		// tag 放置位置的固定规则
		string tabTagCommonPostionStr = "Tab/BannerBtn";
		// 所有的Tab显示的Text
		Dictionary<int, string> tagStrDic = new Dictionary<int, string>();
		// 如果需要特殊化tab tag 所占的长宽, 则需要特殊处理
		ITabChange itabChange = null;

		/// <summary>
		/// Set by ChangeTab and -1 before the first change, so GetCurTabTagGo returns null until
		/// then.
		/// </summary>
		int curTabId = -1;


		public TabTagMgr()
		{
		}

		// 指定Tag 的父节点
		public void SetTagRoot( GameObject _root )
		{
			tagRootGo = _root;
		}

		public void SetIChangeTab( ITabChange _itabChange )
		{
			itabChange = _itabChange;
		}

		// 添加Tag文本
		public void Add( int id, string _tag )
		{
			tagStrDic.Add( id, _tag );
		}

		// 初始化父节点的每一个item
		public void InitGoDic()
		{
			GameObject go = null;
			// Tab 约定 从1开始
			for( int i = 1; ; i++ )
			{
				// Scans numbered children in order, e.g. BannerBtn1, BannerBtn2, BannerBtn3, and
				// stops when the next number has no child, giving keys 1 to 3.
				go = tagRootGo.transform.FindChild( tabTagCommonPostionStr + i.ToString() ).gameObject;;
				if( null == go )
				{
					Logger.Assert( false, "banner name wrong ! ! ! in Path:)" + tabTagCommonPostionStr + (i+1).ToString() );
					break;
				}
				// An index already present keeps its existing object and binding.
				if( !tagGoDic.ContainsKey( i ) )
				{
					tagGoDic.Add( i, go );
					BtnMonoHandler con = go.GetComponent<BtnMonoHandler>();
					if( null == con )
					{
						con = go.AddComponent<BtnMonoHandler>();
					}
					con.EventMsg = i.ToString();
					con.eventID = GUIFrameEventID.eOperateCard_Tab;
				}

				if( null == tagRootGo.transform.FindChild( tabTagCommonPostionStr + (i+1).ToString() ) )
					break;

			}
		}

		// 当前选中的TabTag
		public GameObject GetCurTabTagGo()
		{
			if( tagGoDic.ContainsKey(curTabId) ) 
			{
				return tagGoDic[ curTabId ];
			}
			return null;
		}

		// tabtag 有变动 需要重新
		public void ReOrder()
		{
			if( null != tagRootGo )
			{
				foreach( KeyValuePair<int, GameObject> pair in tagGoDic )
				{
					GameObject itemTag = pair.Value;
					int index = pair.Key;
					

					// 刷新文本
					UILabel lb = itemTag.GetComponentInChildren<UILabel>();
					if( null != lb && tagStrDic.ContainsKey( pair.Key ) )
					{
						lb.text = tagStrDic[ pair.Key ];
					}
					// UISprite 选择框
					Transform t = itemTag.transform.FindChild("Background_selected");
					if( null != t )
					{
						t.gameObject.SetActive( false );
					}
					// 刷新控制事件
					BtnMonoHandler con = itemTag.GetComponent<BtnMonoHandler>();
					if( null == con )
					{
						con = itemTag.AddComponent<BtnMonoHandler>();
					}
					// Rebinds each tag to its dictionary key, so clicks keep matching the indexes
					// after the tags change.
					con.EventMsg = index.ToString();
					con.eventID = GUIFrameEventID.eOperateCard_Tab;

					if( null != itabChange )
					{
						itabChange.OnReOrderTag( pair.Key, pair.Value );
					}
				}
			}
		}


		public void ChangeTab( int _lastId, int _id )
		{
			curTabId = _id;
			// The assertion only reports an unknown id; the loop still runs, and every tag is then
			// shown as unselected.
			Logger.Assert( tagGoDic.ContainsKey( _id ), "TabTagMgr :: tab id wrong!!" );

			foreach( KeyValuePair<int, GameObject> pair in tagGoDic )
			{
				if( pair.Key != _id )
				{
					// Tags with a TabSelectedMono switch their own look; other tags get the
					// button_off sprite and the unselected label color.
					TabSelectedMono selected = pair.Value.GetComponent( typeof(TabSelectedMono ) ) as TabSelectedMono;
					if( null != selected )
					{
						selected.Selected( false );
					}
					else
					{
						UIButtonScale scale = pair.Value.GetComponent(typeof(UIButtonScale)) as UIButtonScale;
						UISprite spr = scale.GetComponentInChildren(typeof(UISprite)) as UISprite;
						UILabel lb = scale.GetComponentInChildren(typeof(UILabel)) as UILabel;
						spr.spriteName = "button_off";
						lb.color = UtilForFrame.tabUnSelectedColor;
					}
				}
				else
				{
						// Tags without a TabSelectedMono get the button_on sprite and the selected
						// color, set on the children of their UIButtonScale.
						TabSelectedMono selected = pair.Value.GetComponent( typeof(TabSelectedMono ) ) as TabSelectedMono;
						if(null != selected)
						{
							selected.Selected( true );
						}
						else
						{
                            // Awaken 界面是没有TabSelectedMono
                            UIButtonScale scale = pair.Value.GetComponent(typeof(UIButtonScale)) as UIButtonScale;
                            UISprite spr = scale.GetComponentInChildren(typeof(UISprite)) as UISprite;
                            UILabel lb = scale.GetComponentInChildren(typeof(UILabel)) as UILabel;
                            spr.spriteName = "button_on";
                            lb.color = UtilForFrame.tabSelectedColor;
						}
				}
			}

		}

		public void Release()
		{
			// clone
			List<GameObject> goCloneLst = new List<GameObject>();

			// Copies the tag objects out first so the dictionary can be cleared before they are
			// destroyed.
			foreach( GameObject go in tagGoDic.Values )
			{
				goCloneLst.Add( go );
			}
			tagGoDic.Clear();
			// i-- followed by i++ leaves i at 0, and each pass removes the first entry, so every
			// copied object is destroyed in turn until the list is empty.
			for( int i = 0; i < goCloneLst.Count; i--, i++ )
			{
				if( null != goCloneLst[i] )
				{
					GameObject.DestroyImmediate( goCloneLst[i] );
				}
				goCloneLst.RemoveAt( i );
			}
			goCloneLst.Clear();
		}

		public void Destroy()
		{
			// Leaves tagGoDic as it is; Release is what removes the tag objects.
			itabChange = null;
			tagStrDic.Clear();
		}

	}
}
