/*
 * Open state, with eMaxState at 3 after the three named states.
 */
namespace Welvavex.Logic.UData
{
    public enum EOpenState
    {
        eNull = 0,//未设置
        eOpenEnable = 1,//开启
        eOpenDisable = 2,//未开启
        eMaxState
    }
}
