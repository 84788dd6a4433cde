using UnityEngine;

namespace Welvavex.Logic.UI.Frame
{
	/// <summary>
	/// Holds the one set of tab widgets that the open tab frame and its content frames share. A tab
	/// frame may put its own TabWidgets subclass in Widgets before the widgets are loaded.
	/// </summary>
	public class TabWidgetFact
	{
		static TabWidgetFact instance = null;

		TabWidgets widgets = null;

		public static TabWidgetFact GetInstance()
		{
			if (null == instance)
			{
				instance = new TabWidgetFact();
			}
			return instance;
		}

		public TabWidgets Widgets
		{
			get { return widgets; }
			set { widgets = value; }
		}

		// 加载tab widget: the widgets set before, or plain TabWidgets, bound to the frame root
		public TabWidgets GetDefaultWidget(GameObject frameRoot)
		{
			if (null == widgets)
			{
				widgets = new TabWidgets();
			}
			return widgets.GetDefaultWidget(frameRoot);
		}

		public void Destroy()
		{
			if (null != widgets)
			{
				widgets.Destroy();
				widgets = null;
			}
		}
	}
}
