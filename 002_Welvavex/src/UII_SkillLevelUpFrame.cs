using UnityEngine;
using Welvavex.Mgr;
using Welvavex.Resource;
using Welvavex.Config;
using Welvavex.Net;
using Welvavex.Logic.UData;
using Welvavex.Logic.GameData;
using Welvavex.Logic.UI;
using Welvavex.Bin;

/// <summary>
/// Both references stay null unless they are set in the prefab or scene.
/// </summary>
public class UII_SkillLevelUpFrame : MonoBehaviour 
{
    public UILabel      money;
    public UIGrid       grid;
}
