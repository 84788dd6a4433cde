/*
 * Plain class, not a component, whose OnClick method does nothing.
 */
using UnityEngine;

using ZensaRix.MLan;
using ZensaRix.Db;
using ZensaRix.Event;

public class EditModeBtns {

    public void OnClick()
    {
        
    }

}
