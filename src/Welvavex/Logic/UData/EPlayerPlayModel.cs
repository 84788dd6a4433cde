namespace Welvavex.Logic.UData
{
    /// <summary>
    /// The values start at 1: eAuto1 is 2 and eMix is 3. A default of 0 matches no member.
    /// </summary>
    public enum EPlayerPlayModel
    {
        eManual = 1,        //manual out of combat
		eAuto1,             //manual in combat
		eMix,               //mix in combat
    }
}
