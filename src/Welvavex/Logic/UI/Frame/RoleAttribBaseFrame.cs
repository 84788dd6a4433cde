/*
 * Base for tab pages that show a role's attributes. The role list comes from the attached tab
 * frame when that frame has roles, and otherwise from the user's full role list; page indexes into
 * it. Subclasses fill in RefreshUI and ChangePage. ReFresh runs on activation and refreshes the
 * tab widget before calling RefreshUI. Property change effects go through a ChangePropertyMono
 * that the first SetDataSrc call finds under the tab frame root.
 */
namespace Welvavex.Logic.UI.Frame
{
	using System;
	using System.Collections.Generic;
	using ZensaRix.Db;
	using ZensaRix.MLan;
	using ZensaRix.Res;
	using ZensaRix.UI;
	using ZensaRix.Util;
	using Welvavex.Logic.UData;
	using UnityEngine;

	public class RoleAttribBaseFrame : GUIFrameDefaultImpl, TabContentFrameBase
	{
		protected AssetRef assetRef;

		protected int page;

		protected TabWidgets tabWidget;

		protected bool freshSoldierPlus;

		public int atk;

		protected ChangePropertyMono changeProperty;

		public TabFrameBaseImpl tabBaseImpl;

		public int Page
		{
			get
			{
				return this.page;
			}
			set
			{
				this.page = value;
			}
		}

		public bool mFreshSoldierPlus
		{
			get
			{
				return this.freshSoldierPlus;
			}
		}

		public RoleAttribBaseFrame(int id) : base(id)
		{
		}

		public override void OnRelease()
		{
			base.OnRelease();
		}

		public override void OnActive()
		{
			base.OnActive();
			this.ReFresh();
		}

		public override void OnDeactive()
		{
			base.OnDeactive();
		}

		public void SetTabBaseFrame(GUIFrame frame)
		{
			if (frame != null)
			{
				// A non-null frame that is not a TabFrameBaseImpl throws on this cast.
				this.tabBaseImpl = (TabFrameBaseImpl)frame;
			}
		}

		public List<RoleData> mRoleSrcList
		{
			get
			{
				// Falls back to the user's full role list when no tab frame is attached or its
				// list is null or empty.
				if (this.tabBaseImpl == null || this.tabBaseImpl.mRoleSrcList == null || 0 >= this.tabBaseImpl.mRoleSrcList.Count)
				{
					return LocalUserData.GetInstance().roleDatas;
				}
				return this.tabBaseImpl.mRoleSrcList;
			}
		}

		/// <summary>
		/// A negative index or an empty list asserts and returns null. An index past the end is
		/// clamped to the last entry: with three roles, index 5 becomes 2. A null entry there is
		/// replaced by the first non-null role, so null comes back only when every entry is null.
		/// </summary>
		public RoleData GetRoleListRoleData(int index)
		{
			if (0 > index)
			{
				Logger.Assert(false, " GetRoleListRoleData index is Wrong! index :" + index.ToString());
				return null;
			}
			if (this.mRoleSrcList == null || 0 >= this.mRoleSrcList.Count)
			{
				Logger.Assert(false, " GetRoleListRoleData srcList has nothing!");
				return null;
			}
			while (index >= this.mRoleSrcList.Count)
			{
				index--;
			}
			RoleData roleData = this.mRoleSrcList[index];
			if (roleData == null)
			{
				for (int i = 0; i < this.mRoleSrcList.Count; i++)
				{
					if (this.mRoleSrcList[i] != null)
					{
						roleData = this.mRoleSrcList[i];
						break;
					}
				}
			}
			return roleData;
		}

		public void ReFresh()
		{
			if (this.tabWidget != null)
			{
				this.tabWidget.ReFreshSomething();
			}
			this.RefreshUI();
		}

		public TabFrameBaseImpl GetTabBaseFrame()
		{
			// Uses the attached tab frame while its root exists; otherwise asks the frame manager
			// for the registered tab frame.
			return (this.tabBaseImpl != null && null != this.tabBaseImpl.GetRoot()) ? this.tabBaseImpl : (GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eTabFrameBaseImple) as TabFrameBaseImpl);
		}

		public void SetDataSrc(object diffCardList)
		{
			// The ChangePropertyMono is searched for once, then cached for later calls and for
			// FlyPropertyChange.
			if (null == this.changeProperty)
			{
				this.changeProperty = (this.GetTabBaseFrame().GetRoot().GetComponentInChildren(typeof(ChangePropertyMono)) as ChangePropertyMono);
			}
			Logger.Assert(null != this.changeProperty, " RoleAttribBaseFrame  SetDataSrc  ChangePropertyMono is Null! ");
			if (null != this.changeProperty)
			{
				this.changeProperty.SetDataSrc(diffCardList);
			}
		}

		public void FlyPropertyChange()
		{
			// Does nothing until SetDataSrc has found the component.
			if (null == this.changeProperty)
			{
				return;
			}
			this.changeProperty.BeginShow();
		}

		public void SetWidget(TabWidgets aWidget)
		{
			this.tabWidget = aWidget;
		}

		public virtual void OnBack()
		{
		}

		public virtual void OnClose()
		{
		}

		public void TabChangePage()
		{
			this.ChangePage();
		}

		public virtual void ChangePage()
		{
		}

		public virtual void UpdateUI_Soldier()
		{
			// page must lie inside the role list; otherwise the method asserts and leaves the
			// labels unchanged.
			if (this.page >= this.mRoleSrcList.Count)
			{
				Logger.Assert(false, "big mistake!!!!! RoleAttr UpdateUI_Soldier");
				return;
			}
			RoleData roleListRoleData = this.GetRoleListRoleData(this.Page);
			this.root.transform.FindChild("Property/ArmyType/value").gameObject.GetComponent<UILabel>().text = MLangMgr.Inst().GetText(roleListRoleData.roleArmyInfo.role_name);
			this.root.transform.FindChild("Property/ArmyNum/value").gameObject.GetComponent<UILabel>().text = roleListRoleData.cardListData.member_num.ToString();
			// The soldier combat power is converted to int and kept in the public atk field as
			// well as shown.
			this.atk = (int)Formula_cs.GetCombatPower_Soldier(roleListRoleData.cardListData, roleListRoleData.roleArmyInfo);
			this.root.transform.FindChild("Property/ArmyForce/value").gameObject.GetComponent<UILabel>().text = this.atk.ToString();
		}

		public virtual void RefreshUI()
		{
		}

		protected virtual void OnLoadFinished(string name, AssetRef asset)
		{
			GameObject go = UnityEngine.Object.Instantiate(asset.Asset, Vector3.zero, Quaternion.identity) as GameObject;
			// AddRef keeps the loaded asset referenced, and assetRef holds it for this frame.
			asset.AddRef();
			this.assetRef = asset;
			this.SetRoot(go);
		}
	}
}
