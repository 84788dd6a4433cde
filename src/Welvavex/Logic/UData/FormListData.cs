/*
 * Three holders that pair table rows. FormListData pairs a form row with its card row.
 * PvpFormListData pairs a PVP form row with its PVP card row. PveFormInfoData pairs a PVE form row
 * with its hero and army role rows. The fields spell out the full nested type names, even though
 * the using static lines import the table types.
 */
using static ZensaRix.Db.form_list;
using static ZensaRix.Db.card_list;
using static ZensaRix.Db.pve_form_list;
using static ZensaRix.Db.role_info;
using static ZensaRix.Db.pvp_form_list;
using static ZensaRix.Db.pvp_card_list;

namespace Welvavex.Logic.UData
{
    public class FormListData
    {
        public ZensaRix.Db.form_list.form_list_data formListData;
        public ZensaRix.Db.card_list.card_list_data cardListData;
    }

    public class PvpFormListData
    {
        public ZensaRix.Db.pvp_form_list.pvp_form_list_data formListData;
        public ZensaRix.Db.pvp_card_list.pvp_card_list_data cardListData;
    }

    public class PveFormInfoData
	{
		public ZensaRix.Db.pve_form_list.pve_form_list_data pveFormInfoData;
		public ZensaRix.Db.role_info.role_info_data heroInfo;
		public ZensaRix.Db.role_info.role_info_data armyInfo;
	}
}
