using UnityEngine;

/// <summary>
/// GameObject helpers for putting models and effects onto a frame's UI layer. The render queue
/// is the one SetRenderQueue uses by default, which draws above the UI.
/// </summary>
public static class GameObjectExtension
{
    const int RENDER_QUEUE_ABOVE_UI = 3100;

    public static void SetLayerRecursively(this GameObject go, int layer)
    {
        go.layer = layer;
        foreach (Transform child in go.transform)
        {
            SetLayerRecursively(child.gameObject, layer);
        }
    }

    public static void SetRedererQRecursively(this GameObject go)
    {
        foreach (Renderer renderer in go.GetComponentsInChildren<Renderer>(true))
        {
            if (null != renderer.sharedMaterial)
            {
                renderer.sharedMaterial.renderQueue = RENDER_QUEUE_ABOVE_UI;
            }
        }
    }

    public static void SetRedererQAndLayer(this GameObject go, int layer)
    {
        SetLayerRecursively(go, layer);
        SetRedererQRecursively(go);
    }
}
