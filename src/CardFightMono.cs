/*
 * Runs a card attack as a chain of timed steps. Begin resets the step index and starts a timer
 * whose length is triggerTimes[eventIndex]. When the timer ends, Destruct reports the index to
 * onDestruct, runs that step, moves to the next index and starts a new timer until eventCount
 * steps are done. The steps are scale animation, move to enemy, explosion, hide enemy, camera
 * shake, sound and move back. The final move back uses the spline controller and return marker
 * that the move-to-enemy step creates, so the steps must run in this order.
 */
using UnityEngine;
using UnityEngine.UI;
using ZensaRix.Res;
using ZensaRix.Util;
using Welvavex.Logic.Audio.Mgr;

/*
 * 时间点事件控制器。在Begin的时候开计时器。按照时间点进行控制
 * 
 * USED:
 *  卡牌出牌效果的时间点。
 **/
public class CardFightMono : MonoBehaviour {

	/// <summary>
	/// Needs at least eventCount entries, because StartEventTimer reads the entry for every index
	/// from 0 to eventCount-1.
	/// </summary>
	public float []triggerTimes;
	
	public delegate void OnDestruct(int index);
	public OnDestruct onDestruct;
	
	public string animName;
    private float lifeTime = 1.0f;
    public int eventCount = 7;

	public AssetRef assetRef;

    private float startTime;
	private bool running;

	private int eventIndex;
	
	public GameObject enemyGo;	
	
	public GameObject enemyRecLocGo;	//  动作需要达到的位置
	public GameObject recLocGo;			//  动作开始时对象位置，用于返回

	private SplineController sc;

    private string shakeUICamera = "ShakeUICamera";
		
	public virtual void Start () 
	{
	}

	public virtual void Update(){
		// Checks the timer only while running, and Destruct clears running, so each timer fires
		// once.
		if (running && (startTime+lifeTime) <= GetUnityTime())
        {
            Destruct();
        }
	}
    protected float GetUnityTime()
    {
        // Returns a small positive time instead of 0, so a timer started on the very first frame
        // still has a non-zero startTime.
        if ( Time.time == 0)
        {
            return 0.00001f;
        }
        return Time.time;
    }
	public void Begin(){
		eventIndex = 0;
		StartEventTimer ();
	}
	
	public void StartEventTimer(){
		startTime = GetUnityTime();
		lifeTime = triggerTimes [eventIndex];
		running = true;

		// A zero or negative duration fires the step at once. Several such entries in a row run
		// back to back within the same call.
		if (0 >= lifeTime){ 
			Destruct();
		}
	}

	public virtual void Destruct (){
		running = false;
		if (onDestruct != null)
		{
			onDestruct(eventIndex);
		}
		// Runs the current step and then increments eventIndex through the ref, so onDestruct
		// above sees the index before the step runs.
		CardFightSwitch (ref eventIndex);

		if (eventCount > eventIndex){
			StartEventTimer();
		}
	}

	void CardFightSwitch(ref int index){
		switch (index)
		{
		case 0:
			PlayScaleAnim();
			break;
		case 1:
			MoveToEnemy();
			break;
		case 2:
			CardLoseExplosion();
			break;
		case 3:
			DestroyEnemyGo();
			break;
		case 4:
			ShakeUICamera();
			break;
		case 5:
			PlayBombAudio();
			break;
		case 6:
			MoveBack();
			break;
		default:
			break;
		}
		index ++;
	}
	
	void PlayScaleAnim()
	{
		Animation animation = GetComponent (typeof(Animation)) as Animation;
		Logger.Assert ( null != animation, "card fight Scale Anim is Null!");
		animation.Play (animName);
	}
	void MoveToEnemy()
	{
		sc = GetComponent (typeof(SplineController)) as SplineController;
		Logger.Assert ( null != sc, "card fight splineController is Null!");

		Vector3 tempV3 = enemyGo.transform.position;
		// Puts the move target 5 units toward negative z from the enemy; the explosion uses 10.
		tempV3.z -= 5;
		enemyRecLocGo = new GameObject ("CardFightEnemyRec");
		enemyRecLocGo.transform.position = tempV3;
		enemyRecLocGo.transform.rotation = enemyGo.transform.rotation;
		sc.TempFollowSpline (this.gameObject, null, enemyRecLocGo, true, string.Empty, false, 0.5f);
		
		//备份自己的坐标到recLocGo。用于回退
		recLocGo = new GameObject("CardFightPlayerRec");
		recLocGo.transform.position = gameObject.transform.position;
		recLocGo.transform.rotation = gameObject.transform.rotation;
	}

	void CardLoseExplosion()
	{
		GameObject go = (GameObject)GameObject.Instantiate (assetRef.Asset);
		Vector3 tempV3 = enemyGo.transform.position;
		tempV3.z -= 10;
		go.transform.position = tempV3;
	}
	
	void ShakeUICamera()
	{
		// Starts the shake only if the camera's shake clip is not already playing, so overlapping
		// steps do not restart it.
		Animation animation =(UICamera.mainCamera.GetComponent(typeof(Animation))) as Animation;
		if (animation.IsPlaying (shakeUICamera))
		{
			return;
		}
		animation.Play (shakeUICamera);
	}
	
	void DestroyEnemyGo()
	{
		if (null != enemyGo) {
			enemyGo.SetActive (false);
		}
	}

	void PlayBombAudio()
	{
		SoundMgr.GetInstance().Play("CardFightBOMB1", 0.8f);
	}

	void MoveBack()
	{
		// sc and recLocGo are set only by MoveToEnemy, so step 1 has to run before this step.
		Logger.Assert ( null != sc, "card fight splineController is Null!");
		
        sc.TempFollowSpline(this.gameObject, null, recLocGo, true, string.Empty, false, 0.05f);
	}
}
