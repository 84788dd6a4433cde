namespace Welvavex.Logic.Scene.Impl
{
    /// <summary>
    /// Map position indices of the scenes (SceneCommonDef): home at 0, campaign maps from 1,
    /// the arena (PVP) map at eMindLab.
    /// </summary>
    public enum EGameScene
    {
        eMindLab = SceneCommonDef.PVP_MAP_STARTIDX,
    }
}
