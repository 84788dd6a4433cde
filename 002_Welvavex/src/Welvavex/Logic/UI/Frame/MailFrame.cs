using ZensaRix.UI;

namespace Welvavex.Logic.UI.Frame
{
    /// <summary>
    /// The mail page of MailCommonTabFrame (tab 1, beside the intelligence page).
    /// </summary>
    public class MailFrame : ListFrameBase, TabContentFrameBase
    {
        protected TabWidgets tabWidget = null;

        public MailFrame(int id) : base(id)
        {
        }

        public override void OnInitOnce()
        {
            framePrefabFile = "UI/Prefab/Layer_Background/Intelligence/MailFrame.prefab";
            base.OnInitOnce();
        }

        #region TabContentFrameBase implementation
        public void SetTabBaseFrame(GUIFrame frame)
        {
        }

        public void SetWidget(TabWidgets aWidget)
        {
            tabWidget = aWidget;
        }

        public void ReFresh()
        {
            if (tabWidget != null)
            {
                tabWidget.ReFreshSomething();
            }
        }
        #endregion
    }
}
