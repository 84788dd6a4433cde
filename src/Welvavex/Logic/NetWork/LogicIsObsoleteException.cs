using System;

namespace Welvavex.Logic.NetWork
{
    /// <summary>
    /// Thrown where a feature of the game was taken out: who took it out and which feature.
    /// </summary>
    public class LogicIsObsoleteException : Exception
    {
        public LogicIsObsoleteException(string owner, string feature)
            : base("logic is obsolete: " + feature + " (" + owner + ")")
        {
        }
    }
}
