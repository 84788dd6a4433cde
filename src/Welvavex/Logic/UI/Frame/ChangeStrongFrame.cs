/*
 * Shows the first-level strengthen categories as a list of toggles and drives
 * ChangeStrongContentFrame, which shows the entries of the selected category. LoadScrollRes builds
 * the category items, remembers each item by its type id, and then selects the default category.
 * OnClickFirstMenu fetches that category's second-level list and hands it to the content frame. It
 * then either activates that frame or reloads it in place. Closing shuts the content frame first
 * and then steps back.
 */
using System;
using System.Collections.Generic;
using ZensaRix.UI;
using ZensaRix.Db;
using static ZensaRix.Db.strengthen;
using ZensaRix.MLan;
using ZensaRix.Util;
using Welvavex.Logic.UData;
using Welvavex.Logic.Stage;
using ZensaRix.NetWork;
using Welvavex.Logic.NetWork;
using Welvavex.Logic.Util;

namespace Welvavex.Logic.UI.Frame
{
	public class ChangeStrongFrame : ListFrameBase
	{
		//保留gameobject引用,以及tabid
		private Dictionary<int, UnityEngine.GameObject> firstListdic = new Dictionary<int, UnityEngine.GameObject> ();

		public ChangeStrongFrame (int id) : base(id)
		{
		}

        public override bool IsNeedShowBg()
		{
			// Always asks for the background to be shown behind this frame.
			return true;
		}

		public override void OnInitOnce ()
		{
			this.framePrefabFile = "UI/Prefab/Layer_Background/Strengthen/Strengthen.prefab";
			base.OnInitOnce ();
		}

		public override void OnActive ()
		{
			base.OnActive ();
			GUIEventMgr.funcs [GUIFrameEventID.eStrengFirstMenu.GetHashCode ()] += this.OnClickFirstMenu;
			GUIEventMgr.funcs [GUIFrameEventID.eStrengClose.GetHashCode ()] += this.OnCloseFrame;
			LoadScrollRes ();
		}
			
		public override void OnDeactive ()
		{				
			base.OnDeactive ();
			GUIEventMgr.funcs [GUIFrameEventID.eStrengFirstMenu.GetHashCode ()] -= this.OnClickFirstMenu;
			GUIEventMgr.funcs [GUIFrameEventID.eStrengClose.GetHashCode ()] -= this.OnCloseFrame;
		}
	
		private void LoadScrollRes ()
		{				
			this.ClearGrid ();
			List<strengthen_data> list = ChangeStrongData.GetInstance().GetFirstStrend();
			// A null or empty category list leaves the grid empty, keeps the previous dictionary
			// contents and opens no content frame.
			if (null == list || 0 >= list.Count) {
				return;
			}
			// The dictionary is cleared before items are added because ReFreshStrengLeft uses
			// Dictionary.Add, which throws on a repeated key. Type ids in the list must therefore
			// be distinct.
			firstListdic.Clear ();  
			foreach (strengthen_data data in list) {		
				StrengthenDada strengthenData = new StrengthenDada ();   		 
				strengthenData.tye_name = data.tye_name;	               
				strengthenData.streng_tye = data.streng_tye;	               
				this.AddItem ("UI/Prefab/Layer_Background/Strengthen/Strengthen_themeleft.prefab", strengthenData, this.ReFreshStrengLeft, true);          
			}		     
			this.CenterListerCamera ();
			// The default category from ChangeStrongData is selected through the same path as a
			// tap, passed in its string form.
			OnClickFirstMenu (null, null, ChangeStrongData.GetInstance().OpenDefFirstId.ToString());
		}

		private void ReFreshStrengLeft (GridContentUserData userData, UnityEngine.GameObject card)
		{		
			StrengthenDada strengthenData = (StrengthenDada)userData;		
			UILabel lb = card.transform.FindChild ("GameObject/name").gameObject.GetComponent<UILabel> ();			
			lb.text = MLangMgr.Inst().GetText (strengthenData.tye_name);
			// The type id becomes the item's button message, in the form OnClickFirstMenu parses
			// as its command.
			card.GetComponent<BtnMonoHandler> ().EventMsg = strengthenData.streng_tye.ToString ();		
			firstListdic.Add (strengthenData.streng_tye, card);
			(card.transform.parent.parent.GetComponent (typeof(UIGrid)) as UIGrid).Reposition ();
		}

		public void OnClickFirstMenu (UnityEngine.GameObject go, System.Object obj, string command)
		{
			int fristId; 	
			if (!int.TryParse(command,out fristId))
			{
				Logger.Assert(false,"Error:OnClickFristMenu convert to int error。command="+command);
				return;
			}
			// A null list asserts and leaves the content frame as it was. An empty list is still
			// handed on.
			List<strengthen_data> ids = ChangeStrongData.GetInstance().GetSecondStrendByFirstid(fristId);
			if (null == ids) {
				Logger.Assert (false, "Error:ChangeStrongData.GetInstance ().GetSecondStrendByFirstid (com) is null "+"command="+command);
				return;
			}
			ChangeStrongContentFrame frm = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eStrongContentFrame) as ChangeStrongContentFrame;
			// The list is assigned before activation or reload, because the content frame reads it
			// in LoadScrollRes.
			frm.list = ids;		
			if (!GUIFrameMgrFactory.GetInstance().IsActive((int)GUIFrameID.eStrongContentFrame,false))
			{
				// On first activation, the callback turns on the toggle of the chosen category;
				// fristId must be a dictionary key, or the indexer throws KeyNotFoundException.
				// When the content frame is already active, it is only reloaded and no toggle is
				// set here.
				GUIFrameMgrFactory.GetInstance().Active((int)GUIFrameID.eStrongContentFrame, delegate() {
					UnityEngine.GameObject findTrans = this.firstListdic[fristId];
					findTrans.GetComponent<UIToggle> ().Set (true);  				
				});
			} else {
				frm.LoadScrollRes();
			}
		}

		public void OnCloseFrame (UnityEngine.GameObject go, System.Object obj, string command)
		{
			// The content frame is closed before BackFrame steps back from this one.
			GUIFrameMgrFactory.GetInstance ().Deactive ((int)GUIFrameID.eStrongContentFrame,true);
			GUIFrameMgrFactory.GetInstance ().BackFrame ();
		}

		/// <summary>
		/// Closs the by android back btn.
		/// </summary>
		public override void CloseByAndroidBackBtn ()
		{
			OnCloseFrame (null, null, string.Empty);
		}

		private class StrengthenDada : GridContentUserData
		{		
			/// <summary>
			/// Both fields are ids: tye_name is a text id resolved through MLangMgr, and streng_tye
			/// is the category id.
			/// </summary>
			public int tye_name;
			public int streng_tye;
		}
	}
}
