namespace ZensaRix.Res.Imple
{
    /// <summary>
    /// Makes the downloader for one file of an update (DownloaderImpl, which runs HttpDown or WWWDown).
    /// </summary>
    public class IDownloaderFact
    {
        public static IDownloader Create()
        {
            return new DownloaderImpl();
        }
    }
}
