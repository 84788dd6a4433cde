using UnityEngine;
using Welvavex.Mgr;
using Welvavex.Resource;
using Welvavex.Bin;
using sequence.script.editor;
using Welvavex.Logic.UI.Options;
using UnityEngine.UI;
using Welvavex.UILib.ObjectPool;

/// <summary>
/// This component is empty and adds no behaviour to its object.
/// </summary>
public class TVEResultLogicMono : MonoBehaviour
{

}
