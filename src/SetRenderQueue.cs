/*
 * At Start, gives the shared material of the first ParticleSystemRenderer, ParticleRenderer or
 * MeshRenderer found on this object the configured renderQueue, 3100 by default.
 */
using UnityEngine;

public class SetRenderQueue : MonoBehaviour
{
        public int renderQueue = 3100;
        void Start()
        {
                SetMyRenderQueue();
        }

        private void SetMyRenderQueue()
        {
                Renderer renderer = gameObject.GetComponent<ParticleSystemRenderer>();
                if (renderer == null)
                {
                        renderer = gameObject.GetComponent<ParticleRenderer>();
                }
                if (renderer == null)
                {
                        renderer = gameObject.GetComponent<MeshRenderer>();
                }
                // Objects with no matching renderer, or with no material on it, are left
                // unchanged.
                if (renderer != null && renderer.sharedMaterial != null)
                {
                        // Changes the shared material, so every object using it moves to this
                        // queue.
                        renderer.sharedMaterial.renderQueue = renderQueue;
                }
        }
}
