using UnityEngine;
using Welvavex.Logic.UI.Frame;

/// <summary>
/// Shows a count of seconds as hh:mm:ss on the UILabel it sits on. While enabled and isUpdata is
/// set, it counts durationTime down once a second and shows it; with isUpdata off the owner calls
/// ShowTime itself.
/// </summary>
public class TimeCountDown : MonoBehaviour
{
    public int durationTime = 0;
    public bool isUpdata = true;

    float passed = 0f;

    void Update()
    {
        if (!isUpdata)
        {
            return;
        }
        passed += Time.deltaTime;
        while (passed >= 1f && durationTime > 0)
        {
            passed -= 1f;
            durationTime--;
        }
        ShowTime(durationTime);
    }

    public void ShowTime(int seconds)
    {
        UILabel label = GetComponent<UILabel>();
        if (null != label)
        {
            label.text = UICommonUtil.Time2String(seconds);
        }
    }
}
