using System.Collections.Generic;
using UnityEngine;
using ZensaRix.Db;
using ZensaRix.MLan;
using Welvavex.Logic.UData;

namespace Welvavex.Logic.UI.Frame
{
    /// <summary>
    /// The gacha's hero list: GachaFrame fills LocalUserData.gachaHeroIdList from the server before
    /// it opens the screen; back closes it.
    /// </summary>
    public class GachaHeroInfoFrame : CommonFrame
    {
        public GachaHeroInfoFrame(int id) : base(id)
        {
            this.prefabPath = "UI/Prefab/Layer_Background/GachaHeroInfo.prefab";
        }

        public override void OnActive()
        {
            base.OnActive();
            ShowHeroes();
        }

        /// <summary>
        /// One hero card and name per card id (all_cards_info's card_id), on Hero1 on.
        /// </summary>
        private void ShowHeroes()
        {
            GameObject go = GetRoot();
            if (null == go)
            {
                return;
            }
            List<int> ids = LocalUserData.GetInstance().gachaHeroIdList;
            for (int i = 0; i < ids.Count; i++)
            {
                all_cards_info.all_cards_info_data data = Formula_cs.GetAllCardsInfoByIdFromDB(ids[i]);
                Transform slot = go.transform.Find("HeroList/Grid/Hero" + (i + 1));
                if (null == slot)
                {
                    return;
                }
                Transform cardRoot = slot.Find("Card");
                for (int c = cardRoot.childCount - 1; c >= 0; c--)
                {
                    GameObject.Destroy(cardRoot.GetChild(c).gameObject);
                }
                UICommonUtil.MakeHeroCard(data, cardRoot.gameObject);
                slot.Find("name").gameObject.GetComponent<UILabel>().text = MLangMgr.Inst().GetText(Formula_cs.GetRoleInfo(data.hero_id).role_name);
            }
        }
    }
}
