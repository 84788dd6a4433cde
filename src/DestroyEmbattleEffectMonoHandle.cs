/*
 * Destroys its own game object once over one second of frame time has accumulated.
 */
using UnityEngine;

public class DestroyEmbattleEffectMonoHandle : MonoBehaviour {

    private float time;

    void Update()
    {
        time += Time.deltaTime;
        if (time > 1)
        {
            Destroy(gameObject);
        }
    }
}
