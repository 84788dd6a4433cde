/// <summary>
/// Empty MonoBehaviour type that declares no fields or methods of its own.
/// </summary>
public class EffectBase : UnityEngine.MonoBehaviour
{

}
