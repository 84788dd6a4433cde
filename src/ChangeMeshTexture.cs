using UnityEngine;

/// <summary>
/// On a home building's mesh: shows the texture of the colour StageHome asks for, one texture
/// per EBuildColor value.
/// </summary>
public class ChangeMeshTexture : MonoBehaviour
{
    public Texture[] textures;

    public void ChangeColor(int color)
    {
        Renderer r = GetComponent<Renderer>();
        if (null != r && null != textures && color >= 0 && color < textures.Length)
        {
            r.material.mainTexture = textures[color];
        }
    }
}
