using UnityEngine;

/// <summary>
/// UILabel组合器,模板
/// </summary>
public class UILabelTemplate : MonoBehaviour {
}
