/*
 * Star-raising role frame; its constructor only sets freshSoldierPlus to true, and all other
 * behaviour is left to RoleAttribBaseFrame.
 */
using ZensaRix.UI;
using ZensaRix.NetWork;
using Welvavex.Logic.UData;
using UnityEngine;
using ZensaRix.Event;
using ZensaRix.Plat;
using ZensaRix.MLan;
using Welvavex.Logic.Util;

namespace Welvavex.Logic.UI.Frame
{
    /// <summary>
    ///  武将升星界面
    /// </summary>
    public class AddStarFrame : RoleAttribBaseFrame
    {
        public AddStarFrame(int id)
            : base(id)
        {
            //是否有加士兵 
            freshSoldierPlus = true;

        }
    }
}
