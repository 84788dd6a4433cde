/*
 * On click, sends FollowTarget with tarGo to the main camera's scripts.
 */
using UnityEngine;


public class CutCamera : MonoBehaviour
{
    public GameObject tarGo;

    void OnClick()
    {
        Camera.main.SendMessage("FollowTarget", tarGo);
    }
}
