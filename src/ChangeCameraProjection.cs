/*
 * Unity component exposing an OnClick handler that performs no action.
 */
using UnityEngine;

public class ChangeCameraProjection : MonoBehaviour
{
    private void OnClick()
    {
    }
}
