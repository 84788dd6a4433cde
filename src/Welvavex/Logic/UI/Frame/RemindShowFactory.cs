/*
 * Hands out the single shared RemindShow instance through a static accessor.
 */
namespace Welvavex.Logic.UI.Frame
{
    public class RemindShowFactory
    {
        public static RemindShow GetPromptShow()
        {
            return RemindShow.GetInstance();
        }
    }
}
