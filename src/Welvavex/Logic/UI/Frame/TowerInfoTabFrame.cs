namespace Welvavex.Logic.UI.Frame
{
    /// <summary>
    /// The tower's tabbed info screen. The home screen opens it and then sets ContentType, the tab
    /// to show, which switches to that tab.
    /// </summary>
    public class TowerInfoTabFrame : TabFrameBase
    {
        public enum ETowerInfoTabType
        {
            eInfoTab_Faith = 1,
        }

        protected int contentType = 0;

        public TowerInfoTabFrame(int id) : base(id)
        {
            this.prefabFileName = "UI/Prefab/Layer_Background/TowerInfo.prefab";
        }

        public int ContentType
        {
            get { return contentType; }
            set
            {
                contentType = value;
                ChangeTab(value);
            }
        }
    }
}
