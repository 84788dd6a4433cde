/*
 * Lazily builds a single shared advertising tracker: the first GetInstance call creates an AdGroup
 * holding a Partytrack tracker and then a Chartboost tracker, and every later call returns that
 * same group.
 */
using UnityEngine;
using ZensaRix.Adver;

namespace ZensaRix.Ad
{
    public class AdvertiseFactory
    {
        static ZensaRix.Adver.Advertise instance;
        public AdvertiseFactory()
        {

        }
        public static ZensaRix.Adver.Advertise GetInstance()
        {
            if (instance == null)
            {
                AdverSDK.AdGroup adgroup = new ZensaRix.AdverSDK.AdGroup();
                adgroup.AddAdvertise(new ZensaRix.AdverSDK.AdPartytrack());
                adgroup.AddAdvertise(new ZensaRix.AdverSDK.AdChartboost());
                instance = adgroup;
            }
            return instance;
        }

    }
}
