/// <summary>
/// Whether a row of buttons has an odd or an even count, which decides the slots it is centred on
/// (RepositionBtnPosMono).
/// </summary>
public enum EBtnPosType
{
    Odd = 0,
    Even = 1,
}
