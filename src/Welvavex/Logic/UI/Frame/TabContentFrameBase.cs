using ZensaRix.UI;

namespace Welvavex.Logic.UI.Frame
{
	/// <summary>
	/// A frame shown as the content of one tab: TabContentBase hands it the tab frame and the
	/// shared widgets, and asks it to refresh when the tab comes up again.
	/// </summary>
	public interface TabContentFrameBase
	{
		void SetTabBaseFrame(GUIFrame frame);

		void SetWidget(TabWidgets aWidget);

		void ReFresh();
	}
}
