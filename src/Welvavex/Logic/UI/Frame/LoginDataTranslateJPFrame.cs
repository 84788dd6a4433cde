/*
 * Runs a data transfer dialog with two modes chosen by ui_type. In mode 0 the player enters an ID
 * and password, which Payment verifies. The source account's player is then looked up over the
 * socket, and a preview frame is shown whose confirm callback requests the migration, closes the
 * login frames and switches the login stage. In mode 1 the dialog shows the given code and lets
 * the player register a transfer password once; the password is stored locally. Button handlers
 * are attached to GUIEventMgr on activation and detached on deactivation, and the screen stays
 * blocked while each request is pending.
 */
using ZensaRix.Res;
using ZensaRix.UI;
using UnityEngine;
using QuaviNex;
using ZensaRix.NetWork;
using Welvavex.Logic.UData;
using ZensaRix.MLan;
using ZensaRix.Db;
using Welvavex.Logic.Stage;

namespace Welvavex.Logic.UI.Frame
{
    public class LoginDataTranslateJPFrame : GUIFrameDefaultImpl
    {
        /// <summary>
        /// Shown in the ID field in mode 1; set before activation.
        /// </summary>
        public string code = string.Empty;
        /// <summary>
        /// Read by ShowUI and the OK handler; OnDeactive resets it to 0, so each opening is mode 0
        /// unless it is set again.
        /// </summary>
        public int ui_type=0;
        // ui_type 0: the player enters a transfer code to log in.
        public enum EUIType { Login = 0 }
        public LoginDataTranslateJPFrame(int id) : base(id) { }

        public override void OnInitOnce()
        {
            base.OnInitOnce();
        }

        public override void OnActive()
        {
            base.OnActive();

            // Handlers are added with += and removed in OnDeactive; activating twice without
            // deactivating would make each press run a handler twice.
            GUIEventMgr.funcs[(int)GUIFrameEventID.eLoginTranslateDataHelpJP] += OnLoginTranslateDataHelpJP;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eLoginTranslateDataJPOK] += OnLoginTranslateDataJPOK;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eLoginTranslateDataJPQuit] += OnLoginTranslateDataJPQuit;

