// Stand-in for Balance, the billing SDK's gem balance data object; declared in namespace QuaviNex,
// where 001's MigrationVerifyResult and 002's Platform_JP name it. Written from their calls:
// new Balance(json) on a reply object and getCharge/getFree/getTotal.
// It reads "charge_gem", "free_gem" and "total_gem" (the key names of 001's Product) from the top
// level of the object, as numbers or numeric strings; an absent key reads as 0.
namespace QuaviNex
{
    public class Balance : PluginObjectBase
    {
        private const string KEY_CHARGE = "charge_gem";
        private const string KEY_FREE = "free_gem";
        private const string KEY_TOTAL = "total_gem";

        public Balance()
        {
        }

        public Balance(string json) : base(json)
        {
        }

        /// <summary>Paid gems.</summary>
        public int getCharge()
        {
            return readAsInt(KEY_CHARGE);
        }

        /// <summary>Free gems.</summary>
        public int getFree()
        {
            return readAsInt(KEY_FREE);
        }

        /// <summary>All gems.</summary>
        public int getTotal()
        {
            return readAsInt(KEY_TOTAL);
        }
    }
}
