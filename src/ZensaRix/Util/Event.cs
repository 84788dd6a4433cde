/*
 * Declares delegate types whose names give the return type and then the parameter types, so
 * Void_Int_Int is a void method taking two ints. A static class holds string constants used as
 * event names.
 */
using System;
using UnityEngine;

namespace ZensaRix.Util
{
    public delegate void Void_Void();
    public delegate void Void_String(String str);
    public delegate void Void_GameObject(GameObject go);
    public delegate void Void_String_String(String a, String b);
    public delegate void Void_Int(int a);
    public delegate void Void_Int_Int(int a, int b);
    public delegate void Void_Int_Int_Int(int a, int b, int c);
    public delegate void Void_String_Int(String s, int a);
    /// <summary>
    /// Bool_Void, Int_Void and String_Void return values; invoking a multicast instance yields only
    /// the last handler's result.
    /// </summary>
    public delegate bool Bool_Void();
    public delegate void Void_Object(object obj);
    /// <summary>
    /// Void_StringBool drops the underscore between parameters but still means void (String, bool).
    /// </summary>
    public delegate void Void_StringBool(String str, bool bo);
    public delegate int Int_Void();
    public delegate void Void_Bool(bool bo);
    public delegate String String_Void();

    /// <summary>
    /// Const values are copied into each referencing assembly at compile time, so changing one
    /// needs those callers rebuilt.
    /// </summary>
    public static class EventDef
    {
        /// <summary>
        /// Values can differ from constant names, for example GOTO_HOME is "onGotoGame", so match
        /// on the constant.
        /// </summary>
        public const string GOTO_HOME = "onGotoGame";
        public const string GOTO_FIRSTLOGIN = "SERVER_FIRST_LOGIN";
        public const string GOTO_BATTLE = "battle";
        public const string GOTO_OpenShop = "openshop";
        public const string GOTO_friendInfo = "friendInfo";
        public const string GOTO_OpenHomeRes = "OpenHomeRes";

        public const string UI_UPDATA_NETERROR        = "errorNet";
        public const string UI_UPDATA_NETHINT         = "nethint";
        public const string UI_UPDATA_OUTOName        = "OUTOName";  
        public const string UI_UPDATA_CheckPing       = "CheckPing";
        public const string UI_UPDATA_server          = "OnUpdataServers";
        public const string SAVE_FORM_OK              = "SaveFormOk";
        public const string UI_UPDATA_SHOP            = "updataShop";
        public const string UI_UPDATA_applyfriend     = "applyfriend";
        public const string UI_UPDATA_friendlist      = "friendlist";

        public const string NOTIFF_NETSTATE = "NETSTATE";
        public const string eCheckVerOk = "eCheckVerOk";
        public const string eQuitGame = "eQuiteGame";

        public const string UI_WAITING_BLOCK_OPEN     = "open_waitingblock";
        public const string UI_WAITING_BLOCK_CLOSE    = "close_waitingblock";
        public const string NET_PING             = "NET_PING";
        
        public const string NET_CHANGESTAGE = "NET_CHANGESTAGE";

        public const string SERVER_CLOSE_SOCKET = "SERVER_CLOSE_SOCKET";

        public const string SEND_SOCKET_EVENT = "SEND_SOCKET_EVENT";
    }
}
