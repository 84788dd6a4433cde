namespace Welvavex.Logic.UI.Frame
{
    /// <summary>
    /// The gacha's hero list: GachaFrame fills LocalUserData.gachaHeroIdList from the server before
    /// it opens the screen; back closes it.
    /// </summary>
    public class GachaHeroInfoFrame : CommonFrame
    {
        public GachaHeroInfoFrame(int id) : base(id)
        {
            this.prefabPath = "UI/Prefab/Layer_Background/GachaHeroInfo.prefab";
        }
    }
}
