/*
 * Lets the player redeem an exchange code for a chosen code type. Activation fills the Filter
 * popup with the distinct names from the cd_key_client table and resets the chosen type to 0.
 * Picking an entry maps the name back to its table type, and the send handler will not go on until
 * a type is chosen. A reply that carries an award is stored on LocalUserData and followed by a
 * forward to the activity reward frame.
 */
using UnityEngine;

using ZensaRix.UI;
using Welvavex.Logic.UData;
using ZensaRix.MLan;
using ZensaRix.Db;
using SimpleJson;
using ZensaRix.NetWork;
using ZensaRix.Event;

namespace Welvavex.Logic.UI.Frame
{
    public class ExchangeCodeFrame : ZensaRix.UI.GUIFrameDefaultImpl, IWelfareFrame
    {
        /// <summary>
        /// Type value of the chosen cd_key_client row; 0 means nothing has been picked since the
        /// last activation.
        /// </summary>
        private int filterType;

        public ExchangeCodeFrame(int id)
            : base(id)
        {
        }
      

        public override void OnRelease()
        {
            base.OnRelease();
        }

        /// <summary>
        /// The IWelfareFrame members here have empty bodies, so this frame takes no data from its
        /// welfare host.
        /// </summary>
        public void SetFrameText(ActivityQuestData done,WelfAcvitityData data)
        {           
           
        }

        public void SetListShow(bool show)
        {
        }

        public void SetData(ActivityQuestData done, WelfAcvitityData data)
        {

        }




        public override void OnActive()
        {
            base.OnActive();

            GUIEventMgr.funcs[(int)GUIFrameEventID.eSendExchangeCode] += OnSendExchangeCode;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eCardList_FilterBtn] += OnClickFilterBtn;
            // Rebuilding the list on each activation also clears any type picked during the
            // previous visit.
            this.InitPopupList();
        }

        public override void OnDeactive()
        {
            GUIEventMgr.funcs[(int)GUIFrameEventID.eSendExchangeCode] -= OnSendExchangeCode;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eCardList_FilterBtn] -= OnClickFilterBtn;
            
            base.OnDeactive();
        }

        public override void OnLoadAsset()
        {
            base.OnLoadAsset();
            OnLoadFinished(string.Empty, ZensaRix.Res.IResFact.Inst().LoadAssetImmediately("UI/Prefab/Layer_Background/ActivityReward/GiftBag/ActivityGiftBag.prefab"));
        }

        protected virtual void OnLoadFinished(string name, ZensaRix.Res.AssetRef asset)
        {
            GameObject go = InstantiateFrame(asset.Asset);
            SetRoot(go);
       
        }

        private void InitPopupList()
        {
            UIPopupList list = this.GetRoot().transform.Find("Filter").GetComponent<UIPopupList>();
            
            list.items.Clear();

            filterType = 0; 
            // Names are added in table order and duplicates are skipped, so rows named A, B, A
            // give the popup items A and B.
            for (int i = 0; i < cd_key_client.dataList.Count; i++)
            {
                cd_key_client.cd_key_client_data temp = cd_key_client.dataList[i];

                if (!list.items.Contains(temp.name.ToString()))
                {
                    list.items.Add(temp.name.ToString());
                }
            }
        }

       
        private void OnClickFilterBtn(GameObject go, UnityEngine.Object obj, string command)
        {
            // The command is an index into the popup items; the type is taken from the first
            // table row with that name.
            UIPopupList list = this.GetRoot().transform.Find("Filter").GetComponent<UIPopupList>();
            cd_key_client.cd_key_client_data data = cd_key_client.GetFirstDataByQuery(new string[] { "name" }, new string[] { "=" }, new string[] { list.items[int.Parse(command)] });
            // If no row matches, the previous filterType is kept; the list is closed either way.
            if (null != data)
            {
                this.filterType = data.type;
            }
            list.Close();
        }

        private void OnSendExchangeCode(GameObject go, UnityEngine.Object obj, string command)
        {
            
            UILabel text = this.GetRoot().transform.FindChild("input/Label").gameObject.GetComponent<UILabel>();

            // With no type picked, the player gets tip 910883 and nothing is sent.
            if (filterType == 0)
            {
                MessageBox.Show(Formula_cs.GetErrorStringByID(910883), EMsgBoxType.eTips, null, null, string.Empty, string.Empty);		
                return;
            }

            // An empty input does nothing. Otherwise the text goes through int.TryParse and a
            // result of -1 stops here. The request carries the original string, so a code typed as
            // 007 is sent as 007, not as 7.
            if (text.text.Length > 0)
            {
                int outInt = -1;
                int.TryParse(text.text,out outInt);

                if (outInt == -1)
                {
                    return;
                }
               
                CTSuseSubscribersCode data = new CTSuseSubscribersCode();
                data.SubscribersCode = text.text;
                data.Type = this.filterType;

                // The reply is handled in this callback. OK with no AwardInfo shows tip 101169. OK
                // with an award stores it in LocalUserData.actAward and then forwards to the
                // eActivReward frame. Any other code is raised as a nethint event.
                ZensaRix.NetWork.SocketClient.ShareInstance().SendMsg(data, (JsonObject jd) =>
                {
                    STCuseSubscribersCode d = new STCuseSubscribersCode();
                    d.Parse(jd);

                    if (d.code == ZensaRix.NetWork.ErrorCode.OK)
                    {
                        if (d.AwardInfo == null)
                        {
                            MessageBox.Show(Formula_cs.GetErrorStringByID(101169), EMsgBoxType.eTips, null, null, string.Empty, string.Empty);		
                        }
                        else
                        {
                            LocalUserData.GetInstance().actAward = d.AwardInfo;
                            ZensaRix.UI.GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eActivReward, false);
                        }
                    }
                    else
                    {
                        EventSystem.Instance().DispatchEvent("nethint", d.code);
                    }
                    
                });                
            }
            else
            {
            }
        }

        public override void CloseByAndroidBackBtn()
        {
            // The back button is passed on to the eActivReward frame, which is looked up by id and
            // cast to ActitRewdConl.
            ActitRewdConl parent = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eActivReward) as ActitRewdConl;
            parent.CloseByAndroidBackBtn();

        }
    }
}
