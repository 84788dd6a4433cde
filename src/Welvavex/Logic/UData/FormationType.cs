using ZensaRix.NetWork;

namespace Welvavex.Logic.UData
{
    /// <summary>
    /// Callback type used by IErrorCodeMgr.Register.
    /// </summary>
    public delegate void ErrorCodeCB( ErrorCodeParam param );

    /// <summary>
    /// Values 12 to 19 are unused. The reserve teams are 20 to 22, and eMax is 23.
    /// </summary>
    public enum FormationType
    {
        //阵容类型，服务器可支持多个、客户端必须支持以下类型
        ePveAct = 1,    //pve战斗
        ePveDef = 2,    //pve防御

        eArenaAct = 3,  //竞技场战斗
        eArenaDef = 4,  //竞技场防御

        ePvpAct = 5,    //pvp战斗
        ePvpDef = 6,    //pvp防御
        eGold = 7,      //金币副本
        eExp = 8,       //英雄碎片副本
        eWorldBoss = 9,  //世界boss
        eDott = 10,      //探宝
        eArrival = 11,   //神魔竞技场

        ePreOne = 20,    //预备队伍1
        ePreTwo = 21,    //预备队伍2
        ePreThree = 22,  //预备队伍3
        eMax
    }
}
