namespace Welvavex.Logic.Util
{
    /// <summary>
    /// Step of the cloud cut-scene (Event_CutScenesCloudFade): the clouds fade in, then hide.
    /// </summary>
    public enum ECloudFadeType
    {
        eCloudFadeIn,
        eCloudHide,
    }
}
