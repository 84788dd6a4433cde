/*
 * A WelfareAwardBase frame for the TeamForces tab: after the base class sets the frame text, it
 * overwrites the awardinfo/note_down/text label with the quest's localized tips string, filled
 * with the player's shown force for the ePveAct formation as its one argument.
 */
using ZensaRix.MLan;
using ZensaRix.NetWork;
using ZensaRix.UI;
using Welvavex.Logic.UData;
using Welvavex.Logic.Util;
using Welvavex.Logic.UI.Frame;
using SimpleJson;

public class TeamForcesFrame:WelfareAwardBase
{
    public TeamForcesFrame(int id) : base(id)
    {

    }
     protected override TabType curtabType
    {
        get { return TabType.TeamForces; }
    }

    private ActivityQuestData curDone;
    public override void SetFrameText(ActivityQuestData done, WelfAcvitityData data)
    {
        base.SetFrameText(done, data);

        GetRoot()
            .transform.FindChild("awardinfo/note_down/text")
            .GetComponent<UILabel>()
            .text = MLangMgr.Inst().GetTextById(done.localData.tips, new string[] { LocalUserData.GetInstance().GetPlayerShowForce(FormationType.ePveAct).ToString() });
    }
}
