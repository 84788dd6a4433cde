/*
 * Plays the intro story as pages of six text lines over an animated effect. InitLabel fills
 * strList with localized lines, where empty strings act as blank lines, and shows the first six.
 * Each advance, from the Next button or the auto-advance timer, takes the next six lines and
 * replays the animation. The first tap on the screen runs the animation at high speed and reveals
 * Next. Once the list is empty, onStoryEnd runs once and the frame closes itself after a short
 * delay.
 */
using System;
using UnityEngine;
using ZensaRix.Res;
using ZensaRix.UI;
using ZensaRix.Util;
using System.Collections.Generic;
using Welvavex.Logic.UData;
using ZensaRix.Time;
using ZensaRix.MLan;

namespace Welvavex.Logic.UI.Frame
{
	public class SplashFirstStoryFrame : GUIFrameDefaultImpl 
	{
		private string JumpBtnPath = "root/Next";
		/// <summary>
		/// True while the current page animates normally. The first screen tap clears it, and later
		/// taps do nothing until the next page re-arms it.
		/// </summary>
		private bool firstClick = true;
		private List<string> strList = new List<string> ();
		static private Void_Void apd;
		/// <summary>
		/// Invoked once, when the reader advances past the last page, and then cleared.
		/// </summary>
		public Void_Void onStoryEnd;
		/// <summary>
		/// ID of the pending timer. OnJumpClick removes it first, so a manual advance cancels the
		/// automatic one.
		/// </summary>
		private int timeid;

		public SplashFirstStoryFrame (int id) : base (id)
		{
		}

		public override void OnRelease ()
		{
			base.OnRelease ();
		}

		public override bool IsCustomOpenCloseAnimation ()
		{
			return true;
		}

		public override void OnActive ()
		{
			base.OnActive ();
			GUIEventMgr.funcs [(int)GUIFrameEventID.eMonkeyClickScreen] += OnFirstClick;
			GUIEventMgr.funcs [(int)GUIFrameEventID.eClickJumpBtn] += OnJumpClick;
		}

		public void InitLabel ()
		{
			//1
			strList.Add (MLangMgr.Inst ().GetText (910498));
			strList.Add (MLangMgr.Inst ().GetText (910499));
			strList.Add (string.Empty);
			//2
			strList.Add (MLangMgr.Inst ().GetText (910500));
			strList.Add (MLangMgr.Inst ().GetText (910501));
			strList.Add (string.Empty);
			//3
			strList.Add (MLangMgr.Inst ().GetText (910502));
			strList.Add (MLangMgr.Inst ().GetText (910518));
			strList.Add (MLangMgr.Inst ().GetText (910519));
			strList.Add (string.Empty);
			strList.Add (MLangMgr.Inst ().GetText (910520));
			strList.Add (MLangMgr.Inst ().GetText (910521));
			strList.Add (MLangMgr.Inst ().GetText (910522));
			strList.Add (string.Empty);
			strList.Add (MLangMgr.Inst ().GetText (910523));
			strList.Add (MLangMgr.Inst ().GetText (910524));
			strList.Add (MLangMgr.Inst ().GetText (910525));
			strList.Add (MLangMgr.Inst ().GetText (910526));
			strList.Add (string.Empty);
			strList.Add (MLangMgr.Inst ().GetText (910527));
			strList.Add (MLangMgr.Inst ().GetText (910528));
			strList.Add (MLangMgr.Inst ().GetText (910529));
			// The 22 lines added above leave 16 after this first page. Three more advances show 6,
			// 6 and 4 lines, and the fourth advance finds the list empty and ends the story.
			for (int i = 0; i < 6; i++) {
				SetLabel (i, strList [0]);
				strList.RemoveAt (0);
			}
		}
			

		public override void OnDeactive ()
		{
			base.OnDeactive ();
			GUIEventMgr.funcs [(int)GUIFrameEventID.eMonkeyClickScreen] -= OnFirstClick;
			GUIEventMgr.funcs [(int)GUIFrameEventID.eClickJumpBtn] -= OnJumpClick;
			// Closing this frame also closes the separate story background frame.
			GUIFrameMgrFactory.GetInstance ().Deactive ((int)GUIFrameID.eFirstStoryBgFrame);
		}

