/*
 * A logger that also accepts other loggers through Register.
 */
namespace ZensaRix.Util
{
    public interface ILoggerContainer : ILogger
    {
        void Register(ILogger logger);
    }
}
