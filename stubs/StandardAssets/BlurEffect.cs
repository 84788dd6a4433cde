// Stand-in for Unity's Standard Assets image effect BlurEffect: there is no renderer, so it keeps its values.
using UnityEngine;

public class BlurEffect : MonoBehaviour
{
    public Shader blurShader;
}
