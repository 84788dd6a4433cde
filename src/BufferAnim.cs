using UnityEngine;

/// <summary>
/// A buff sign on a legion flag; Show switches it on or off.
/// </summary>
public class BufferAnim : MonoBehaviour
{
    public void Show(bool show)
    {
        gameObject.SetActive(show);
    }
}
