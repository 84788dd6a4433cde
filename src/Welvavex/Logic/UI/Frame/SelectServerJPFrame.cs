/*
 * Shows the server list at login and lets the player confirm a server before the login stage moves
 * to eLogin. Row clicks (eClickServerJP) only point the Btn_Goin button at that server. A select
 * event (eSelectServerJP) stores the id in server_id and opens an OK/Cancel box. OK commits the
 * stored id to ServerData, closes this frame and the login frame, and switches StageLogin to
 * eLogin. The first server in the list is preselected whenever the list is rebuilt.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ZensaRix.Util;
using ZensaRix.MLan;
using ZensaRix.Event;
using Welvavex.Logic.UData;
using ZensaRix.NetWork;
using Welvavex.Logic.Stage;
using ZensaRix.UI;
using ZensaRix.Res;

namespace Welvavex.Logic.UI.Frame
{
	public class SelectServerJPFrame : ListFrameBase
	{
        /// <summary>
        /// Id from the last select event. OK reads it later, so it must be set before the message
        /// box confirms.
        /// </summary>
        int server_id = 0;
        public SelectServerJPFrame(int id) :base(id)
		{
			
		}
		
		public override void OnInitOnce()
		{
            framePrefabFile = DefaultPrefabPth + "Login/selectServerJP.prefab";
			base.OnInitOnce();
		}

        public override void OnActive()
        {
            base.OnActive();
            GUIEventMgr.funcs[(int)GUIFrameEventID.eSelectServerJP] += OnSelectServerJP;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eClickServerJP] += OnClickServerJP;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eCloseSelectServerJP] += OnCloseSelectServerJP;
            RefreshServerList();
        }

        public override void OnDeactive()
        {
            GUIEventMgr.funcs[(int)GUIFrameEventID.eSelectServerJP] -= OnSelectServerJP;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eClickServerJP] -= OnClickServerJP;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eCloseSelectServerJP] -= OnCloseSelectServerJP;
            base.OnDeactive();
        }

        private void OnSelectServerJP(GameObject go, UnityEngine.Object obj, string command)
        {
            // Convert.ToInt32 throws on text that is not numeric. The id is kept in the field for
            // OK.
            server_id =  Convert.ToInt32(command);

            serverStatus d = ServerData.GetInstance().GetServerData(server_id);
            // Puts the server name in place of "#" in the localized text 901025, and the result
            // becomes the confirmation message.
            string zoneName = MLangMgr.StringReplace(MLangMgr.Inst().GetText(901025), "#", new string[] { d.server_name });
            MessageBox.Show(zoneName, EMsgBoxType.eOkAndCancelBtn, OK,Cancel);

        }
        public void OK()
        {
            // Commits the choice only on confirmation. Closing both frames before switching state
            // leaves no login UI open over the new stage.
            ServerData.GetInstance().currentServerId = server_id;
            GUIFrameMgrFactory.GetInstance().Deactive((int)GUIFrameID.eSelectServerJPFrame, true);
            GUIFrameMgrFactory.GetInstance().Deactive((int)GUIFrameID.eLoginJPFrame, true);

            StageLogin.GetInstance().SwitchState_JP(StageLogin.EState_JP.eLogin);
        }

        public void Cancel()
        { }


        private void OnClickServerJP(GameObject go, UnityEngine.Object obj, string command)
        {
            // This local hides the field, so a click does not change the server that OK will
            // commit.
            int server_id = Convert.ToInt32(command);
            ShowServerSelected(server_id);
        }

        /// <summary>
        /// 关闭选服界面回到上一界面
        /// </summary>
        /// <param name="go"></param>
        /// <param name="obj"></param>
        /// <param name="command"></param>
        private void OnCloseSelectServerJP(GameObject go, UnityEngine.Object obj, string command)
        {
            GUIFrameMgrFactory.GetInstance().Deactive((int)GUIFrameID.eSelectServerJPFrame, true);
        }

        private void OnLoadFinished(string name,AssetRef asset)
        {
            asset.AddRef();
            GameObject rootGO = InstantiateFrame(asset.Asset);
            SetRoot(rootGO);
        }

        ///  刷新当前服务器列表
        private void RefreshServerList()
        {

            ClearGrid();
            List<serverStatus> serverList = ServerData.GetInstance().GetServerData();

            int t = serverList.Count;
            // index equals t only on the first pass, so only the first server is preselected on
            // Btn_Goin.
            int index = t;
            foreach (serverStatus data in serverList)
            {
               
                ServerUserData sData = new ServerUserData();
                sData.data = data;

                if (index == t)
                {
                    ShowServerSelected(data.server_id);
                }

                AddItem("UI/Prefab/Login/Theme_serverCell.prefab", sData, OnReFreshServer);
                index--;
            }
            CenterListerCamera();
        }

        /// <summary>
        /// 刷新单个服务器区
        /// </summary>
        /// <param name="userData"></param>
        /// <param name="go"></param>
        public void OnReFreshServer(GridContentUserData userData, GameObject go)
        {
            ServerUserData sData = userData as ServerUserData;

            BtnMonoHandler btn_select = go.transform.Find("Btn_serverCell1").gameObject.GetComponent<BtnMonoHandler>();
            // Each row's button carries the server id as its event message.
            btn_select.EventMsg = sData.data.server_id.ToString();
            UILabel text = go.transform.Find("Btn_serverCell1/Label").gameObject.GetComponent<UILabel>();
            text.text = sData.data.server_name;

            UISprite state = go.transform.Find("Btn_serverCell1/Lab_state").gameObject.GetComponent<UISprite>();
            // The status sprite comes from Device.GetServerState for the server's status value.
            state.spriteName = Device.GetServerState(sData.data.status);
        }

        /// <summary>
        /// 显示选择服务器
        /// </summary>
        /// <param name="server_id"></param>
        private void ShowServerSelected(int server_id)
        {
            serverStatus serverdata = ServerData.GetInstance().GetServerData(server_id);
            // Unknown ids leave Btn_Goin unchanged.
            if (serverdata != null)
            {
                BtnMonoHandler btn_goin = GetRoot().transform.Find("Btn_Goin").gameObject.GetComponent<BtnMonoHandler>();
                
                btn_goin.EventMsg = server_id.ToString();
                
            }
        }

        /// <summary>
        /// Per-row payload that carries the server's status record into OnReFreshServer.
        /// </summary>
        public class ServerUserData : GridContentUserData
        {
            public serverStatus data;
        }
	}
}
