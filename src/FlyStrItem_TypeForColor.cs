/*
 * Fills the name from the text table by the first param's id, and marks the value "+" in green for
 * Increse, otherwise "-" in red.
 */
using ZensaRix.MLan;

using UnityEngine;

public class FlyStrItem_TypeForColor : FlyStrItem {

    public override void SetLabelText(FlyStrParam[] fParams)
    {
        name.text = MLangMgr.Inst().GetText(fParams[0].id);
        string pre = fParams[1].sType == EFlyStrType.Increse ? "+" : "-";
        value.text = pre + fParams[1].str;
        value.color = fParams[1].sType == EFlyStrType.Increse ? Color.green : Color.red;
    }
}
