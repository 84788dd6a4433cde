/*
 * Logger contract: assert and write by severity, with media, level and content filters set as int
 * flag masks.
 */
using System;

namespace ZensaRix.Util
{
    public interface ILogger
    {
        bool canSendLogFile
        {
            get;
            set;
        }

        void Start();
        void Shutdown();

        bool Assert(bool flag, string logMsg = "");
        void LogMsg(string msg);
        void LogWarning(string warning);
        void LogError(string error);
        void LogException(Exception ex);

        /// <summary>
        /// Pass enum flags cast to int and OR-ed; the default enables every flag.
        /// </summary>
        void SetLogMedia(int media = (int)ELogMedia.eAll);
        void SetLogLevel(int level = (int)ELogLevel.eAll);
        void SetLogContent(int content = (int)ELogContent.eAll);
        void SendLogFile();
    }
}
