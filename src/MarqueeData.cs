using System.Collections.Generic;
using System.Linq;
using Welvavex.Logic.UData;
using ZensaRix.Db;
using ZensaRix.MLan;

/// <summary>
/// One marquee message: its text, its priority (higher first) and how many more times it runs.
/// </summary>
public class MarqueeMesData
{
    public string Message;
    public int priority;
    public int num;
}

/// <summary>
/// The marquee messages (broadcast_info) that run on the home and map screens. StartMarquee
/// (when the server's game config arrives) takes the open rows whose level range holds the
/// player's level, with that range's priority; GetCurrLiveMes gives the one to show next, and
/// PlayFinish counts a run, dropping the message after its num runs.
/// </summary>
public class MarqueeData
{
    private static MarqueeData inst = null;

    public static MarqueeData GetInstance()
    {
        if (null == inst)
        {
            inst = new MarqueeData();
        }
        return inst;
    }

    private List<MarqueeMesData> liveMes = new List<MarqueeMesData>();

    public void StartMarquee()
    {
        liveMes.Clear();
        int lv = LocalUserData.GetInstance().userListData.level;
        foreach (broadcast_info.broadcast_info_data row in broadcast_info.dataList)
        {
            if (1 != row.open || 0 >= row.num)
                continue;
            int priority;
            if (row.LV1_min <= lv && lv <= row.LV1_max)
                priority = row.priority1;
            else if (row.LV2_min <= lv && lv <= row.LV2_max)
                priority = row.priority2;
            else
                continue;
            MarqueeMesData mes = new MarqueeMesData();
            mes.Message = MLangMgr.Inst().GetText(row.messag_id);
            mes.priority = priority;
            mes.num = row.num;
            liveMes.Add(mes);
        }
        // OrderByDescending is stable: equal priorities keep the table's order.
        liveMes = liveMes.OrderByDescending(m => m.priority).ToList();
    }

    public MarqueeMesData GetCurrLiveMes()
    {
        return liveMes.Count > 0 ? liveMes[0] : null;
    }

    public void PlayFinish(MarqueeMesData mes)
    {
        if (null == mes)
            return;
        mes.num--;
        if (0 >= mes.num)
            liveMes.Remove(mes);
    }

    public void Shutdown()
    {
        liveMes.Clear();
    }
}
