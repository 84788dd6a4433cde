/// <summary>
/// How a property change flies: Increse up ("+", green), Lose down ("-", red), Normal.
/// </summary>
public enum EFlyStrType
{
    Normal = 0,
    Increse,
    Lose,
}
