namespace ZensaRix.Db
{
    /// <summary>
    /// Fixed row ids of the tables.
    /// </summary>
    public class FixDB
    {
        public class config_infoInfo
        {
            /// <summary>
            /// The terms page shown from the purchase box (the same row as the message box's
            /// disclaimer).
            /// </summary>
            public const int JP_DECISION_TERMS = 18;
        }
    }
}
