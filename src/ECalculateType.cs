/// <summary>
/// 飞行轨迹的计算方式 of a projectile (CalculateMove subclasses).
/// </summary>
public enum ECalculateType
{
    eStraightLine = 0,  // StraightLineMove
    eParabola,          // ParabolaMove
}
