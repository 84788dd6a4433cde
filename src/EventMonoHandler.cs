/*
 * When OnSubmit is called, sends the label's current text as an Event_TextOnSubmit, or an empty
 * string if no label is set.
 */
using ZensaRix.Event;
using Welvavex.Logic.Util;
using UnityEngine;

public class EventMonoHandler : MonoBehaviour
{

	public UILabel label;
	public void OnSubmit()
	{
		string value = string.Empty;
		if (null != label)
		{
			value = label.text;
		}
		IEventFactory.GetInstance().SendEvent(new Event_TextOnSubmit(value));
	}
}
