/*
 * Shows a server list in pages of eight. A separate first cell is bound to the server data's
 * first-server entry, and eight paged cells show the list from ServerData. Loading the prefab
 * caches cells 1 to 8, wires the previous and next buttons, and dispatches updataSelectServer. Its
 * listener, updataServer, redraws the cells from ServerData and the shared page field. The page
 * buttons change the page, clamp it to the list and dispatch the same event to redraw. Choosing a
 * server stores its id in ServerData, closes this frame and dispatches OnUpdataServers.
 */
using System;
using ZensaRix.Res;
using ZensaRix.UI;
using UnityEngine;
using ZensaRix.Util;
using Welvavex.Logic.UData;
using Welvavex.Logic.Stage;
using ZensaRix.Event;
using System.Collections.Generic;
using ZensaRix.NetWork;

public class SelectServer : GUIFrameDefaultImpl
{
	private GameObject Btn_next;
	private GameObject Btn_Prev;

	private List<GameObject> serverBtn = new List<GameObject>(10);

	/// <summary>
	/// Zero-based page index shared by updataServer and the page buttons; the page handler keeps it
	/// between 0 and (server count - 1) / 8.
	/// </summary>
	private int page = 0;

	public SelectServer(int id):base(id)
	{
	}

	public override void OnInitOnce()
	{
	}
	
	public override void OnActive ()
	{			
	    base.OnActive();

		// OnDeactive can remove this with a fresh delegate because C# delegate equality compares
		// the target and the method.
		GUIEventMgr.funcs[(int)GUIFrameEventID.eLoginSelectServerClose]  += new GUIEventMgr.EventFunction(OnClose);

	}

	public override void OnDeactive()
	{		
		base.OnDeactive();

		GUIEventMgr.funcs[(int)GUIFrameEventID.eLoginSelectServerClose]  -= new GUIEventMgr.EventFunction(OnClose);
		ZensaRix.Event.EventSystem.Instance().UnregistEventListener("updataSelectServer", new EventSystem.EventCallback(updataServer));
	}
	
	/// <summary>
	/// 重写OnLoadAsset实现加载资源。
	/// </summary>
	public override void OnLoadAsset ()
	{
		base.OnLoadAsset();		
		
		// The listener is registered before OnLoadFinished runs, so the dispatch at the end of
		// OnLoadFinished reaches updataServer and fills the cells right after loading.
		ZensaRix.Event.EventSystem.Instance().RegistEventListener("updataSelectServer", new EventSystem.EventCallback(updataServer));

		this.OnLoadFinished(string.Empty,IResFact.Inst().LoadAssetImmediately("UI/Prefab/Login/selectServer.prefab",true));
	}

	/// <summary>
	/// 加载界面资源加载完成只，把皮肤添加到GUIFrame中。
	/// </summary>
	
	private void OnLoadFinished(string name, AssetRef asset)
	{

		GameObject frame_panel = GameObject.Instantiate(asset.Asset,Vector3.zero,Quaternion.identity) as GameObject;
		SetRoot(frame_panel);


		// serverBtn[0] to serverBtn[7] hold cells 1 to 8; cell 0 is looked up separately in
		// updataServer and takes no part in paging.
		serverBtn.Clear();
		for (int i = 1; i < 9; i++) 
		{
			GameObject btn = frame_panel.transform.FindChild("servers/Btn_serverCell"+i).gameObject;
			serverBtn.Add(btn);
		}
		
		buindingSwitchPageHandle(frame_panel.transform.FindChild("Btn_Prev").gameObject, 0);
		buindingSwitchPageHandle(frame_panel.transform.FindChild("Btn_next").gameObject, 1);
		ZensaRix.Event.EventSystem.Instance().DispatchEvent("updataSelectServer", null);
	}

	private void OnClose(GameObject go, UnityEngine.Object obj, string command)
	{
		Logger.LogMsg("server Count OnClose ");
		GUIFrameMgrFactory.GetInstance().Deactive(GetID(), true, null);
	}

	public override void OnRelease ()
	{	
		serverBtn.Clear();
		base.OnRelease();
	}

