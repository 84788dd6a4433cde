/*
 * Welfare award frame for TabType.SumPayAward. After the base class sets the texts, it rewrites
 * the note_down label from the quest's tips text id, with oper_sum_purchase as its argument.
 */
using ZensaRix.Db;
using ZensaRix.MLan;
using Welvavex.Logic.UData;
using UnityEngine;

namespace Welvavex.Logic.UI.Frame
{
    public class SumPayAwardFrame : WelfareAwardBase
    {
        public SumPayAwardFrame(int id) : base(id)
        {

        }

        protected override TabType curtabType
        {
            get
            {
                return TabType.SumPayAward;

            }
        }


        public override void SetFrameText(ActivityQuestData done, WelfAcvitityData data)
        {
            base.SetFrameText(done, data);

            // Without purchase info, the label keeps whatever the base class wrote.
            if (LocalUserData.GetInstance().PurChaseInfo != null)
            {
                GetRoot().transform.FindChild("awardinfo/note_down/text").GetComponent<UILabel>().text = MLangMgr.Inst().GetTextById(done.localData.tips, new string[] { LocalUserData.GetInstance().PurChaseInfo.oper_sum_purchase.ToString() });
            }
        }
    }
}
