/*
 * Provides the IAnimator operations over a Mecanim Animator. Stop sets the integer parameter
 * "pIndex" to STOPID, and speed is read and set through Animator.speed. IsPlay compares layer 0's
 * current state hash against "Base Layer." plus the name. Play, Pause, Resume and
 * GetClipTimeSecondByName act on the default clip state of the Animation component reached through
 * mAnimator.animation, so the requested name only selects the Animator state. Event forwarding
 * mirrors AnimationWrap, but effect triggers skip the scale sync and OnAnimNeedThrowGo sends no
 * callback.
 */
using UnityEngine;
using Welvavex.Logic.Role.Anim;
using ZensaRix.Util;

/// <summary>
/// Awake and Start also run in the editor, so the Animator lookup and scale sync happen outside
/// play mode.
/// </summary>
[ExecuteInEditMode]
/// <summary>动画操作包裹类
/// 
/// </summary>
public class AnimatorWrap : MonoBehaviour,IAnimator
{	
	private Animator mAnimator;
	
	/// <summary>
	/// Value Stop writes into the pIndex parameter.
	/// </summary>
	public const int STOPID = 0;
	private string PlayIndexName = "pIndex";
	
	private Component[] effPlayers;
	private AnimEventCB aAnimEventCb;
	
	public bool playWithIgnoreEffect = true;
	
	/// <summary>
	/// The trailing dot lets names be appended to form full state paths such as "Base Layer.run";
	/// Play and IsPlay build the same string.
	/// </summary>
	public const string BASE_LAYER = "Base Layer.";
	
	private float mLastPauseSpeed = 1.0f;
	
	private Vector3 cacheScale = Vector3.one;
	
	public AnimatorWrap(Animator animComp)
	{
		mAnimator = animComp;
	}
	
	private Animator animator
	{
		get
		{
			return mAnimator;
		}
	}
	
	private void Awake()
	{
		mAnimator = GetComponent("Animator") as Animator;
		Logger.Assert( null != mAnimator, " 3D Animator Get failed !! !! ");
	}
	
	private void Start()
	{
		effPlayers = transform.GetComponents(typeof(EffectPlayer));
		UpdatePlayersOffsetScale();
	}
	
	private void UpdatePlayersOffsetScale()
	{
		if(effPlayers == null)
		{
			return;
		}
		
		if( null == transform.parent || cacheScale == transform.parent.lossyScale )
		{
			return;
		}
		
		cacheScale = transform.parent.lossyScale;
		
		EffectPlayer player = null;
		for( int i = 0, icnt = effPlayers.Length; i < icnt; i++ )
		{
			player = effPlayers[i] as EffectPlayer;
			for( int j = 0, jcnt = player.offsetScale.Count; j < jcnt; j++ )
			{
				player.offsetScale[j] = cacheScale;
			}
		}
	}
	
	public void SetAnimation( Animator animComp )
	{
		mAnimator = animComp;
	}
	
	//只设置当前动画为停止状态，并重至到动画第一帧
	public void Stop()
	{
		if( null == mAnimator )
			return ;
		
		// Stop only changes a controller parameter and does not call any Animator stop method.
		mAnimator.SetInteger( PlayIndexName, STOPID );
	}
	
	//设置当前动画的播放速度，也可说是帧率，作用于当前效果时间。
	public void SetCurrentClipFps( float fps )
	{	
		if( null == mAnimator )
			return;
		
		// Animator.speed scales every layer of the Animator, not a single clip.
		mAnimator.speed = fps;
	}
	
	//获取当前动画的播放速度，也可说是帧率，作用于当前效果时间。
	public float GetCurrentClipFps()
	{
        if (null == mAnimator)
            return -1.0f;
		return mAnimator.speed;
	}
	public float GetClipFpsByName(string name)
	{
		// Always returns -1, whatever the name.
		return -1.0f;
	}
	public float GetClipTimeSecondByName(string animName)
	{
		if( null == mAnimator )
			return -1.0f;
		
		// Ignores animName and returns the length of the Animation component's default clip.
		AnimationState state = mAnimator.animation[mAnimator.animation.clip.name];
		
		return state.length;
	}

    //判断动画组件是否可用
    public bool IsEnable()
    {
        if (null == mAnimator)
            return false;
        return mAnimator.enabled;
    }

    //设置动画组件是否可用
    public void Enable(bool enable)
    {
        if (null == mAnimator)
            return;
        mAnimator.enabled = enable;
    }
	
