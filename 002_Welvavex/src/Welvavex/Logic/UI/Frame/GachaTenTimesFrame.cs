namespace Welvavex.Logic.UI.Frame
{
    /// <summary>
    /// The ten-draw gacha screen. GachaFrame sets tenTimesType, the draw's command (6: gold, 7:
    /// gems, as EGachaType counts them), before it opens the screen; back closes it.
    /// </summary>
    public class GachaTenTimesFrame : CommonFrame
    {
        public int tenTimesType = 0;

        public GachaTenTimesFrame(int id) : base(id)
        {
            this.prefabPath = "UI/Prefab/Layer_Background/GachaTenTimes.prefab";
        }
    }
}
