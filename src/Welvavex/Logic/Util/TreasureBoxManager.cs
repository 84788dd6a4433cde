/*
 * Declares roulette event payloads: a roulette data snapshot, the roulette end, a price refresh
 * and a shop refresh. Event_RouletteEnd embeds an Event_GetRoletteData as its data, so that class
 * also serves as a plain container.
 */
using ZensaRix.NetWork;
using System.Collections.Generic;
using ZensaRix.Event;
using Welvavex.Logic.PlayerPackage;

namespace Welvavex.Logic.Util
{
    public class Event_GetRoletteData : EventDataBase
    {
        public const int EVENT_ID = 650;

        public playerRouletteInfo playerInfo = new playerRouletteInfo();
        public int score = 0;
        public List<rouletteAward> awardList = new List<rouletteAward>();
        public List<cellMap> limitList = new List<cellMap>();

        /// <summary>
        /// Keeps the field initializers, giving an empty info object, score 0 and empty lists.
        /// </summary>
        public Event_GetRoletteData()
            : base(EVENT_ID)
        {
        }

        /// <summary>
        /// Replaces the initial objects with the caller's references, so passing null leaves a
        /// field null and later changes to the lists show through.
        /// </summary>
        public Event_GetRoletteData(playerRouletteInfo info, int score, List<rouletteAward> awards, List<cellMap> limits)
            : base(EVENT_ID)
        {
            playerInfo = info;
            this.score = score;
            awardList = awards;
            limitList = limits;
        }
    }

    public class Event_RouletteEnd : EventDataBase
    {
        public const int EVENT_ID = 651;

        public int time = 0;
        public List<rouletteAward> awardList = new List<rouletteAward>();
        public Event_GetRoletteData rouletteData = new Event_GetRoletteData();
        public List<rouletteAward> items = new List<rouletteAward>();

        /// <summary>
        /// Every field initializer is overwritten here, so the freshly built defaults are discarded
        /// and null arguments are kept.
        /// </summary>
        public Event_RouletteEnd(int time, List<rouletteAward> awardList, Event_GetRoletteData rouletteData,
            List<rouletteAward> items)
            : base(EVENT_ID)
        {
            this.time = time;
            this.awardList = awardList;
            this.rouletteData = rouletteData;
            this.items = items;
        }
    }

    public class Event_RefreshRouPrice : EventDataBase
    {
        public const int EVENT_ID = 652;

        public int rid = 0;
        public int count = 0;
        public int refreshCount = 0;

        public Event_RefreshRouPrice(int rid, int count, int refreshCount)
            : base(EVENT_ID)
        {
            this.rid = rid;
            this.count = count;
            this.refreshCount = refreshCount;
        }
    }

    public class Event_RefreshRouletteShop : EventDataBase
    {
        public const int EVENT_ID = 653;

        public int type = 0;
        public int nextRefreshClock = 0;
        public List<serverShopList> shopList = new List<serverShopList>();
        public List<cellMap> lefts = new List<cellMap>();
        public List<cellMap> boughts = new List<cellMap>();

        /// <summary>
        /// nextRefreshClock comes last among the parameters though it is declared second; lefts and
        /// boughts are stored by reference.
        /// </summary>
        public Event_RefreshRouletteShop(int type, List<serverShopList> shopList, List<cellMap> lefts, List<cellMap> boughts, int nextRefreshClock)
            : base(EVENT_ID)
        {
            this.type = type;
            this.shopList = shopList;
            this.lefts = lefts;
            this.boughts = boughts;
            this.nextRefreshClock = nextRefreshClock;
        }
    }
}
