using UnityEngine;

/// <summary>
/// Hands a feature icon the two atlases its sprite may come from: the unlock atlas first, the
/// home menu atlas when the sprite is not there.
/// </summary>
public class AtlasMono : MonoBehaviour
{
    public UIAtlas UnlockUI;
    public UIAtlas HomeMenuUI;
}
