using UnityEngine;

/// <summary>
/// The battle camera's move range: InitMoveRange takes two opposite corners of the field (the
/// battle pan camera's end and begin points), and SetPos moves a transform by an offset, keeping
/// its x and z between those corners.
/// </summary>
public class ClampOffsetOnBattle
{
    private static ClampOffsetOnBattle inst = null;

    public static ClampOffsetOnBattle GetInstance()
    {
        if (null == inst)
        {
            inst = new ClampOffsetOnBattle();
        }
        return inst;
    }

    private bool hasRange = false;
    private Vector3 minPos;
    private Vector3 maxPos;

    public void InitMoveRange(Vector3 cornerA, Vector3 cornerB)
    {
        minPos = new Vector3(Mathf.Min(cornerA.x, cornerB.x), 0f, Mathf.Min(cornerA.z, cornerB.z));
        maxPos = new Vector3(Mathf.Max(cornerA.x, cornerB.x), 0f, Mathf.Max(cornerA.z, cornerB.z));
        hasRange = true;
    }

    /// <summary>
    /// Without a range set the offset is applied as it is.
    /// </summary>
    public void SetPos(Transform tran, Vector3 offset)
    {
        if (null == tran)
        {
            return;
        }
        Vector3 pos = tran.position + offset;
        if (hasRange)
        {
            pos.x = Mathf.Clamp(pos.x, minPos.x, maxPos.x);
            pos.z = Mathf.Clamp(pos.z, minPos.z, maxPos.z);
        }
        tran.position = pos;
    }
}
