using System.Collections.Generic;
using ZensaRix.NetWork;

namespace Welvavex.Logic.UData
{
    /// <summary>
    /// One game notice as the notice screen lists it; dataIndex is its place in the list, set
    /// by the screen.
    /// </summary>
    public class GameAnnounItemData : GridContentUserData
    {
        public int dataIndex = 0;
        private notice data;

        public GameAnnounItemData(notice aData)
        {
            data = aData;
        }

        public string GetTitle() { return data.title; }
        public string GetTitleUrl() { return data.titleUrl; }
        public string GetContent() { return data.content; }
        public string GetContentUrl() { return data.contentUrl; }

        public string GetServerTime()
        {
            return LocalUserData.GetInstance().serverTime;
        }
    }

    /// <summary>
    /// The game notices, as last sent by the server (the sysNotice reply or push); each update
    /// replaces the list.
    /// </summary>
    public class GameNoticeData
    {
        private static GameNoticeData inst = null;

        public static GameNoticeData GetInstance()
        {
            if (null == inst)
            {
                inst = new GameNoticeData();
            }
            return inst;
        }

        private List<GameAnnounItemData> listData = new List<GameAnnounItemData>();

        public void SetNotices(List<notice> notices)
        {
            listData.Clear();
            if (null == notices)
                return;
            foreach (notice n in notices)
            {
                if (null != n)
                    listData.Add(new GameAnnounItemData(n));
            }
        }

        public void NetUpdate(List<notice> notices)
        {
            SetNotices(notices);
        }

        public List<GameAnnounItemData> GetListData()
        {
            return listData;
        }

        public bool HasNoticeData()
        {
            return listData.Count > 0;
        }

        public void ShutDown()
        {
            listData.Clear();
        }
    }
}
