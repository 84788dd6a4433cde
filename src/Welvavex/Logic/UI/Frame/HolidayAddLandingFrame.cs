/*
 * Reuses the WelfareAwardBase frame behaviour and only reports TabType.HolidayAddLanding as its
 * current tab type.
 */
namespace Welvavex.Logic.UI.Frame
{
    public class HolidayAddLandingFrame : WelfareAwardBase
    {
        public HolidayAddLandingFrame(int id) : base(id)
        { 
        
        }
         protected override Welvavex.Logic.UData.TabType curtabType
        {
            get
            {
                return Welvavex.Logic.UData.TabType.HolidayAddLanding;
            }
        }
    }
}
