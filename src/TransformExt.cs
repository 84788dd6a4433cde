/*
 * Scales the object per axis by offsetScale, relative to a baseline scale captured at Start and
 * OnEnable, in edit mode as well as play mode.
 */
using UnityEngine;

[ExecuteInEditMode]    //始终执行update
public class TransformExt : MonoBehaviour
{
    /// <summary>
    /// 控制偏移缩放
    /// </summary>
    public Vector3 offsetScale = Vector3.one;
    private Vector3 lastOffsetScale = Vector3.one;

    /// <summary>
    /// 原始缩放
    /// </summary>
    public Vector3 originScale = Vector3.one;

    /// <summary>
    /// 临时缩放值
    /// </summary>
    private Vector3 tempScale = Vector3.zero;



    void Start()
    {
        Init();
    }

    void OnEnable()
    {
        Init();
    }





	public void Init()
	{
		// The current scale becomes the baseline, including any offset already applied.
		originScale = transform.localScale;
		lastOffsetScale = offsetScale;
	}



    void Update()
    {
			// The scale is applied only when offsetScale changes; for example, origin (2,2,2) with
			// offset (1,0.5,1) gives (2,1,2).
			if (offsetScale != lastOffsetScale)
			{
		            tempScale.x = originScale.x * offsetScale.x;
		            tempScale.y = originScale.y * offsetScale.y;
		            tempScale.z = originScale.z * offsetScale.z;
		            transform.localScale = tempScale;
		            lastOffsetScale = offsetScale;
			}
    }
}
