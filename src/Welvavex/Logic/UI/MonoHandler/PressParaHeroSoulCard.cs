/*
 * Uses the same all_cards_info row as PressParaHeroCard but tags itself eIDTypeHeroSoulCard.
 */
using static ZensaRix.Db.all_cards_info;

namespace Welvavex.Logic.UI.MonoHandler
{
    //发给英雄商店 看介绍英雄
    //发给 英雄UI 界面弹框 看介绍英雄
    public class PressParaHeroSoulCard : PressParaCard
    {
        public all_cards_info_data _data;

        public PressParaHeroSoulCard(){
            item_type = UData.EIDType.eIDTypeHeroSoulCard;
        }
    }
}
