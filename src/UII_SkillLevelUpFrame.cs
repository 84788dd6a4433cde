/*
 * A Unity component that holds inspector-assigned references to a money label and a grid.
 */
using UnityEngine;
using Welvavex.Logic.UData;
using Welvavex.Logic.UI;

public class UII_SkillLevelUpFrame : MonoBehaviour 
{
    public UILabel      money;
    public UIGrid       grid;
}
