/*
 * Works out where a team member should stand in a formation, for either attacking or moving. The
 * first call to GetPosInForm picks the formation root that matches the role's brain type from the
 * parallel brainTypes and rootTrans lists, destroys the other roots, and caches that root's
 * "attack" and "move" children. Every later call reads the world position of a child of the cached
 * root. Whenever a position can't be resolved, Vector3.up is returned as a fallback.
 */
using UnityEngine;
using System.Collections.Generic;
using Welvavex.Logic.UData;
using Welvavex.Logic.Role;
using Welvavex.Logic.BattleTeam;
using ZensaRix.Util;
using Welvavex.Logic.Role.CoDef;

public class TeamFormMono : MonoBehaviour
{
    /// <summary>
    /// Parallel to rootTrans: the brain type at index k selects the formation root at the same
    /// index.
    /// </summary>
    public List<EBrainType> brainTypes;
    public List<Transform> rootTrans;
    private Transform memRootTran_move;
    private Transform memRootTran_attack;


    private Vector3[] forms;
    public EBrainType curBrainType;

    /// <summary>
    /// The roleType passed on the first call fixes the formation for this component's lifetime,
    /// because rootTrans is cleared right after setup and later calls skip it.
    /// </summary>
    public Vector3 GetPosInForm(int i, int roleType, ETeamFormType actionType)
    {
        if (null != rootTrans)
        {
            InitMemRootTran(roleType);
            rootTrans = null;
        }

        // Slot 0 and negative slots get the fallback, so slot indices from 1 map straight to child
        // i of the chosen root.
        if (0 >= i)
        {
            return Vector3.up;
        }

        switch (actionType)
        {
            case ETeamFormType.eAttack:
                {
                    return GetChildPos(memRootTran_attack, i);
                }
            case ETeamFormType.eMove:
                {
                    return GetChildPos(memRootTran_move, i);
                }
            default:
                {
                    break;
                }
        }

        return Vector3.up;
    }


    private void Start()
    {

    }
    /// <summary>
    /// Finds the role's brain type through Formula_cs and stores it in curBrainType. If brainTypes
    /// has no matching entry, every root is destroyed and both cached roots stay null, so all later
    /// positions come back as Vector3.up.
    /// </summary>
    private void InitMemRootTran(int roleType)
    {
        var roleCfg = Formula_cs.GetRoleInfo(roleType);
        var tempBrainType = (EBrainType)roleCfg.brain_type;
        curBrainType = tempBrainType;
        Transform memBrainTypeTran = null;
        if (brainTypes.Contains(tempBrainType))
        {
            int tempIndex = brainTypes.IndexOf(tempBrainType);
            memBrainTypeTran = rootTrans[tempIndex];
        }

        // The loop runs over brainTypes.Count but indexes rootTrans, so rootTrans must hold at
        // least as many entries as brainTypes.
        for (int i = 0, length=brainTypes.Count; i < length; i++)
        {
            if (null != rootTrans[i] && memBrainTypeTran != rootTrans[i])
            {
                GameObject.Destroy(rootTrans[i].gameObject);
            }
        }

        if (null == memBrainTypeTran)
        {
            return;
        }

        //attack
        memRootTran_attack = memBrainTypeTran.FindChild("attack");
        memRootTran_move = memBrainTypeTran.FindChild("move");
        if (null == memRootTran_attack)
        {
            Logger.LogWarning(" memRootTran_attack is null! ");
        }
        if (null == memRootTran_move)
        {
            Logger.LogWarning(" memRootTran_move is null! ");
        }

    }

    /// <summary>
    /// Returns the fallback for a null root or when i is past the last child; for example, with 4
    /// children, i = 4 returns Vector3.up.
    /// </summary>
    private Vector3 GetChildPos(Transform tran, int i)
    {
        if (null == tran || i >= tran.childCount)
        {
            return Vector3.up;
        }

        return tran.GetChild(i).position;
    }

}
