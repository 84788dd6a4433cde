using UnityEngine;
using ZensaRix.Util;
using Welvavex.Logic.Inter;
using ZensaRix.Utils;
using UnityEngine.UI;
using ZensaRix.MLan;
using Welvavex.Logic.Factory;
using ZensaRix.DATA;
using ZensaRix.NetWork;
using ZensaRix.HttpWWW;
using ZensaRix.Db;
using Welvavex.Game.Event.Extend;
using ZensaRix.Event;
using uSequencer;
using UnityEngine.EventSystems;
using ZensaRix.UnityDeviceID;
using ZensaRix.Time;
using UnityEngine.SceneManagement;
using Welvavex.Logic.UData;
using Welvavex.Logic.UData.GActData;
using s2c_socket;
using Welvavex.Logic.Security;
using csd_socket;
using Game.Logic.Tools;

namespace Welvavex.Logic.UData
{
    public class IndulgeFactory
    {
        public IndulgeFactory()
        {

        }
        /// <summary>
        /// Hands back the shared Indulge instance through the Iindulge interface.
        /// </summary>
        public static Iindulge GetInstance()
        {
            return Indulge.GetInstance();
        }
    }
}
