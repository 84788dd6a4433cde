// Stand-in for the two enums of the game's Pomelo client that nothing in the first commit declares,
// written from their users (PomeloClient.cs, SocketClientImplWithPomelo.cs, SocketClient.state):
// the socket's connect state and why the client was disposed. eReceiveNothing is set by the
// heartbeat (Protocol.cs) when the server has sent nothing for three intervals.
namespace Pomelo.DotNetClient
{
    public enum ConnectState
    {
        eUnConnect,
        eConnecting,
        eConectFailure
    }

    public enum EDisposeType
    {
        eLogout,
        eReceiveNothing
    }
}
