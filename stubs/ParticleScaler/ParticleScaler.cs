// Stand-in for Particle Scaler (Asset Store plug-in that rescales particle systems): there are no particles, so it keeps its values and UpdateNow does nothing.
using UnityEngine;

public class ParticleScaler : MonoBehaviour
{
    public float particleScale = 1f;
    public bool alsoScaleGameobject;

    public void UpdateNow() { }
}
