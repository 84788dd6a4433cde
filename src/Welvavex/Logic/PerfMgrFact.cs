using UnityEngine;

namespace Welvavex.Logic
{
    /// <summary>
    /// Graphics quality level; eNone means none chosen yet.
    /// </summary>
    public enum EPerfLv
    {
        eNone = 0,
        eBad,
        eGood,
    }

    /// <summary>
    /// Rates the device for AutoPerfLv. The engine here reports no device figures, so every
    /// device rates eGood.
    /// </summary>
    public class PerfComp
    {
        public EPerfLv RateDevice()
        {
            return EPerfLv.eGood;
        }
    }

    public class PerfCompFact
    {
        private static PerfComp inst = null;

        public static PerfComp CreatePerfComp()
        {
            inst = new PerfComp();
            return inst;
        }

        public static PerfComp Inst()
        {
            return inst;
        }
    }

    /// <summary>
    /// Holds the quality level. LoadOption/SaveOption keep it in PlayerPrefs; SetPerfLv only
    /// changes the level in use.
    /// </summary>
    public class PerfMgr
    {
        private const string PREFS_KEY = "perflv";
        private EPerfLv perfLv = EPerfLv.eNone;

        public void Start()
        {
        }

        public EPerfLv LoadOption()
        {
            return (EPerfLv)PlayerPrefs.GetInt(PREFS_KEY, (int)EPerfLv.eNone);
        }

        public void SaveOption(EPerfLv lv)
        {
            PlayerPrefs.SetInt(PREFS_KEY, (int)lv);
            PlayerPrefs.Save();
        }

        public void AutoPerfLv()
        {
            PerfComp comp = PerfCompFact.Inst() != null ? PerfCompFact.Inst() : PerfCompFact.CreatePerfComp();
            SetPerfLv(comp.RateDevice());
        }

        public EPerfLv GetPerfLv()
        {
            return perfLv;
        }

        public void SetPerfLv(EPerfLv lv)
        {
            perfLv = lv;
        }

        public void ShutDown()
        {
        }
    }

    public class PerfMgrFact
    {
        private static PerfMgr inst = null;

        public static PerfMgr Inst()
        {
            if (null == inst)
            {
                inst = new PerfMgr();
            }
            return inst;
        }
    }
}
