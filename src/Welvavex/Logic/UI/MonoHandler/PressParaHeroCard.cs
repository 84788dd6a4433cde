/*
 * Hero card press payload, tagged eIDTypeHeroCard, carrying a row from the all_cards_info table.
 */
using static ZensaRix.Db.all_cards_info;

namespace Welvavex.Logic.UI.MonoHandler
{
    //发给英雄商店 看介绍英雄
    //发给 英雄UI 界面弹框 看介绍英雄
    public class PressParaHeroCard : PressParaCard
    {
        public all_cards_info_data _data;

        public PressParaHeroCard(){
            item_type = UData.EIDType.eIDTypeHeroCard;
        }
    }
}
