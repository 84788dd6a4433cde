/*
 * Base type for a move from srcPos to desPos over duration, with OnStepEvent taking a progress
 * value and OnReachedEvent taking the final position. Every method body here is empty, so calls do
 * nothing unless a derived class overrides them.
 */
using UnityEngine;

public class CalculateMove {

    public delegate void OnCalculateOver(Vector3 _inPos);
	public OnCalculateOver OnReachedEvent;

	public delegate void OnCalculate(float _progress);
	public OnCalculate  OnStepEvent;
	
	public Vector3 srcPos { get; set; }
	public Vector3 desPos { get; set; }
	
	public float	duration;

	public virtual void	Start()
	{}

	public virtual void Start(Vector3 p0, Vector3 p2, float _duration, OnCalculateOver _calculateOverCb = null, OnCalculate _calculateCb = null)
	{
	}

	public virtual void Start(Vector3 p0, Vector3 p1, Vector3 p2, float _duration, OnCalculateOver _calculateOverCb = null, OnCalculate _calculateCb = null)
	{
	}

	/// <summary>
	/// Both progress and inPos are passed by ref, so an override can write them back to the caller.
	/// </summary>
	public virtual void Step(float _deltaTime, ref float _progress, ref Vector3 inPos)
	{
	}

	public virtual void Pause(bool flag)
	{
	}

	public virtual void SetDesPos(Vector3 p2)
	{
	}

	public virtual void SetCalculateType(ECalculateType type)
	{

	}

	public virtual void End(Vector3 _desPos)
	{

	}
}
