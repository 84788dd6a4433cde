/*
 * Pushes colour, specular, shininess and rim values into this object's material each time it is
 * about to be rendered, in edit mode too. Start picks the material and caches the shader property
 * ids. OnWillRenderObject writes the public fields through those ids, so animating the fields
 * changes the look on every render. OnEnable rewinds the default animation clip.
 */
using UnityEngine;

[ExecuteInEditMode]
public class TextureColorMultiplier : MonoBehaviour
{
        public Vector4 rgbaMultiplier = new Vector4(1.0f, 1.0f, 1.0f, 1.0f); // use w to control _RimPower

        public Vector4 mainColor = new Vector4(1.0f, 1.0f, 1.0f, 1.0f);
        public Vector4 specularColor = new Vector4(1.0f, 1.0f, 1.0f, 1.0f);
        public float shininess = 1.0f;

        int id_Color;
        int id_SpecColor;
        int id_Shininess;
        int id_RimColor;
        int id_RimPower;

        Material material;

        // Use this for initialization
        void Start()
        {
                if (null == renderer)
                {
                        return;
                }

                // In the editor the shared material asset is edited directly; in play mode
                // renderer.material gives this renderer its own copy, so other objects sharing the
                // material are unaffected.
                material = !Application.isPlaying ? renderer.sharedMaterial : renderer.material;

                id_Color = Shader.PropertyToID("_Color");
                id_SpecColor = Shader.PropertyToID("_SpecColor");
                id_Shininess = Shader.PropertyToID("_Shininess");
                id_RimColor = Shader.PropertyToID("_RimColor");
                id_RimPower = Shader.PropertyToID("_RimPower");
        }

        void OnEnable()
        {
                Animation animComp = transform.GetComponent<Animation>();
                if (null == animComp)
                {
                        return;
                }
                if (null == animComp.clip)
                {
                        return;
                }
                // Rewinds the default clip to its start each time the object is enabled.
                animComp[animComp.clip.name].time = 0;
        }

        void OnWillRenderObject()
        {
                // material is null when Start found no renderer, which makes rendering updates a
                // no-op.
                if (null == material)
                {
                        return;
                }

                material.SetVector(id_Color, mainColor);
                material.SetVector(id_SpecColor, specularColor);
                material.SetFloat(id_Shininess, shininess);

                material.SetVector(id_RimColor, rgbaMultiplier);

                // Set only 'w' part to control final rimpower
                material.SetFloat(id_RimPower, rgbaMultiplier.w);
        }
}
