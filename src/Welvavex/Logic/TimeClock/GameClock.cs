using System.Collections.Generic;

namespace Welvavex.Logic.TimeClock
{
    /// <summary>
    /// Time scales requested per reason (skill close-up, battle, newbie guide...). The scale in
    /// effect is the product of all requests, so a 0 from any reason holds time until that
    /// reason is reset. The C# scale goes to ZensaRix.Time.Clock (game-time timers and the code
    /// that reads GetCShapeTimeScale); the Unity scale goes to UnityEngine.Time.timeScale.
    /// </summary>
    public class GameClock
    {
        private static GameClock instance;

        private readonly Dictionary<EScaleTimeType, int> cSharpScales = new Dictionary<EScaleTimeType, int>();
        private readonly Dictionary<EScaleTimeType, float> unityScales = new Dictionary<EScaleTimeType, float>();

        public static GameClock GetInstance()
        {
            if (null == instance)
            {
                instance = new GameClock();
            }
            return instance;
        }

        public void SetCSharpTimeScale(EScaleTimeType type, int scale)
        {
            cSharpScales[type] = scale;
            ApplyCSharp();
        }

        public void ReSetCSharpTimeScale(EScaleTimeType type)
        {
            cSharpScales.Remove(type);
            ApplyCSharp();
        }

        public void SetUnityTimeScale(EScaleTimeType type, float scale)
        {
            unityScales[type] = scale;
            float total = 1f;
            foreach (float s in unityScales.Values)
            {
                total *= s;
            }
            UnityEngine.Time.timeScale = total;
        }

        private void ApplyCSharp()
        {
            int total = 1;
            foreach (int s in cSharpScales.Values)
            {
                total *= s;
            }
            ZensaRix.Time.Clock.GetInstance().SetCSharpTimeScale(total);
        }
    }
}
