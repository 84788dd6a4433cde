/*
 * Drives the battle health and energy bars. Start records each health bar's initial scale as its
 * maximum and starts both energy bars near zero. InitAfterDestroy restores the health bars to that
 * maximum. The public FreshEnergy writes a value's whole part to a label and its fraction to the
 * strip width. StartFresh and StopEnergy switch a per-frame fill of the strip in Update. A static
 * GameObject reference lets GetInstance fetch the component lazily.
 */
using UnityEngine;
using Welvavex.Logic.CoDef;
using ZensaRix.Res;
using ZensaRix.Time;
using Welvavex.Logic.UI;

public class GroupBlood : MonoBehaviour {
	//血量显示
	/// <summary>
	/// 玩家血量进度条 Red
	/// </summary>
	public Transform blood_tran_A;
	/// <summary>
	/// 基地血量进度条 Blue
	/// </summary>
	public Transform blood_tran_B;
	public int blood_a_int = 100;
	public int blood_b_int = 100;
	public int blood_a_max_int = 100;
	public int blood_b_max_int = 100;
	/// <summary>
	/// 玩家血量文本显示 Red
	/// </summary>
	public UILabel label_a;
	/// <summary>
	/// 基地血量文本显示 Blue
	/// </summary>
	public UILabel label_b;

	public Vector3 scale_A;
	public Vector3 scale_B;
	//记录基地和玩家初始化时候的scale值
	//以后直接改X来进行精灵大小的缩放
	public Vector3 maxScale_A;
	public Vector3 maxScale_B;

	#region 能量显示
	/// <summary>
	/// 玩家 Red
	/// </summary>
	public Transform energy_tran_A;
	/// <summary>
	/// 基地 Blue
	/// </summary>
	public Transform energy_tran_B;
	float energyScaleX_A;
	float energyScaleX_B;
	public static GroupBlood instance;

	void Start(){
		if(null != blood_tran_A && null != blood_tran_B){
			// Both the current and the maximum scale start from the bar's scene scale, which
			// InitAfterDestroy later restores.
			scale_A = blood_tran_A.localScale;
			maxScale_A = blood_tran_A.localScale;
			scale_B = blood_tran_B.localScale;
			maxScale_B = blood_tran_B.localScale;
		}

		// Only the GameObject is stored here; GetInstance resolves the component from it on first
		// use.
		if(null == instance){
			go = gameObject;
		}
		energyScaleX_A = 0.01f;   // 一开始能量为0
		if(null != energy_tran_A){
			energy_tran_A.localScale = new Vector3(energyScaleX_A, energy_tran_A.localScale.y, energy_tran_A.localScale.z);
		}
		
		energyScaleX_B = 0.01f;   // 一开始能量为0
		if(null != energy_tran_B){
			energy_tran_B.localScale = new Vector3(energyScaleX_B, energy_tran_B.localScale.y, energy_tran_B.localScale.z);
		}
	}
    public UnityEngine.Transform[] buffA;
    public UnityEngine.Transform[] buffB;
	private  bool freshEnergy;
	public UILabel energyALabel;
	public GameObject energyStrip;//玩家的能量条
    public static GameObject go = null;
	public static GroupBlood GetInstance()
	{
		// The component is looked up once and then returned from the cached instance on later
		// calls.
		if(null == instance && null != go)
		{
			instance = go.GetComponent<GroupBlood>();
		}
		return instance;
	}
    #endregion
	public void InitAfterDestroy(){
		if (null != blood_tran_A && null != blood_tran_B)
		{
			blood_tran_A.localScale = maxScale_A;
			blood_tran_B.localScale = maxScale_B;
			
			scale_A.x = maxScale_A.x;
			scale_B.x = maxScale_B.x;
		}
		
		if (null != label_a && null != label_b)
		{
			// Along with the bar scales, both labels are reset to the text "100".
			label_a.text = "100";
			label_b.text = "100";
		}
	}
	
	public void ScaleBlood(float d, float totalHp, EPlayerSide side)
	{
	}

	#region energy
	Vector3 energyStripScale = Vector3.zero;
	/// <summary>
	/// 刷新能量值
	/// </summary>
	/// <param name="pEnergy_sideA"></param>
	public void FreshEnergy(float pEnergy_sideA)
	{
        if (null == energyALabel)
        {
            ZensaRix.Util.Logger.Assert(false, " Energy Label  is Null!");
            return;
        }
        // The cast truncates toward zero, so 3.75 shows "3".
        int eIn = (int)pEnergy_sideA;
        energyALabel.text = eIn.ToString();
        if (null == energyStrip)
        {
            ZensaRix.Util.Logger.Assert(null != energyStrip, GetType().ToString() + " energyStrip is null!!!");
            return;
        }
        // This takes the fractional part: 3.75 gives (37.5 - 30) * 0.1 = 0.75. A whole value gives
        // 0, which becomes 0.001 so the strip keeps a sliver of width.
        System.Single sIn = (pEnergy_sideA * 10 - eIn * 10) * 0.1f;
        if (0 >= sIn)
        {
            sIn = 0.001f;
        }
        // A zero vector means the strip's original scale has not been captured yet. It is read
        // once, so its y and z are kept when x is changed.
        if (Vector3.zero == energyStripScale)
        {
            energyStripScale = energyStrip.transform.localScale;
        }
        energyStripScale.x = sIn;
        energyStrip.transform.localScale = energyStripScale;
	}
    #endregion
	/// <summary>
	/// 每秒回复能量
	/// </summary>
	/// <param name="oneDotTime"></param>
	public void StartFresh(float oneDotTime)
	{
		freshEnergy = true;
	}

	public void StopEnergy(){
		freshEnergy = false;
	}
	/// <summary>
	/// 能量条恢复
	/// </summary>
	private void FreshEnergy()
	{
		if (null == energyStrip)
		{
			freshEnergy = false;
			return;
		}
		
		if(Vector3.zero == energyStripScale)
		{
			energyStripScale = energyStrip.transform.localScale;
		}
		
		// The growth is scaled by frame time and the clock's time scale, and the width is capped
		// at a full bar of 1.
		energyStripScale.x += Time.deltaTime * 3.3333333e-08f * Clock.GetInstance().GetCShapeTimeScale();
		if (energyStripScale.x > 1)
		{
			energyStripScale.x = 1;
		}
		
		energyStrip.transform.localScale = energyStripScale;
	}
	
	void Update(){
		// The strip fills only between StartFresh and StopEnergy, or until the private FreshEnergy
		// finds no strip and turns the flag off.
		if(true == freshEnergy){
			FreshEnergy();
		}
	}
}
