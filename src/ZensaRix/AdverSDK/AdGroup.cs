/*
 * Fans calls out to a list of trackers. Start and SendMessage forward to each added tracker in the
 * order AddAdvertise received them, and Shutdown only empties the list.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// AdGroup 简介：
/// 广告组。担任一个向广告管理类提供一个广告的功能并结合多个广告信息进行管理的角色
/// </summary>
namespace ZensaRix.AdverSDK
{
    public class AdGroup : ZensaRix.Adver.Advertise
    {
        private List<ZensaRix.Adver.Advertise> Ads = new List<ZensaRix.Adver.Advertise>();
        public AdGroup()
        {

        }
        public void Start()
        {
            for (int i = 0; i < Ads.Count; i++)
            {
                Ads[i].Start();
            }
        }
        public void Shutdown()
        {
            // Clears the list without calling each tracker's Shutdown, so after this SendMessage
            // reaches no tracker until new ones are added.
            Ads.Clear();
        }
        public void SendMessage(string product_id)
        {
            for (int i = 0; i < Ads.Count; i++)
            {
                Ads[i].SendMessage(product_id);
            }
        }
        public void AddAdvertise(ZensaRix.Adver.Advertise ad)
        {
            Ads.Add(ad);
        }
    }
}
