using UnityEngine;

/// <summary>
/// A yes/no set on a prefab; a skill effect with value false stays in world space instead of
/// following its target.
/// </summary>
public class BooleanValueComp : MonoBehaviour
{
    public bool value = true;
}
