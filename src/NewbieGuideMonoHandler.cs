/*
 * Registers the BoxCollider on this GameObject in the shared NewbieCommon.boxColliderDic under
 * eNewbieColliderID. Its starting enabled state is the guide manager's default, forced on when the
 * id matches the manager's special collider id. NewbiePlaceholder is an empty marker component
 * that StepCommon's Wait predicates count to tell when a list grid has filled.
 */
using UnityEngine;
using ZensaRix.UI;
using Welvavex.Logic.UI.Frame;
using ZensaRix.Res;
using ZensaRix.Util;
using Welvavex.Logic.Role;
using Welvavex.Logic.Audio;
using System.Collections.Generic;
using Welvavex.Logic.UData;
using Welvavex.Logic.CoDef;
using ZensaRix.Db;
using Welvavex.Logic.NewbieGuide;


public class NewbieGuideMonoHandler : MonoBehaviour
{
	public ENewbieColliderID eNewbieColliderID;
	BoxCollider box;
	void Awake ()
    {
        box = this.gameObject.GetComponent<BoxCollider>();
        if (null == box)
        {
            // Without a BoxCollider nothing is registered and the id keeps any earlier entry.
            return;
        }
        box.enabled = NewbieGuideStepMgr.GetInstance().GetColliderDefaultState();
        if (this.eNewbieColliderID == NewbieGuideStepMgr.GetInstance().GetSpecColliderId())
        {
            box.enabled = true;
        }
        if (NewbieCommon.boxColliderDic.ContainsKey(this.eNewbieColliderID))
        {
            // An id that is already present is overwritten, so the collider from the latest Awake
            // wins.
            NewbieCommon.boxColliderDic[this.eNewbieColliderID] = null;
            NewbieCommon.boxColliderDic[this.eNewbieColliderID] = box;
        }
        else
        {
            NewbieCommon.boxColliderDic.Add(this.eNewbieColliderID, box);
        }
    }

	void Start ()
    {

    }

	void Update ()
    {

    }

	void Destroy()
	{
		if(NewbieCommon.boxColliderDic.ContainsKey(this.eNewbieColliderID))
		{
			NewbieCommon.boxColliderDic.Remove(this.eNewbieColliderID);
		}
	}
}


public class NewbiePlaceholder:MonoBehaviour
{
	public NewbiePlaceholder()
	{
	}
}
