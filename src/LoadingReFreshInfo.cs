/*
 * Fills a loading screen with a random tip text and a random hero portrait. RandomFresh runs both
 * steps. Once entry data has loaded, the portrait comes from the player's available cards of
 * card_type 1; otherwise a fixed icon path is used.
 */
using UnityEngine;
using Welvavex.Logic.UData;
using static ZensaRix.Db.all_cards_info;
using Welvavex.Logic.UI.Frame;
using System.Collections.Generic;
using ZensaRix.MLan;
using static ZensaRix.Db.role_info;

/// <summary>
/// 载入界面要刷新的信息类
/// </summary>
public class LoadingReFreshInfo : MonoBehaviour 
{
    public UILabel tipsContent;
    public UITextureWrap textureWrap;
    
    /// <summary>
    /// Inclusive range of text ids that a tip is drawn from.
    /// </summary>
    public int minIdx = 110001;
    public int maxIdx = 110048;

    string safeIcon = "UI/Textures/Potrait/Icon_S14_L.png";
    public void RandomFresh()
    {
        FreshTipsContent();
        FreshHeadTexture();
    }

    void FreshTipsContent()
    {
        if (null == tipsContent)
        {
            return;
        }

        // Random.Range on ints excludes its upper bound, hence maxIdx + 1; with the defaults, any
        // id from 110001 to 110048 can be picked.
        int tIndex = Random.Range(minIdx, maxIdx + 1);
        tipsContent.text = MLangMgr.Inst().GetText(tIndex);
       
    }

    void FreshHeadTexture()
    {
        if (null == textureWrap)
        {
            return;
        }

        // Fallback path, used until entry data has loaded or when no card qualifies.
        string x = this.safeIcon;
        if (LocalUserData.GetInstance().loadEntryDataFinishFlag)
        {
            List<all_cards_info_data> cList = new List<all_cards_info_data>();
            foreach ( var eD in LocalUserData.GetInstance().cardGet_CardId)
            {
                all_cards_info_data tData = eD.Value;
                // Only cards with card_type 1 and available 1 are candidates.
                if (1 == tData.card_type && 1 == tData.available)
                {
                    cList.Add(tData);
                }
            }
            ZensaRix.Util.Logger.Assert(null != cList && 0 < cList.Count, "LoadingReFreshInfo FreshHeadTexture query allCard Info Null!! ");
            if ( null != cList && 0 < cList.Count )
            {
                int index = Random.Range( 0,cList.Count );
                all_cards_info_data cData = cList[index];

                role_info_data tmpRoleInfo = Formula_cs.GetRoleInfo( cData.hero_id );
                x = UtilForFrame.GetRoleHeadIconByBasicAvatar( tmpRoleInfo.icon_name , UtilForFrame.EHeadIconSize.eLarge );
            }

        }
        textureWrap.isAsyncLoad = false;
        textureWrap.textureFileName = x;

    }

}
