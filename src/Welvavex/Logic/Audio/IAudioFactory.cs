/*
 * Returns the audio service, which is the shared instance from AudioMgr.GetInstance().
 */
using Welvavex.Logic.Audio.Mgr;

namespace Welvavex.Logic.Audio
{
    public class IAudioFactory
    {
        public static IAudio GetInstance()
        {
            return AudioMgr.GetInstance();
        }
    }
}
