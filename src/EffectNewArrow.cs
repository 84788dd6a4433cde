/*
 * Places and orients an arrow between two points. SetBlockInfo centres the object on the midpoint
 * of beginPos and endPos, turns it about Y by an angle derived from the segment direction against
 * the srcPos-to-desPos direction, then tilts it 90 degrees about Z. It does nothing until Start
 * has cached the GameObject.
 */
using UnityEngine;
using ZensaRix.Util;

public class EffectNewArrow : MonoBehaviour {
    private GameObject thisGo;
    public float width = 1f;
    public float thick = 0.2f;
    private Quaternion thisRotation;
	
    void Start()
    {
        thisGo = this.gameObject;

        thisRotation = thisGo.transform.localRotation;
    }

    public void SetBlockInfo(
        Vector3 beginPos,
        Vector3 endPos,
        Vector3 srcPos,
        Vector3 desPos,
		float xScale,
		float yScale,
		float zScale
        
		)
    {
        
        if (null!=thisGo)
        {
            Vector3 midPos = (beginPos + endPos) * 0.5f;
            thisGo.transform.position = midPos;
			
			if( yScale <= 0.5f )
            {
                yScale = 0.5f;
            }
			
            Vector3 temp = (endPos - midPos).normalized;
            Vector3 tempDir = (desPos - srcPos).normalized;
            
            float _dot = 0f;
            float tempL = 0f;
            if( temp == tempDir )
            {
                tempL = 90f;
            }
            else
            {
                _dot = Vector3.Dot(temp, tempDir);

                float _hd = MathUtil.ACos(_dot);
                tempL = _hd*Mathf.Rad2Deg;
            
                float dotUp = Vector3.Dot(temp, Vector3.up);
                // Example: direction (0, 0.6, 0.8) against (0, 0, 1) has dot 0.8, about 36.87
                // degrees; its up component 0.6 is positive, so the yaw is 126.87. A segment with
                // zero up component that differs from the reference gets 180.
                tempL =dotUp > 0f ? tempL+90f : (dotUp < 0f ?90-tempL:180f);
            }
  
			Quaternion qua = Quaternion.identity;
			qua.eulerAngles = new Vector3( 0f, tempL, 0f );
            
			thisRotation = qua;
			
			thisRotation = Quaternion.Euler( 0.0f,0.0f, 90.0f )*thisRotation;
			
            thisGo.transform.localRotation = thisRotation;

			
        }
    }
}
