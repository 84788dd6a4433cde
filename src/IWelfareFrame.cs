using Welvavex.Logic.UData;

/// <summary>
/// A welfare tab page: ActitRewdConl gives it the activity to show and hides or shows its list.
/// </summary>
public interface IWelfareFrame
{
    void SetData(ActivityQuestData done, WelfAcvitityData data);

    void SetListShow(bool show);
}
