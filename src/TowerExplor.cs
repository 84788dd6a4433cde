/*
 * Plays a delayed explosion animation and swaps in a replacement tower. If playAnimEnable is set
 * at Start, Update waits delayTimePlayAniim seconds of real time, then plays animName once at
 * exAnimSpeed. GetNewGo and Boooo share newGo, so newTowerGo is instantiated at this position at
 * most once. Boooo then despawns this object through Nest.
 */
using UnityEngine;
using ZensaRix.Res;


/// <summary>
/// 爆炸的tower
/// </summary>
public class TowerExplor : MonoBehaviour
{
	public Animation exAnim;

	public float delayTimePlayAniim = 1;
	public float exAnimSpeed = 1;

	public string animName;

	public bool playAnimEnable = true;	

	public float showResultDelay = 1f;

    private Transform cacheTran;

	private float startTime;
	
	private bool running;

	private GameObject newGo;
	public GameObject newTowerGo;
	
    void Awake()
    {
        cacheTran = transform;
    }

	// Use this for initialization
	void Start () {
		
		if(playAnimEnable)
		{
			// Real time ignores Time.timeScale, so the delay elapses even while the game is
			// paused.
			startTime = Time.realtimeSinceStartup;
			running = true;
		}
	}
	
	public float GetShowResultDelay()
	{
		return showResultDelay;
	}

	// Update is called once per frame
	void Update () {
		
		if(running)
		{
			if(startTime + delayTimePlayAniim <= Time.realtimeSinceStartup)
			{
				PlayExAnim();
				running = false;
			}
		}
		
	}
	
	void PlayExAnim()
	{
		AnimationState anim = exAnim[animName];
		anim.speed = exAnimSpeed;
		exAnim.Play(animName);
	}
	
	public GameObject GetNewGo()
	{
		if(null == newGo)
		{			
			newGo = Instantiate(newTowerGo, cacheTran.position, Quaternion.identity) as GameObject;
		}
		return newGo;
	}
	
	public void Boooo()
	{
		if(null == newGo)
		{			
			newGo = Instantiate(newTowerGo, cacheTran.position, Quaternion.identity) as GameObject;
		}
		
		Nest.GetInstance().Despawn(gameObject);
	}
}