            ShowUI();
        }

        public override void OnDeactive()
        {
            ui_type = 0;

            GUIEventMgr.funcs[(int)GUIFrameEventID.eLoginTranslateDataHelpJP] -= OnLoginTranslateDataHelpJP;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eLoginTranslateDataJPOK] -= OnLoginTranslateDataJPOK;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eLoginTranslateDataJPQuit] -= OnLoginTranslateDataJPQuit;
            base.OnDeactive();
        }
        /// <summary>
        /// Hides the children that belong to the other mode. Mode 1 also fills the ID label with
        /// code and disables its collider so it can't be edited. If a password is already stored,
        /// it is shown and its field is locked too.
        /// </summary>
        private void ShowUI()
        {
            if(ui_type==0)
            {
                GetRoot().transform.Find("Explain12").gameObject.SetActive(false);
                GetRoot().transform.Find("Title_Set").gameObject.SetActive(false);
            }
            else if(ui_type==1)
            {
                GetRoot().transform.Find("Transferbtn").gameObject.SetActive(false);
                GetRoot().transform.Find("Title_data").gameObject.SetActive(false);
                GetRoot().transform.Find("ID/input/Label").gameObject.GetComponent<UILabel>().text=code;
                GetRoot().transform.Find("ID/input/Text").gameObject.GetComponent<BoxCollider>().enabled=false;

                string tmpPassword = LocalUserData.GetInstance().GetMigrationStatus();
                // A stored status counts as a password unless it is null, empty or the text NULL.
                if (tmpPassword != null && !tmpPassword.Equals(string.Empty) && !tmpPassword.Equals("NULL"))
                {
                    GetRoot().transform.Find("PassWord/input/Label").gameObject.GetComponent<UILabel>().text = tmpPassword;
                    GetRoot().transform.Find("PassWord/input/Text").gameObject.GetComponent<BoxCollider>().enabled = false;
                }
            }
        }
        private void OnLoginTranslateDataHelpJP(GameObject go, Object obj, string command)
        {
            //调用浏览器
            config_info.config_info_data config_info_data_item = config_info.GetDataById(21);
            UICommonUtil.OpenWebView(config_info_data_item.game_state);
        }

        private void OnLoginTranslateDataJPOK(GameObject go, Object obj, string command)
        {
            if(ui_type==0)
            {
                string tmp_id = GetRoot().transform.Find("ID/input/Label").gameObject.GetComponent<UILabel>().text;
                string tmp_password = GetRoot().transform.Find("PassWord/input/Label").gameObject.GetComponent<UILabel>().text;
                // Both fields must be non-empty; otherwise a tip is shown and nothing is sent.
                if (tmp_id.Equals(string.Empty)||tmp_password.Equals(string.Empty))
                {
                    MessageBox.Show(MLangMgr.Inst().GetText(901024), EMsgBoxType.eTips, null, null, string.Empty, string.Empty, false);
                    return;
                }              
                // Every success and failure callback below turns the block off again, so the
                // screen is released whichever way the request ends.
                UIUtil.BlockScreenForWaiting(true, Welvavex.Logic.Util.EEvent_WaitingBlockState.eDelayCard);
                // On success the result carries the source account id and balance; the preview
                // uses them, and the later migration request reuses the same result.
                Payment.verifyMigrationCode(tmp_id, tmp_password, (result) =>
                {
                    CTSgetFriendByID msg = new CTSgetFriendByID();
                    msg.UserId = result.sourceXUID;
                    SocketClient.ShareInstance().SendMsg(msg, (jd) =>
                    {
                        STCgetFriendByID stcMsg = new STCgetFriendByID();
                        stcMsg.Parse(jd);
                        // Fills the preview with the source player's name, level and total
                        // balance, and attaches the confirm callback before activating the frame.
                        if (stcMsg.code == ErrorCode.OK)
                        {
                            UIUtil.BlockScreenForWaiting(false, Welvavex.Logic.Util.EEvent_WaitingBlockState.eDelayCard);
                            MigrationResultPreviewFrame mrpFrame = (MigrationResultPreviewFrame)GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eMigrationResultPreviewFrame);
                            mrpFrame.XUID = result.sourceXUID;
                            mrpFrame.PlayerName = stcMsg.Friend.player_name;
                            mrpFrame.PlayerLevel = stcMsg.Friend.level.ToString();
                            mrpFrame.Diamond = result.balance.getTotal().ToString();
                            // Runs only when the player confirms in the preview. It requests the
                            // migration, and on success closes the preview and the login transfer
                            // frames and switches the login stage to its login state.
                            mrpFrame.CB = () =>
                            {
                                UIUtil.BlockScreenForWaiting(true, Welvavex.Logic.Util.EEvent_WaitingBlockState.eDelayCard);
                                Payment.requestMigration(result, () =>
                                {
                                    UIUtil.BlockScreenForWaiting(false, Welvavex.Logic.Util.EEvent_WaitingBlockState.eDelayCard);
                                    GUIFrameMgrFactory.GetInstance().Deactive((int)GUIFrameID.eMigrationResultPreviewFrame);
                                    GUIFrameMgrFactory.GetInstance().Deactive((int)GUIFrameID.eLoginDataTranslateSetJPFrame);
                                    GUIFrameMgrFactory.GetInstance().Deactive((int)GUIFrameID.eLoginDataTranslateJPFrame);
                                    GUIFrameMgrFactory.GetInstance().Deactive((int)GUIFrameID.eLoginJPFrame);
                                    StageLogin.GetInstance().SwitchState_JP(StageLogin.EState_JP.eLogin);
                                }, (int code1, string error1) =>
                                {
                                    UIUtil.BlockScreenForWaiting(false, Welvavex.Logic.Util.EEvent_WaitingBlockState.eDelayCard);
                                    // Only code 1000 shows a tip here; other failures just release
                                    // the screen.
                                    if (code1 == 1000)
                                    {
                                        MessageBox.Show(MLangMgr.Inst().GetText(70137), EMsgBoxType.eTips, null, null, string.Empty, string.Empty, false);
                                    }
                                });
                            };
                            GUIFrameMgrFactory.GetInstance().Active((int)GUIFrameID.eMigrationResultPreviewFrame);
                        }
                        else
                        {
                            UIUtil.BlockScreenForWaiting(false, Welvavex.Logic.Util.EEvent_WaitingBlockState.eDelayCard);
                            // Any non-OK reply is reported as a missing player.
                            MessageBox.Show(Formula_cs.GetErrorStringByErrorCode(ELogicErrorCode.ePlayerNotExists), EMsgBoxType.eTips, null, null, string.Empty, string.Empty, false);
                        }
                    });
                }, (code, error) =>
                {
                    UIUtil.BlockScreenForWaiting(false, Welvavex.Logic.Util.EEvent_WaitingBlockState.eDelayCard);
                    // Code 1000 shows one tip and all other codes show another. Codes 7005 and
                    // 7013 then show a second tip, so code 7005 gives two tips.
                    if (code == 1000)
                    {
                        MessageBox.Show(MLangMgr.Inst().GetText(70137), EMsgBoxType.eTips, null, null, string.Empty, string.Empty, false);
                    }
                    else
                    {
                        MessageBox.Show(MLangMgr.Inst().GetText(901023), EMsgBoxType.eTips, null, null, string.Empty, string.Empty, false);
                    }
                    if (code == 7005 || code == 7013)
                    {
                        MessageBox.Show(MLangMgr.Inst().GetText(910922), EMsgBoxType.eTips, null, null, string.Empty, string.Empty, false);
                    }
                });
            }
            else
            {
                // A password can be registered only once: if one is stored, a tip is shown and
                // nothing is sent.
                string tmpPassword = LocalUserData.GetInstance().GetMigrationStatus();
                if (tmpPassword != null && !tmpPassword.Equals(string.Empty) && !tmpPassword.Equals("NULL"))
                {
                    MessageBox.Show(MLangMgr.Inst().GetText(910779), EMsgBoxType.eTips, null, null, string.Empty, string.Empty, false);
                    return;
                }

                string tmp_password = GetRoot().transform.Find("PassWord/input/Label").gameObject.GetComponent<UILabel>().text;
                // Length must be 8 to 32 characters inclusive; 7 or 33 characters are rejected
                // with a tip.
                if (tmp_password.Length<8||tmp_password.Length>32)
                {
                    MessageBox.Show(MLangMgr.Inst().GetText(901027), EMsgBoxType.eTips, null, null, string.Empty, string.Empty, false);
                    return;
                }
                UIUtil.BlockScreenForWaiting(true, Welvavex.Logic.Util.EEvent_WaitingBlockState.eDelayCard);
                Payment.registerMigrationPassword(tmp_password, () =>
                {
                    UIUtil.BlockScreenForWaiting(false, Welvavex.Logic.Util.EEvent_WaitingBlockState.eDelayCard);
                    // The password is saved with SetMigrationStatus and its input collider is
                    // disabled, so the field can't change afterwards.
                    LocalUserData.GetInstance().SetMigrationStatus(tmp_password);
                    GetRoot().transform.Find("PassWord/input/Text").gameObject.GetComponent<BoxCollider>().enabled=false;
                    MessageBox.Show(MLangMgr.Inst().GetText(901028), EMsgBoxType.eTips, null, null, string.Empty, string.Empty, false);
                }, (code, error) =>
                {
                    UIUtil.BlockScreenForWaiting(false, Welvavex.Logic.Util.EEvent_WaitingBlockState.eDelayCard);
                    if (code == 1000)
                    {
                        MessageBox.Show(MLangMgr.Inst().GetText(70137), EMsgBoxType.eTips, null, null, string.Empty, string.Empty, false);
                    }
                    else
                    {
                        // Other failures show the tip with the code and error text appended,
                        // joined by underscores.
                        MessageBox.Show(MLangMgr.Inst().GetText(901026) +"_"+ code + "_" +error, EMsgBoxType.eTips, null, null, string.Empty, string.Empty, false);
                    }
                });
            }
        }

        private void OnLoginTranslateDataJPQuit(GameObject go, Object obj, string command)
        {
            GUIFrameMgrFactory.GetInstance().Deactive((int)GUIFrameID.eLoginDataTranslateSetJPFrame);
        }

        public override void OnLoadAsset()
        {
            base.OnLoadAsset();
            // The load is asynchronous and the loader calls OnLoadFinished by name, so the root
            // exists only after it has run; ShowUI in OnActive depends on that root.
            IResFact.Inst().LoadAssetAsync(@"UI/Prefab/Login/login_Data.prefab", this, "OnLoadFinished", true);
        }

        private void OnLoadFinished(string url, AssetRef ar)
        {
            GameObject go = InstantiateFrame(ar.Asset);
            SetRoot(go);
        }

        public override void OnRelease()
        {
            base.OnRelease();
        }
    }
}
