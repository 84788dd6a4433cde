using UnityEngine;

/// <summary>
/// The gank effect goes back to its pool by itself lifeTime seconds after it is enabled.
/// </summary>
public class AutoDespawnGankEffect : MonoBehaviour
{
    public float lifeTime = 1.5f;
    private float startTime;

    void OnEnable()
    {
        startTime = Time.time;
    }

    void Update()
    {
        if (Time.time - startTime < lifeTime)
        {
            return;
        }
        ZensaRix.Res.Nest.GetInstance().Despawn(gameObject);
    }
}