	public void updataServer(EventBase eb)
	{

		List<ZensaRix.NetWork.serverStatus> servers = ServerData.GetInstance().GetServerData();

		if (servers.Count > 0) {
			//首个Server
			GameObject firstServer = GetRoot().transform.FindChild("servers/Btn_serverCell0").gameObject;
			// If the first-server entry is missing, the method returns here and the eight paged
			// cells are left as they were.
			if(ServerData.GetInstance().FirstServerName != null){
				buindingServerCellHandle(firstServer, ServerData.GetInstance().FirstServerName);
			}
			else{
				Logger.Assert(false,"Error: ServerData.GetInstance().FirstServerName is null at File:SelectServer function:updataServer line:85");
				return;
			}
		} else {
			GetRoot().transform.FindChild("servers/Btn_serverCell0").gameObject.SetActive(false);
		}

		for (int i = 1; i < 9; i++) {
			// Each page moves on by 8 entries and shows 8 cells. For example, on page 1,
			// cell 1 shows servers[8] and cell 8 shows servers[15].
			int index = i +  page * 8;
			GameObject btn = serverBtn[i -1];
			// A cell is shown only when servers[index - 1] exists. For example, with 10 servers on
			// page 1, cell 2 shows servers[9] and cell 3 is hidden.
			if (servers.Count > index - 1) {
				btn.SetActive(true);
				serverStatus server = servers[index - 1];
				buindingServerCellHandle(btn, server);
			} else {
				btn.SetActive(false);
			}
		}

	}

	private void buindingServerCellHandle(GameObject btn, serverStatus s)
	{
		UILabel lab = (btn.transform.FindChild("Label").gameObject.GetComponent(typeof(UILabel)) as UILabel);
		lab.text = s.server_name;
	
		UISprite lab_state = btn.transform.FindChild("Lab_state").gameObject.GetComponent<UISprite>();
		lab_state.spriteName = Device.GetServerState( s.status);
		
		BtnMonoHandler hander = null;
		// An existing BtnMonoHandler is reused, so redrawing the same cell does not add a second
		// component.
		if (null == (hander = btn.GetComponent(typeof(BtnMonoHandler)) as BtnMonoHandler))
			{ hander = (btn.AddComponent(typeof(BtnMonoHandler)) as BtnMonoHandler); }
		
		// The server id travels as text in EventMsg, and the click callback parses its msg
		// argument back to an int for currentServerId.
		hander.EventMsg = s.server_id.ToString();
		hander.Attach(delegate(string msg) 
		{
			GUIFrameMgrFactory.GetInstance().Deactive(GetID(), true, null);
			ServerData.GetInstance().currentServerId = Convert.ToInt32(msg);
			ZensaRix.Event.EventSystem.Instance().DispatchEvent("OnUpdataServers", null);
		});

	}

	private void buindingSwitchPageHandle(GameObject btn, int tag)
	{
		BtnMonoHandler hander = null;
		if (null == (hander = btn.GetComponent(typeof(BtnMonoHandler)) as BtnMonoHandler))
		{ hander = (btn.AddComponent(typeof(BtnMonoHandler)) as BtnMonoHandler); }
		
		// Tag 0 marks the previous button and any other tag marks the next button, matching the
		// two calls in OnLoadFinished.
		hander.EventMsg = tag.ToString(); 
		hander.Attach(delegate(string msg) 
		              {
			int temp = Convert.ToInt32(msg);
			if (temp == 0) {
				page--;
			} else {
				page++;
			}
			
			// The lower bound is applied first and the upper bound second. For example, with 25
			// servers a next press on page 3 gives 4, which is pulled back to 3.
			if (page < 0) {
				page = 0;
			}
			
			// This is the last page index at 8 entries per page. For example, 25 servers gives
			// (25-1)/8 = 3, and 0 servers gives (0-1)/8 = 0 because integer division truncates
			// toward zero.
			int ss = (ServerData.GetInstance().GetServerCount() - 1)/8;
			
			if (page > ss) {
				page = ss;
			}
			
			ZensaRix.Event.EventSystem.Instance().DispatchEvent("updataSelectServer", null);
			                                     
		});
	}
}
