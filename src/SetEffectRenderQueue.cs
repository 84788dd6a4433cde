/*
 * Sets the render queue of this object's renderer material once, at Start, using the first
 * renderer found among ParticleSystemRenderer, legacy ParticleRenderer and MeshRenderer.
 */
using UnityEngine;

public class SetEffectRenderQueue : MonoBehaviour
{

        public int renderQueue = 2800;
        void Start()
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
                if (renderer != null && renderer.sharedMaterial != null)
                {
                        // Writing sharedMaterial changes the queue for every renderer that uses
                        // this material, not just this one.
                        renderer.sharedMaterial.renderQueue = renderQueue;
                }
        }
}
