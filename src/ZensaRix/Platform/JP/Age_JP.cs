namespace ZensaRix.Platform.JP
{
    /// <summary>
    /// Age group of the JP age check (PaymentData.Age_group); unknown until the player has
    /// registered an age.
    /// </summary>
    public enum Age_JP
    {
        _EAGE_JP_UNKNOW = 0,
    }
}
