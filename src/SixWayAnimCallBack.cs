/// <summary>
/// What a SixWayAnim item reports to its SixWayAnimCenter: ePlay asks the centre to play the
/// clip (param is a SixWayAnimParam) on all its items.
/// </summary>
public enum ECBType
{
    ePlay = 0,
}

public delegate void CallBack_Center(ECBType eType, object param);
