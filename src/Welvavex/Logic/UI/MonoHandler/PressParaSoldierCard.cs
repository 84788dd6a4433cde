/*
 * Soldier card press payload, tagged eIDTypeSoldierCard, with an all_cards_info row plus the
 * isEnemy flag.
 */
using static ZensaRix.Db.all_cards_info;

namespace Welvavex.Logic.UI.MonoHandler
{
    //发给英雄商店 看介绍士兵
    //发给 士兵UI 界面弹框 看介绍士兵
    public class PressParaSoldierCard : PressParaCard
    {
        public all_cards_info_data _data;

        //卡牌来源是否是敌方
        public bool isEnemy;

        public PressParaSoldierCard(){
            item_type = UData.EIDType.eIDTypeSoldierCard;
        }
    }
}
