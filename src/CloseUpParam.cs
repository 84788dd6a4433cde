/*
 * Holds the settings for one camera close-up on a target object: the end callback and key, a
 * scale, a duration and a face-to-face flag.
 */
using UnityEngine;


public class CloseUpParam
{
    public GameObject                   targetGo;
    public FollowTargetCamera.OnCloseUpEnd  onCloseUpEnd;
    public string                       endKey;
    public float                        scale;
    public float                        duration;
    public bool                         faceToface;
    

    /// <summary>
    /// Only the target, callback and end key are required; omitted arguments give scale 0.8,
    /// duration 1.0 and faceToface false.
    /// </summary>
    public CloseUpParam(GameObject aTargetGo, FollowTargetCamera.OnCloseUpEnd aOnCloseUpEnd, string aEndKey, float aScale = 0.8f, float aDuration = 1.0f, bool aFaceToface = false)
    {
        targetGo = aTargetGo;
        onCloseUpEnd = aOnCloseUpEnd;
        endKey = aEndKey;
        scale = aScale;
		duration = aDuration;
        faceToface = aFaceToface;
    }
}