		/// <summary>
		/// 开始的点击
		/// </summary>
		/// <param name="btnGo">Button go.</param>
		/// <param name="obj">Object.</param>
		/// <param name="command">Command.</param>
		public void OnFirstClick (GameObject btnGo, UnityEngine.Object obj, string command)
		{
			if (null == GetRoot ()) {
				return;
			}
			if (firstClick) {
				firstClick = false;
				Transform tran = GetRoot ().transform.FindChild (JumpBtnPath);
				if (null != tran) {
					tran.gameObject.SetActive (true);
				}
				Animation a = GetRoot ().transform.Find ("root").GetComponent<Animation> ();
				if (a == null) {
					return;
				}
				AnimationState state = a ["splash 1"];
				if (state == null) {
					return;
				}
				// A speed of 1000 makes the current page's animation finish almost immediately.
				state.speed = 1000; 
			} 
		}

		/// <summary>
		/// 跳过的点击
		/// </summary>
		/// <param name="btnGo">Button go.</param>
		/// <param name="obj">Object.</param>
		/// <param name="command">Command.</param>
		public void OnJumpClick (GameObject btnGo, UnityEngine.Object obj, string command)
		{
			// The timer is removed before any check, so every call cancels the pending timer even
			// when it returns early.
			TimerFactory.GetInstance ().Remove(timeid);
			if (GetRoot () == null) {
				return;
			}
			Transform tran = GetRoot ().transform.FindChild (JumpBtnPath);
			
			if (tran == null) {
				return;
			}
			if (strList == null) {
				return;
			}
			// End of the story: the callback runs, Next is hidden, and the frame deactivates
			// itself after a delay of 300.
			if (strList.Count == 0) {
				if (onStoryEnd != null) {
					onStoryEnd ();
					onStoryEnd = null;
				}
				if (null != tran) {
					tran.gameObject.SetActive (false);
				}
				TimerFactory.GetInstance ().CreateAndStart (300, () => {
					GUIFrameMgrFactory.GetInstance ().Deactive ((int)GUIFrameID.eSplashFirstStoryFrame);
				}, out timeid, false, true, true);
				return;
			}
			// Each new page re-arms the auto-advance, so the story moves on even if Next is never
			// pressed.
			TimerFactory.GetInstance ().CreateAndStart (15000, () => {
				OnJumpClick (null, null, string.Empty);
			}, out timeid, false, true, true);
			Animation a = GetRoot ().transform.Find ("root").GetComponent<Animation> ();
			if (a == null) {
				return;
			}
			AnimationState state = a ["splash 1"];
			if (state == null) {
				return;
			}
			state.speed = 1; 
			// When fewer than six lines remain, the leftover labels are blanked so no text from
			// the previous page stays visible.
			for (int i = 0; i < 6; i++) {
				if (strList.Count == 0) {
					for (int j = i; j < 6; j++) {
						SetLabel (j, string.Empty);
					}
					break;
				}
				SetLabel (i, strList [0]);
				strList.RemoveAt (0); 
			}
			// Rewinds to the start and plays at normal speed; firstClick is set again so the next
			// screen tap can fast-forward this page.
			state.normalizedTime = 0f;
			a.Play ();
			firstClick = true; 
			if (null != tran) {
				tran.gameObject.SetActive (false);
			}
		}

		public void SetLabel (int i, string str)
		{
			// The labels live at root/PanelFg_i/skill_short_i for i from 0 to 5.
			GetRoot ().transform.Find ("root/PanelFg_" + i + "/skill_short_" + i).GetComponent<UILabel> ().text = str;
		}

		public override void OnLoadAsset ()
		{
			base.OnLoadAsset ();
			// Loaded synchronously, so the root exists as soon as this method returns. AddRef
			// takes a reference on the asset.
			AssetRef ar = IResFact.Inst ().LoadAssetImmediately ("UI/Effect/splash_First_story.prefab");
			ar.AddRef ();
			GameObject go = GameObject.Instantiate (ar.Asset, Vector3.zero, Quaternion.identity) as GameObject;
			SetRoot (go);
			if (null != GetRoot ()) {
				// NcAutoDestruct is turned off so that it does not act on the frame's root.
				GetRoot ().transform.GetComponent<NcAutoDestruct> ().enabled = false;
			}
			// First auto-advance: if Next is never tapped, OnJumpClick runs after a delay of
			// 15000.
			TimerFactory.GetInstance ().CreateAndStart (15000, () => {
				OnJumpClick (null, null, string.Empty);
			}, out timeid, false, true, true);

		}
	}
}
