using UnityEngine;

/// <summary>
/// Scrolls the marquee text: while StartMove is set it moves left by speed each frame until
/// EndPointX (MarqueeTool.MoveLblGameObject), which then calls LblAnimEnd to show the next message
/// or slide the banner out.
/// </summary>
public class MarqueeLblAnim : MonoBehaviour
{
    public static float LblStarX;
    public static float EndPointX;

    public float speed = 5f;
    public bool StartMove = false;

    void Update()
    {
        if (StartMove)
        {
            MarqueeTool.GetInstance().MoveLblGameObject(speed, gameObject, EndPointX);
        }
    }

    public void LblAnimEnd()
    {
        MarqueeTool.GetInstance().AnimStage(MarqueeTool.MoveType.LblInOut, gameObject);
    }
}
