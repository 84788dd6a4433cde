using UnityEngine;

/// <summary>
/// Slides the marquee banner's background: while StartMove is set it moves left by speed each
/// frame until EndPointX (MarqueeTool.MoveGameObject), which then calls the step MarqueeTool set as
/// NextMove: BgInAnimEnd after sliding in, BgOutAnimEnd after sliding out. The positions are
/// shared by the one banner; CoolingTime is the pause in seconds between two rounds.
/// </summary>
public class MarqueeBgAnim : MonoBehaviour
{
    public static float BgStarX;
    public static float EndPointX;
    public static float CoolingTime = 5f;

    public float speed = 10f;
    public bool StartMove = false;

    void Update()
    {
        if (StartMove)
        {
            MarqueeTool.GetInstance().MoveGameObject(speed, gameObject, EndPointX);
        }
    }

    public void BgInAnimEnd()
    {
        MarqueeTool.GetInstance().AnimStage(MarqueeTool.MoveType.BgIn, gameObject);
    }

    public void BgOutAnimEnd()
    {
        MarqueeTool.GetInstance().AnimStage(MarqueeTool.MoveType.BgOut, gameObject);
    }
}
