/*
 * A plain holder whose public fields callers fill from separate tables: the hero and army role
 * rows, plus the card, card grade, card list, hero level and building rows. Nothing here loads or
 * checks them.
 */
using static ZensaRix.Db.card_info;
using static ZensaRix.Db.role_info;
using static ZensaRix.Db.role_level_info;

namespace Welvavex.Logic.UData
{
    /// <summary>
    /// Groups the table rows that describe one role; page and ringpage stay -1 until assigned.
    /// </summary>
    public class RoleData
    {
		public role_info_data roleHeroInfo;
		public role_info_data roleArmyInfo;
		public ZensaRix.Db.card_grade_info.card_grade_info_data cardGradeInfo;
        public ZensaRix.Db.card_info.card_info_data       cardInfoData;
        public ZensaRix.Db.card_list.card_list_data       cardListData;
        public ZensaRix.Db.role_level_info.role_level_info_data roleHeroLvData;
        public ZensaRix.Db.building_info.building_info_data buildingInfoData;

		public int ringpage = -1;
		
		private int mpage = -1;
		/// <summary>
		/// page wraps mpage with no checks, so any value, including -1, is stored exactly as given.
		/// </summary>
		public int page
		{
			get
			{
				return mpage;
			}
			set
			{
				mpage = value;
			}
		}

    }    
}