	/// <param name="animName">animation name</param>
	/// <param name="clipStartTime">当前设定的AnimName动画从这时开始播放</param>
	public void Play( string animName, float clipStartTime, EPlayMode mode, float clipFps )
	{
		if( null == mAnimator )
			return ;
		
		//如果当前已有动画在播放，且要播的动画是一样的，那么什么也不做
		//PS：如果要做动画连击的话，这么写是肯定跑不起来的，需要重新设计连击方式
		if( IsPlay(animName) )
			return;
		
		UpdatePlayersOffsetScale();
		
		// Wrap mode, time and speed go to the Animation component's default clip state, not to the
		// Animator state started below.
		AnimationState state = mAnimator.animation[mAnimator.animation.clip.name];
		if( !Logger.Assert( null != state, "warning! not found animation [" + animName + "]") )
			return ;
		
		if( clipFps == 0 )
			clipFps = 1.0f;
		
		state.wrapMode = GetWrapMode(mode);
		state.time	  = clipStartTime;
		state.speed   = clipFps;
		
		mAnimator.Play(BASE_LAYER + animName);
	}
	
	public bool IsPlay( string animName )
	{
		if( null == mAnimator )
			return false;
		
		// Only layer 0 is inspected: for "run", the hash of "Base Layer.run" must equal the
		// current state's nameHash.
		AnimatorStateInfo info = mAnimator.GetCurrentAnimatorStateInfo(0);
		return info.nameHash == Animator.StringToHash(BASE_LAYER + animName);
	}

    public void AddAnimEventCB(AnimEventCB cb)
    {
        aAnimEventCb += cb;
    }

    public void RemoveAnimEventCB(AnimEventCB cb)
    {
        aAnimEventCb -= cb;
    }
	
	public void OnAnimEventCb(string eventKey)
	{
		if( aAnimEventCb != null )
		{
			aAnimEventCb(eventKey);
		}
	}
	
	public void Pause()
	{
		if( null == mAnimator )
			return ;
		
		AnimationState state = mAnimator.animation[mAnimator.animation.clip.name];
		
		if( null == state )
			return ;
		
		// Pause and Resume use the Animation state's speed, while SetCurrentClipFps uses
		// Animator.speed.
		mLastPauseSpeed = state.speed;
		state.speed = 0.0f;
	}
	
	public void Resume()
	{
		if( null == mAnimator )
			return ;
		
		AnimationState state = mAnimator.animation[mAnimator.animation.clip.name];
		
		if( null == state )
			return ;
		
		state.speed = mLastPauseSpeed;
	}
	
	public void HangeAndPlay(int hangeIndex)
	{
		if( null == mAnimator )
			return ;
		
		// Unlike Play, this path does not sync the players' offsetScale first.
		Component[] comps = transform.GetComponents( typeof(EffectPlayer) );
		
		if( null == comps )
			return ;
		
		EffectPlayer effPlayer = null;
		
		for( int i = 0, icnt = comps.Length; i < icnt; ++i )
		{
			effPlayer = comps[i] as EffectPlayer;
			if( null == effPlayer.clip )
				continue;
			effPlayer.Play( hangeIndex, playWithIgnoreEffect );
		}
	}
	
	public void OnAnimNeedThrowGo(int throwIndex)
	{
		// No "ThrowGo" callback is raised here, unlike in AnimationWrap.
		if( null == mAnimator )
			return ;
		
		Component[] comps = transform.GetComponents( typeof(EffectPlayer) );
		
		if( null == comps )
			return ;
		
		EffectPlayer effPlayer = null;
		
		for( int i = 0, icnt = comps.Length; i < icnt; ++i )
		{
			effPlayer = comps[i] as EffectPlayer;
			if( null == effPlayer.clip )
				continue;
			effPlayer.PlayAudio( throwIndex, playWithIgnoreEffect );
		}		
	}
	
	public void OnAnimPlayEvent( EPlayAnimType eType )
	{
		if( eType == EPlayAnimType.eSkill && null != transform.parent.gameObject )
		{
			AttackPlayer playObj = transform.parent.gameObject.GetComponent(typeof(AttackPlayer)) as AttackPlayer;
            
			if( null != playObj && !playObj.IgnoreAnimRootAnimEvent )
			{
				playObj.ReceiveAnimEvent(eType);
			}
		}
	}	

    /// <summary>
    /// Same mapping as in AnimationWrap, with Once as the fallback.
    /// </summary>
    private WrapMode GetWrapMode(EPlayMode mode)
    {
        WrapMode m = WrapMode.Once;
        switch ( mode )
        {
            case EPlayMode.eLoop:
                m = WrapMode.Loop;
                break;
            case EPlayMode.eOnce:
                m = WrapMode.Once;
                break;
            case EPlayMode.ePingPong:
                m = WrapMode.PingPong;
                break;
            case EPlayMode.eSingle:
                m = WrapMode.Once;
                break;
        }
        return m;
    }
}
