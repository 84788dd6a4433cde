/*
 * Data record pairing a role type string and group id with formation positions.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Welvavex.Logic.BattleTeam.Imple
{
    public class TFormData
    {
        public String strRoleType;
        public int grpId;
        public List<Vector3> formPos;
    }
    
}
