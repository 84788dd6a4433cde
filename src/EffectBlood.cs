/*
 * Shows a health bar whose fill sprite width is scaled by current HP over maximum HP. Awake finds
 * the bar's child transforms by path when they are not assigned, hides the bar and records the
 * fill's full width. SetValue then resizes the fill and shows the bar. Update hides the bar again
 * once 10 seconds pass without a new value.
 */
using UnityEngine;


public class EffectBlood : EffectBase
{
    public Transform bloodTransform;
    public Transform tBlood;
    public Transform tBloodBox;
    public UISprite tBloodSpr;

    public float curHp;
    public float maxHp = 100;
    public bool AlwaysHidden = false;

    private float displayTime;
    private float maxScale;
    private float curScale;
    private bool isDisplay = false;

    public delegate void OnBloody(float percent);
    public delegate void OnBloodyOver();
    public OnBloody OnBloodyCb;
    public OnBloodyOver OnBloodyOverCb;
    public void Init(float hp)
    {
        maxHp = hp;
        curHp = maxHp;
    }
    public void DisplayBlood(bool flag)
    {
        // AlwaysHidden only blocks showing the bar; hiding it still goes through.
        if (AlwaysHidden && flag)
        {
            return;
        }
        if (null != bloodTransform)
        {
            isDisplay = flag;
            if (flag)
            {
                // reset layer
                int layer = 17;
                NGUITools.SetLayer(bloodTransform.gameObject, layer);
            }
            bloodTransform.gameObject.SetActive(flag);
        }
    }
    public void SetValue(float x)
    {
        if (null == tBloodSpr)
        {
            return;
        }
        // Zero or negative HP hides the bar instead of drawing an empty fill.
        if (x <= 0)
        {
            DisplayBlood(false);
            return;
        }
        if (x > maxHp)
        {
            x = maxHp;
        }
        curHp = x;
        // Example: maxHp 100, full width 80 and x 25 give a width of 20. With maxHp 0, any
        // positive x clamps to 0, and 0/0 is NaN; that falls back to 0.01, which then truncates to
        // width 0.
        curScale = (curHp / maxHp) * maxScale;
        if (float.IsNaN(curScale) || curScale <= 0.00001f)
        {
            curScale = 0.01f;
        }
        tBloodSpr.width = (int)curScale;
        // Resetting the timer keeps the bar visible for 10 seconds after each change.
        displayTime = 0;

        if (!isDisplay)
        {
            DisplayBlood(true);
        }
	}
    void Awake()
    {
        if (null == bloodTransform)
        {
            bloodTransform = transform.FindChild("bloodSpriteGroup");
        }

        if (null == tBloodBox)
        {
            tBloodBox = transform.FindChild("bloodSpriteGroup/blood_box");
        }

        if (null == tBlood)
        {
        tBlood = transform.FindChild("bloodSpriteGroup/blood_pro");
        }

        // 默认不显示
        DisplayBlood(false);

        if (null == tBlood)
        {
            ZensaRix.Util.Logger.LogWarning(null == gameObject ? "the whole GameObject is Null!" : "bloodPro is Null !this.gameObject.name:" + gameObject.name);
            return;
        }

        tBloodSpr = tBlood.GetComponent(typeof(UISprite)) as UISprite;
        if (null == tBloodSpr)
        {
            ZensaRix.Util.Logger.LogWarning("tBloodSpr is Null!");
            return;
        }
        // The width read here is the full-health width that SetValue scales from.
        maxScale = tBloodSpr.width;
        curScale = tBloodSpr.width;
    }

    void Update()
    {
        if (isDisplay)
        {
            displayTime += Time.deltaTime;
            if (displayTime > 10)
            {
                DisplayBlood(false);
                displayTime = 0;
            }
        }
    }
}
