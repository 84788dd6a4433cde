using UnityEngine;

/// <summary>
/// Sits on an enemy slot of a stage panel; AdjustY puts the slot at height y before a hero card
/// is put in it, since hero cards stand taller than the other slot contents.
/// </summary>
public class AdjustYMonoHandler : MonoBehaviour
{
    public float y = 0f;

    public void AdjustY()
    {
        Vector3 pos = transform.localPosition;
        transform.localPosition = new Vector3(pos.x, y, pos.z);
    }
}
