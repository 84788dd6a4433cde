/*
 * Wraps a legacy Animation component behind IAnimator: it plays clips by name with a wrap mode,
 * start time and speed, and it pauses or resumes by zeroing and restoring a clip speed. It also
 * relays animation events to registered callbacks, to EffectPlayer components on the same object,
 * and to an AttackPlayer on the parent. Awake finds the Animation component and Start collects the
 * EffectPlayers. Before Play and before effects are triggered, each player's offsetScale entries
 * are synced to the parent's lossyScale whenever that scale has changed.
 */
using UnityEngine;
using Welvavex.Logic.Role.Anim;
using ZensaRix.Util;

/// <summary>动画操作包裹类
/// 
/// </summary>
public class AnimationWrap : MonoBehaviour, IAnimator
{
	/// <summary>
	/// Set by Awake, the constructor or SetAnimation; every public method checks it for null and
	/// returns early or returns a sentinel.
	/// </summary>
	Animation mAnimation;
	
	/// <summary>
	/// Filled once in Start, so UpdatePlayersOffsetScale does nothing before Start has run.
	/// </summary>
	private Component[] effPlayers;
	private AnimEventCB aAnimEventCb;
	
	public bool playWithIgnoreEffect = true;

	/// <summary>
	/// Speed saved by Pause and written back by Resume; it starts at 1, so Resume without an
	/// earlier Pause sets the speed to 1.
	/// </summary>
	private float mLastPauseSpeed = 1.0f;
	
	/// <summary>
	/// Last parent scale written into the effect players. Because it starts at one, a parent at
	/// unit scale never causes a write; a parent at (2,2,2) is written once, and later calls skip
	/// until the scale changes.
	/// </summary>
	private Vector3 cacheScale = Vector3.one;

    public AnimationWrap(Animation animComp)
    {
        mAnimation = animComp;
    }

	private Animation animation
	{
		get
		{
			return mAnimation;
		}
	}
	
