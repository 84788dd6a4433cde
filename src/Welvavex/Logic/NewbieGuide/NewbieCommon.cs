/*
 * Static state shared across the newbie guide: a collider registry keyed by ENewbieColliderID,
 * filled in NewbieGuideMonoHandler.Awake, and a touch-forbid flag that starts false.
 */
using UnityEngine;
using ZensaRix.Util;
using Welvavex.Logic.UData;
using System.Collections.Generic;
namespace Welvavex.Logic.NewbieGuide
{
	public class NewbieCommon
	{
		public NewbieCommon ()
		{
		}
        public static Dictionary<ENewbieColliderID, BoxCollider> boxColliderDic = new Dictionary<ENewbieColliderID, BoxCollider>();
        public static bool FORBID_TOUCH_LEVEL = false;
    }
}
