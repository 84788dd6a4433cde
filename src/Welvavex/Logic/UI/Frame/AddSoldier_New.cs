/*
 * Role attribute frame variant whose constructor only turns freshSoldierPlus off.
 */
using UnityEngine;
namespace Welvavex.Logic.UI.Frame
{
    public class AddSoldier_New : RoleAttribBaseFrame
    {
        public AddSoldier_New(int id) :
            base(id)
        {
            freshSoldierPlus = false;
        }
    }
}
