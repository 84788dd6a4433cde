using System.Collections.Generic;
using ZensaRix.NetWork;

namespace Welvavex.Logic.UData
{
    /// <summary>
    /// The game servers the login replies list, and the one chosen to enter. Until the player
    /// picks one, the first listed server is the current one.
    /// </summary>
    public class ServerData
    {
        /// <summary>What the login frame shows: new account (quick start, account) or ready to enter.</summary>
        public enum EState
        {
            eCreateNewAccount,
            eReadyEnterGame,
        }

        private static ServerData instance;
        private List<serverStatus> servers = new List<serverStatus>();

        public int currentServerId;

        public static ServerData GetInstance()
        {
            if (null == instance)
            {
                instance = new ServerData();
            }
            return instance;
        }

        /// <summary>A server already known is replaced by the newer entry, in its place.</summary>
        public void AddServerInfo(List<serverStatus> list)
        {
            if (null == list)
            {
                return;
            }
            foreach (serverStatus s in list)
            {
                int at = servers.FindIndex(o => o.server_id == s.server_id);
                if (at >= 0)
                    servers[at] = s;
                else
                    servers.Add(s);
            }
            if (null == GetServerData(currentServerId) && null != FirstServerName)
            {
                currentServerId = FirstServerName.server_id;
            }
        }

        public serverStatus GetServerData(int serverId)
        {
            return servers.Find(o => o.server_id == serverId);
        }

        public List<serverStatus> GetServerData()
        {
            return servers;
        }

        public int GetServerCount()
        {
            return servers.Count;
        }

        public serverStatus FirstServerName
        {
            get { return servers.Count > 0 ? servers[0] : null; }
        }

        /// <summary>The account frame belongs to the new-account view only.</summary>
        public bool IsShowLogin(EState state)
        {
            return EState.eCreateNewAccount == state;
        }
    }
}
