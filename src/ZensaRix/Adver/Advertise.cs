namespace ZensaRix.Adver
{
    /// <summary>
    /// An advertising tracker: started once, then told of each completed purchase by product id.
    /// </summary>
    public interface Advertise
    {
        void Start();

        void Shutdown();

        void SendMessage(string product_id);
    }
}
