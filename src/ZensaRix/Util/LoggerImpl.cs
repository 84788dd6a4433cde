/*
 * Every log call goes first to Unity's console, when the media and level masks allow it, and then
 * to each registered logger, whatever the masks say. The logger list is locked and copied before
 * each dispatch, so other threads may register loggers while a message is being sent.
 */
using System;
using System.Collections.Generic;

namespace ZensaRix.Util
{
    /// <summary>
    /// Writes through UnityEngine.Debug when the console medium and the message's level are
    /// enabled, then hands the call to each registered logger. The screen and log-file media have
    /// no target here, and no log file is ever sent.
    /// </summary>
    public class LoggerImpl : ILoggerContainer
    {
        /// <summary>
        /// Locked on itself. Register skips null and duplicates, so each logger is called once per
        /// message.
        /// </summary>
        private readonly List<ILogger> loggers = new List<ILogger>();
        private int media = (int)ELogMedia.eAll;
        private int level = (int)ELogLevel.eAll;
        private int content = (int)ELogContent.eAll;

        public bool canSendLogFile { get; set; }

        public void Register(ILogger logger)
        {
            lock (loggers)
            {
                if (null != logger && !loggers.Contains(logger))
                {
                    loggers.Add(logger);
                }
            }
        }

        public void Start()
        {
        }

        public void Shutdown()
        {
            lock (loggers)
            {
                loggers.Clear();
            }
        }

        /// <summary>
        /// Only a false flag logs anything. The flag is returned unchanged, so a caller can write
        /// if (!Assert(x, msg)) return.
        /// </summary>
        public bool Assert(bool flag, string logMsg = "")
        {
            if (!flag)
            {
                if (Enabled(ELogLevel.eError))
                {
                    UnityEngine.Debug.LogError(logMsg);
                }
                foreach (ILogger l in Registered())
                {
                    l.Assert(flag, logMsg);
                }
            }
            return flag;
        }

        public void LogMsg(string msg)
        {
            if (Enabled(ELogLevel.eMessage))
            {
                UnityEngine.Debug.Log(msg);
            }
            foreach (ILogger l in Registered())
            {
                l.LogMsg(msg);
            }
        }

        public void LogWarning(string warning)
        {
            if (Enabled(ELogLevel.eWarning))
            {
                UnityEngine.Debug.LogWarning(warning);
            }
            foreach (ILogger l in Registered())
            {
                l.LogWarning(warning);
            }
        }

        public void LogError(string error)
        {
            if (Enabled(ELogLevel.eError))
            {
                UnityEngine.Debug.LogError(error);
            }
            foreach (ILogger l in Registered())
            {
                l.LogError(error);
            }
        }

        /// <summary>
        /// This is gated on eException, not eError, yet it writes through Debug.LogError, so
        /// clearing eException silences exceptions while LogError still prints.
        /// </summary>
        public void LogException(Exception ex)
        {
            if (Enabled(ELogLevel.eException))
            {
                UnityEngine.Debug.LogError(ex.ToString());
            }
            foreach (ILogger l in Registered())
            {
                l.LogException(ex);
            }
        }

        public void SetLogMedia(int media = (int)ELogMedia.eAll)
        {
            this.media = media;
        }

        public void SetLogLevel(int level = (int)ELogLevel.eAll)
        {
            this.level = level;
        }

        public void SetLogContent(int content = (int)ELogContent.eAll)
        {
            this.content = content;
        }

        public void SendLogFile()
        {
        }

        private bool Enabled(ELogLevel lv)
        {
            // With level = eWarning | eError, LogMsg skips the console while LogError prints.
            // Without the eConsoleWindow bit in media, nothing prints at any level.
            return 0 != (media & (int)ELogMedia.eConsoleWindow) && 0 != (level & (int)lv);
        }

        private ILogger[] Registered()
        {
            lock (loggers)
            {
                // The loop runs outside the lock on this copy, so a logger that calls Register or
                // Shutdown during a message affects only later messages.
                return loggers.ToArray();
            }
        }
    }
}
