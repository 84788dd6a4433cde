using System;
using System.IO;
using System.Net;
using System.Threading;
using SimpleJson;
using ZensaRix.Event;
using ZensaRix.NetWork;
using ZensaRix.Util;

/// <summary>
/// Asks the gate server over HTTP where the game server is. The gate's address is the setting
/// WELVAVEX_GATE (an environment variable), "host" or "host:port", the port 2099 when left out
/// (the gate's port in StageBoot's refund address); runs point it at 127.0.0.1. BeginHttp sends
/// GET http://host:port/gate on its own thread and the answer is read as
/// {"code":200,"gameServerIP":"127.0.0.1","gameServerPort":3010,"isClosed":0,"serverMsg":""}:
/// code OK makes the game server reachable (NetReachable), isClosed 1 means the service has
/// ended, serverMsg is the gate's notice (maintenance). The callback attached by
/// AttachOnGetHttpEndCb runs on the main loop (EventSystem.OnTick) once the answer is in or the
/// request failed.
/// </summary>
public class GateServerConnector
{
    public const string GATE_SETTING = "WELVAVEX_GATE";
    public const int GATE_DEFAULT_PORT = 2099;
    private const string HTTP_END_EVENT = "GateServerConnector.HttpEnd";
    private const int HTTP_TIMEOUT_MS = 4000;

    private static GateServerConnector instance = null;

    public string GateServerIP = string.Empty;
    public string _gameServerIP = string.Empty;
    public int _gameServerPort = 0;
    public string serverMsg = string.Empty;
    public bool isClosed = false;

    private bool reachable = false;
    private Void_Void onGetHttpEnd = null;

    public static GateServerConnector GetInstance()
    {
        if (instance == null)
        {
            instance = new GateServerConnector();
        }
        return instance;
    }

    public void AttachOnGetHttpEndCb(Void_Void cb)
    {
        onGetHttpEnd = cb;
    }

    public bool NetReachable()
    {
        return reachable;
    }

    public void BeginHttp()
    {
        EventSystem.Instance().UnregistEventListener(HTTP_END_EVENT, OnHttpEnd);
        EventSystem.Instance().RegistEventListener(HTTP_END_EVENT, OnHttpEnd);
        Thread thread = new Thread(GetHttp);
        thread.IsBackground = true;
        thread.Start();
    }

    private void GetHttp()
    {
        reachable = false;
        serverMsg = string.Empty;
        try
        {
            string gate = Environment.GetEnvironmentVariable(GATE_SETTING);
            if (string.IsNullOrEmpty(gate))
            {
                Logger.LogWarning("GateServerConnector: " + GATE_SETTING + " is not set");
            }
            else
            {
                int port = GATE_DEFAULT_PORT;
                int colon = gate.LastIndexOf(':');
                GateServerIP = gate;
                if (colon > 0)
                {
                    GateServerIP = gate.Substring(0, colon);
                    port = int.Parse(gate.Substring(colon + 1));
                }
                string url = "http://" + GateServerIP + ":" + port + "/gate";
                Logger.LogMsg("GetHttp:url " + url);
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                request.Timeout = HTTP_TIMEOUT_MS;
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                {
                    string text = reader.ReadToEnd();
                    Logger.LogMsg("http message: " + text);
                    JsonObject jo = SimpleJson.SimpleJson.DeserializeObject(text) as JsonObject;
                    if (jo.ContainsKey("serverMsg"))
                    {
                        serverMsg = jo["serverMsg"] as string;
                    }
                    if (jo.ContainsKey("isClosed"))
                    {
                        isClosed = (1 == Convert.ToInt32(jo["isClosed"]));
                    }
                    // the version server the login gate names, which VersChkr asks next
                    if (jo.ContainsKey("resServerUrl"))
                    {
                        ZensaRix.Res.ResDefine.GetInstance().RES_SERVER_URL_BY_LOGIN = jo["resServerUrl"] as string;
                    }
                    if (ErrorCode.OK == (ErrorCode)Convert.ToInt32(jo["code"]))
                    {
                        _gameServerIP = jo["gameServerIP"] as string;
                        _gameServerPort = Convert.ToInt32(jo["gameServerPort"]);
                        reachable = true;
                    }
                }
            }
        }
        catch (Exception e)
        {
            Logger.LogWarning("GateServerConnector: gate not reached: " + e.Message);
        }
        EventSystem.Instance().DispatchEvent(HTTP_END_EVENT);
    }

    private void OnHttpEnd(EventBase eb)
    {
        EventSystem.Instance().UnregistEventListener(HTTP_END_EVENT, OnHttpEnd);
        if (onGetHttpEnd != null)
        {
            onGetHttpEnd();
        }
    }
}
