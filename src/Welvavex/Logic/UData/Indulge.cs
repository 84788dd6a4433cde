namespace Welvavex.Logic.UData
{
    /// <summary>
    /// Play-time limit: rewards are scaled by the ratio, 1 (full rewards) until SetIndulge
    /// lowers it. RecordText keeps the notice text that goes with the limit.
    /// </summary>
    public class Indulge : Iindulge
    {
        private static Indulge inst = null;

        public static Indulge GetInstance()
        {
            if (null == inst)
            {
                inst = new Indulge();
            }
            return inst;
        }

        private float ratio = 1f;
        private string text = string.Empty;

        public void RecordText(string aText)
        {
            text = aText;
        }

        public void SetIndulge(float aRatio)
        {
            ratio = aRatio;
        }

        public float GetIndulgeRatio()
        {
            return ratio;
        }

        public bool IsIndulge()
        {
            return ratio < 1f;
        }

        public float ChangeWithIndulge(float src)
        {
            return src * ratio;
        }

        public void ShutDown()
        {
            ratio = 1f;
            text = string.Empty;
        }
    }
}
