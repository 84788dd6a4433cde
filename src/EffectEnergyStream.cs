/*
 * Plays one energy-stream effect with two parts. The first is a line renderer drawn from a ground
 * point under a screen position to a target object. The second is a projectile group (maskGroup
 * with a child stream instance) that travels in a straight line to the target. SetTargetGo stores
 * the target and timings, configures the StraightLineMove and recreates the child stream if
 * needed; StartMove activates the object and starts both the overall timer and the travel. When
 * duration elapses or the target disappears, OnReached stops everything, resets through Suicide
 * and raises onSteamReachedWithoutAttr.
 */
using UnityEngine;
using System;
using ZensaRix.Util;
using ZensaRix.Time;
using ZensaRix.Res;


public class EffectEnergyStream : EffectBase
{
	public Transform subStreamTrans;
    public GameObject maskGroup;//forbid this, but child mask_missile_05

    public LineRenderer elctricBall;
    public float aroundSpeed = 3f;
    public float aroundRadius = 2f;
    public float moveRadius = 5f;
    public float moveSpeed = 3f;
    /// <summary>
    /// duration bounds the whole effect, while steamDuration is the travel time of the projectile
    /// group.
    /// </summary>
    public float duration = 0.3f;
    public float steamDuration = 0.3f;
    public float acceleration = 0.05f;

    private float curRadius = 0;
    private Vector3 rPos = new Vector3(0, 1f);
    private float degreeSpeed = 0;
    private int type = 0;

    private Vector3 lastSrcPos = Vector3.zero;
    private Vector2 clickScreenPos = Vector2.zero;
    private int curIndex = 0;
    private string mask_14_path = "Role/Prefab/mask_missile_14.prefab";
    private AssetRef streamRef = null;
    private GameObject streamGo = null;
    private GameObject targetGo = null;
    private float tempTime = 0;

    public delegate void OnStreamReached(Vector3 pos);
    public OnStreamReached onStreamReachedCb;
    public EffectEnergySteamMgr.OnSteamSuicide onSteamReachedWithoutAttr;

    private StraightLineMove straight;
    Vector3 newPos = Vector3.zero;// 最新的位置
    Vector3 srcPos = Vector3.zero;
    private float newProgress = 0f;
    private bool running = false;
    private bool streamRunning = false;
    void Start()
    {
        if (null == straight)
        {
            straight = new StraightLineMove();
        }

        if (null == streamRef)
        {
            streamRef = IResFact.Inst().LoadAssetImmediately(mask_14_path, true);
            streamGo = Instantiate(streamRef.Asset, Vector3.zero, Quaternion.identity) as GameObject;
            streamGo.transform.parent = maskGroup.transform;
            streamGo.transform.localPosition = Vector3.zero;
        }
        subStreamTrans = streamGo.transform;
        // An instance that has not been started hides itself, so pooled copies stay inactive until
        // StartMove.
        if (!running)
        {
            gameObject.SetActive(false);
        }
    }

    void Update()
    {
        if (running)
        {
            if (tempTime < duration)
            {
                tempTime += UnityEngine.Time.deltaTime;
                // A destroyed or missing target ends the effect early.
                if (null == targetGo||null == targetGo.transform)
                {
                    OnReached();
                }
                else
                {
                    Vector3 targetPos = targetGo.transform.position;
                    elctricBall.enabled = true;
                    elctricBall.SetPosition(0, lastSrcPos);
                    elctricBall.SetPosition(1, targetPos);
                    //fix mainTextureOffset
                    Vector2 offset = elctricBall.sharedMaterial.mainTextureOffset;
                    // The texture's x offset is randomized every frame. Because this writes
                    // sharedMaterial, the change applies to every renderer using that material.
                    offset.x = UnityEngine.Random.value;
                    elctricBall.sharedMaterial.mainTextureOffset = offset;

                    if (streamRunning)
                    {
                        straight.SetDesPos(targetGo.transform.position);
                        // Each step adds acceleration times progress to the frame time, so the
                        // travel speeds up. With acceleration 0.05 at progress 0.5, a frame is
                        // stepped 0.025 s further.
                        straight.Step(Clock.GetInstance().GetUnityDeltaTime() + acceleration * newProgress, ref newProgress, ref newPos);
                        // Direction is measured from the line's start point rather than from the
                        // previous position, so the group faces away from the source.
                        maskGroup.transform.rotation = Quaternion.FromToRotation(-Vector3.forward, newPos - lastSrcPos);
                        maskGroup.transform.position = newPos;
                        UpdateSubStream(newProgress);
                    }

                    Vector3 curPos = Vector3.zero;
                    // The line's start is refreshed each frame from the ground point that
                    // MathUtil.ScreenPos2GroundPos gives for clickScreenPos.
                    MathUtil.ScreenPos2GroundPos(clickScreenPos, out curPos);
                    if (lastSrcPos != curPos)
                    {
                        lastSrcPos = curPos;
                    }
                }
            }
            else
            {
                //移动时间大于规定的时间 强制孤注一掷
                OnReached();
            }

        }
    }
    /// <summary>
    /// Releases the child stream instance and the loaded prefab reference.
    /// </summary>
    private void Destroy()
    {
        if (null != streamGo)
        {
            DestroyImmediate(streamGo);
            streamGo = null;
        }
        streamRef.Release();
        streamRef = null;
    }

