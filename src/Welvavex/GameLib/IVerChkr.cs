/*
 * Version checker contract. It takes EVerType flags to pick code, resource or data versions, and
 * answers whether updates, second downloads or forced updates are needed. It also gives out update
 * URLs, download size and local version strings, and some steps report back through
 * Void_StringArray or Void_Void callbacks.
 */
using System;
using ZensaRix.Util;
using ZensaRix.Res;

namespace Welvavex.GameLib
{
    public delegate void Void_StringArray(String[] ar);

    /// <summary>
    /// Values are bit flags 1, 2 and 4, and eAll is 7 = 1|2|4, so eCodeVer|eDataVer = 5 selects two
    /// kinds.
    /// </summary>
    public enum EVerType
    {
        eNone = 0,
        eCodeVer = 1,
        eResVer = 2,
        eDataVer = 4,
        eAll = 7,
    }

    /// <summary>
    /// Values run eLower -2, eHigher -1, eEqual 0, so test against members rather than by numeric
    /// order.
    /// </summary>
    public enum EResVerUpdState
    {
        eLower = -2,
        eEqual = 0,
        eHigher = -1,
    }

    public interface IVerChkr
    {
        void Start();
        void EndChk(EVerType type);
        void ShutDown();

        bool IsVersNeedUpd(EVerType type);
        string GetLocalVersCode(EVerType type);
        string[] GetAddUpdUrl(EVerType type);
        void GetSecUpdUrl(EVerType type, Void_StringArray cb);
        string[] GetDbUrl();
        string GetVerFilePath(EResPathType type, bool withFileName = true);
        int GetDownloadSize();
        bool ChkNextVer();
        bool IsFirstInstall();
        bool IsNeedSecDown();
        bool IsNeedForceUpd();
        EResVerUpdState GetResVerUpdState();
        bool IsOriResExist();
        void PrepareOriRes(Void_Void cb);
        void NetCheckVer(Void_Void chkEndCB);
    }
}