	private void Awake()
	{
		// A missing component leaves mAnimation null, which the methods below check.
		mAnimation = GetComponent("Animation") as Animation;
		Logger.Assert( null != mAnimation, " 3D Animator Get failed !! !! ");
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
		
		// Skips the work when there is no parent or the parent's world scale matches the cached
		// one.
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
	
	public void SetAnimation( Animation animComp )
	{
		mAnimation = animComp;
	}
	
	//只设置当前动画为停止状态，并重至到动画第一帧
	public void Stop()
	{
		if( null == mAnimation )
			return ;
		
		mAnimation.Stop();
	}
	
	//设置当前动画的播放速度，也可说是帧率，作用于当前效果时间。
	public void SetCurrentClipFps( float fps )
	{	
		if( null == mAnimation )
			return;
		
		// Looks up the state by the component's default clip name, not by the clip Play started
		// last; Pause and Resume use the same lookup.
		AnimationState state = mAnimation[mAnimation.clip.name];
		if( !Logger.Assert( null != state, "warning! no animation found currently!" ) )
			return;
		
		state.speed = fps;
	}

    //获取当前动画的播放速度，也可说是帧率，作用于当前效果时间。
    public float GetCurrentClipFps()
    {
        // -1 is the sentinel for a missing component or state.
        if (null == mAnimation)
            return -1.0f;

        AnimationState state = mAnimation[mAnimation.clip.name];
        if (!Logger.Assert(null != state, "warning! no animation found currently!"))
            return -1.0f;

        return state.speed;
    }
    //获取指定动画的播放速度，也可说是帧率。
    public float GetClipFpsByName(string name)
    {
        if (null == mAnimation)
            return -1.0f;

        AnimationState state = mAnimation[name];
        if (!Logger.Assert(null != state, "warning! no animation found currently!"))
            return -1.0f;

        return state.speed;
    }
    public float GetClipTimeSecondByName(string animName)
    {
        if (null == mAnimation)
            return -1.0f;

        AnimationState state = mAnimation[animName];
        // Unlike the speed getters, this lookup does not assert, so an unknown name simply yields
        // -1.
        if (null == state)
            return -1.0f;

        return state.length;
    }

    //判断动画组件是否可用
    public bool IsEnable()
    {
        if (null == mAnimation)
            return false;
        return mAnimation.enabled;
    }

    //设置动画组件是否可用
    public void Enable(bool enable)
    {
        if (null == mAnimation)
            return;
        mAnimation.enabled = enable;
    }
	
	/// <param name="animName">animation name</param>
	/// <param name="clipStartTime">当前设定的AnimName动画从这时开始播放</param>
	public void Play( string animName, float clipStartTime, EPlayMode mode, float clipFps )
	{
		if( null == mAnimation )
			return;
		
		//如果当前已有动画在播放，且要播的动画是一样的，那么什么也不做
		//PS：如果要做动画连击的话，这么写是肯定跑不起来的，需要重新设计连击方式
		if( mAnimation.IsPlaying(animName) )
			return;
		
		// Syncs the scale first so effects fired by this clip use the parent's current scale.
		UpdatePlayersOffsetScale();
		
		AnimationState state = mAnimation[animName];
		if( !Logger.Assert( null != state, "warning! not found animation [" + animName + "]") )
			return;
		
		// A zero speed is treated as 1 so the clip never starts frozen; negative values pass
		// through unchanged.
		if( clipFps == 0 )
			clipFps = 1.0f;
		
		// The state is set up before mAnimation.Play. For example, Play("run", 0.5f, eLoop, 0)
		// loops from 0.5 s at speed 1.
		state.wrapMode = GetWrapMode(mode);
		state.time	  = clipStartTime;
		state.speed   = clipFps;
		
		mAnimation.Play(animName);
	}
	
	public bool IsPlay( string animName )
	{
		if( null == mAnimation )
			return false;
		
		return mAnimation.IsPlaying(animName);
	}
	
	public void AddAnimEventCB( AnimEventCB cb )
	{
		aAnimEventCb += cb;
	}
	
	public void RemoveAnimEventCB( AnimEventCB cb )
	{
		aAnimEventCb -= cb;
	}
	
	/// <summary>
	/// OnAnimNeedThrowGo and OnTriggerHitPoint call this with fixed keys; it can also be called
	/// directly with any key.
	/// </summary>
	public void OnAnimEventCb(string eventKey)
	{
		if( aAnimEventCb != null )
		{
			aAnimEventCb(eventKey);
		}
	}
	
	public void Pause()
	{
		if( null == mAnimation )
			return ;
		
		AnimationState state = mAnimation[mAnimation.clip.name];
		
		if( null == state )
			return ;
		
		// Calling Pause twice saves 0 as the speed, so a later Resume keeps the clip frozen.
		mLastPauseSpeed = state.speed;
		state.speed = 0.0f;
	}
	
	public void Resume()
	{
		if( null == mAnimation )
			return ;
		
		AnimationState state = mAnimation[mAnimation.clip.name];
		
		if( null == state )
			return ;
		
		state.speed = mLastPauseSpeed;
	}
	
	public void HangeAndPlay(int hangeIndex)
	{	
		if( null == animation )
			return ;
		
		if( null == animation.clip )
			return ;
		
		// Fetches the players again on each call, so players added after Start are included; only
		// players with a clip are played.
		Component[] comps = transform.GetComponents( typeof(EffectPlayer) );
		
		if( null == comps )
			return ;
		
		UpdatePlayersOffsetScale();
		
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
		// The callback fires before the null checks, so listeners get "ThrowGo" even without an
		// animation component.
		OnAnimEventCb("ThrowGo");
		if( null == animation )
			return ;
		
		if( null == animation.clip )
			return ;
		
		Component[] comps = transform.GetComponents( typeof(EffectPlayer) );
		
		if( null == comps )
			return ;
		
		UpdatePlayersOffsetScale();
		EffectPlayer effPlayer = null;
		
		for( int i = 0, icnt = comps.Length; i < icnt; ++i )
		{
			effPlayer = comps[i] as EffectPlayer;
			if( null == effPlayer.clip )
				continue;
			effPlayer.PlayAudio( throwIndex, playWithIgnoreEffect );
		}
	}
	
	public void OnTriggerHitPoint()
	{
		OnAnimEventCb("HitPoint");
	}
	
	public void OnAnimPlayEvent( EPlayAnimType eType )
	{
		// Only eSkill events are forwarded, and the AttackPlayer can opt out through
		// IgnoreAnimRootAnimEvent.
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
    /// Both eOnce and eSingle map to Once, and any unlisted mode also falls back to Once.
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