    /// <summary>
    /// 更新子流
    /// </summary>
    /// <param name="_progress"></param>
    private void UpdateSubStream(float _progress)
    {
        // Type 1 circles the child stream around the group. The radius grows linearly to
        // aroundRadius at half progress and then shrinks back to 0; for example, progress 0.25
        // with aroundRadius 2 gives radius 1.
        if (type == 1)
        {
            if (_progress <= 0.5f)
            {
                curRadius = _progress * 2f * aroundRadius;
            }
            else
            {
                curRadius = (1f - _progress) * 2f * aroundRadius;
            }


            Vector3 reletive = rPos * curRadius;
            float time = _progress * duration;
            // The angle is time times degreeSpeed in degrees, wrapped to 360, converted to radians
            // and halved, because a quaternion (0, 0, sin θ/2, cos θ/2) rotates by θ about z. With
            // aroundSpeed 10 (3600°/s) and time 0.01 s, the offset turns 36°.
            float theta = ((time * degreeSpeed) % 360f) * 0.017453292f * 0.5f;
            Quaternion q = new Quaternion(0, 0, (float)Mathf.Sin(theta), (float)Mathf.Cos(theta));
            reletive = q * reletive;
            subStreamTrans.position = maskGroup.transform.position + reletive;
        }
        else if (type == -1)
        {

            if (_progress <= 0.5f)
            {
                curRadius = _progress * 2f * aroundRadius;
            }
            else
            {
                curRadius = (1f - _progress) * 2f * aroundRadius;
            }
            // Type -1 jitters the child by random whole steps of 1 to 10 on x and y, scaled by
            // curIndex. On runs where curIndex is 0, the offset is zero.
            float xAdd = UnityEngine.Random.Range(1, 11);
            xAdd *= curIndex;

            float yAdd = UnityEngine.Random.Range(1, 11);
            yAdd *= curIndex;

            Vector3 newStreamPos = new Vector3(xAdd, yAdd, 0);
            subStreamTrans.position = maskGroup.transform.position + newStreamPos;
        }
        else if (type == 0)
        {
        }
    }
    private void Suicide()
    {
        // curIndex alternates between 0 and 1 with each finished run.
        curIndex = (curIndex + 1) % 2;

        degreeSpeed = 0;
        targetGo = null;
        curRadius = 0;
        newProgress = 0f;
        elctricBall.enabled = false;

        // The child stream instance is destroyed here, and SetTargetGo creates a fresh one for the
        // next run.
        DestroyImmediate(streamGo);
        streamGo = null;

        gameObject.SetActive(false);
    }

    private void OnMoveReached(Vector3 inPos)
    {
        // The flag makes arrival handling run only once, since StraightLineMove repeats its
        // reached event on each later Step. Arrival ends only the travel, not the effect.
        if (streamRunning)
        {
            streamRunning = false;
            if (null != subStreamTrans)
            {
                subStreamTrans.gameObject.SetActive(false);
            }

            if (null != onStreamReachedCb)
            {
                onStreamReachedCb(inPos);
            }
        }
    }
    private static int callNextMax = MaxCallNext;
    private void OnReached()
    {

        if (running)
        {
            running = false;
            OnMoveReached(Vector3.zero);
            if (callNextMax < 0)
            {
                callNextMax = MaxCallNext;
            }
            Suicide();
        }
        // This callback runs even when the effect was not running, for example when SetTargetGo
        // receives a null target.
        if (null != onSteamReachedWithoutAttr)
        {
            onSteamReachedWithoutAttr();
        }
    }
    private void OnStep(float progress)
    {

    }

    private const int MaxCallNext = 15;
    public void SetTargetGo(Vector3 _srcPos, GameObject _go, Vector2 _clickScreenPos, float _duration = 1f, float _streamDuration = 0.5f)
    {
        if (null == _go)
        {
            OnReached();
            return;
        }
        srcPos = _srcPos;
        targetGo = _go;
        clickScreenPos = _clickScreenPos;
        duration = _duration;
        steamDuration = _streamDuration;

        tempTime = 0f;
        // aroundSpeed is converted to degrees per second, so it counts full turns per second.
        degreeSpeed = aroundSpeed * 360f;
        if (null == straight)
        {
            straight = new StraightLineMove();
        }
        straight.srcPos = srcPos;
        straight.desPos = targetGo.transform.position;
        straight.duration = steamDuration;
        // The callbacks are reattached on every setup, so a reused pooled instance reports to this
        // object's handlers.
        straight.OnReachedEvent = new CalculateMove.OnCalculateOver(OnMoveReached);
        straight.OnStepEvent = new CalculateMove.OnCalculate(OnStep);

        if (null == streamRef)
        {
            streamRef = IResFact.Inst().LoadAssetImmediately(mask_14_path, true);
        }
        if (null == streamGo)
        {
            streamGo = Instantiate(streamRef.Asset, Vector3.zero, Quaternion.identity) as GameObject;
            streamGo.transform.parent = maskGroup.transform;
            streamGo.transform.localPosition = Vector3.zero;
            subStreamTrans = streamGo.transform;
        }
    }
    public void StartMove()
    {
        // If SetTargetGo has not stored a target, nothing starts.
        if (null != targetGo)
        {
            maskGroup.transform.position = srcPos;
            gameObject.SetActive(true);
            running = true;
            streamRunning = true;
            straight.Start();
            lastSrcPos = srcPos;
        }                                                            
    }
}
