/*
 * Static accessor that returns whatever Indulge.GetInstance supplies, typed as Iindulge; creating
 * an IndulgeFactory does nothing.
 */
using UnityEngine;
using ZensaRix.Util;
using UnityEngine.UI;
using ZensaRix.MLan;
using ZensaRix.NetWork;
using ZensaRix.Db;
using Welvavex.Game.Event.Extend;
using ZensaRix.Event;
using ZensaRix.Time;
using Welvavex.Logic.UData;
using Welvavex.Logic.UData.GActData;

namespace Welvavex.Logic.UData
{
    public class IndulgeFactory
    {
        public IndulgeFactory()
        {

        }
        public static Iindulge GetInstance()
        {
            return Indulge.GetInstance();
        }
    }
}
