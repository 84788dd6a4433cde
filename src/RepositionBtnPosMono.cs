/*
 * Places buttons at the positions of this object's child slots. Awake counts the slots, disables
 * the component when there are none, and records whether the count is odd or even. SetBtnPos
 * copies a slot's position onto a button, and GetIndexOffset gives how many slots to skip so a
 * smaller set of buttons sits in the middle.
 */
using UnityEngine;

public  class RepositionBtnPosMono : MonoBehaviour
{

    public const int MaxCountOdd = 5; //奇数 最大按钮数
    public const int MaxCountEven = 4; //偶数 最大按钮数

    private int childCount = 0; //目标子节点数
    private EBtnPosType posType = EBtnPosType.Odd; //按钮位置类型 odd奇数  even偶数
    Transform mTran = null;

    void Awake()
    {
        mTran = transform;
        childCount = mTran.childCount;
        if (0 == childCount)
            enabled = false;

        // For example, 4 children give Even and 5 give Odd.
        posType = (0 == childCount % 2) ? EBtnPosType.Even : EBtnPosType.Odd;
    }

    public void SetBtnPos(GameObject btnGo, int index)
    {
      
        //这样做避免 unity 最后添加到gameobject parent的子对象有问题
        if ( index >= childCount)
            return;

        // The world position is copied, so the button lands on the slot whatever its own parent
        // is.
        btnGo.transform.position = mTran.GetChild(index).position;
        
       
    }

    //放在列表页面 添加至父节点在遍历index 不准问题  乱了
    public int GetIndexOffset(int aCount,EBtnPosType epType) 
    {
        int MaxCount = (epType == EBtnPosType.Odd) ? MaxCountOdd:MaxCountEven;
        // Half of the unused slots, rounded down: Odd (5) with 3 buttons gives 1, Even (4) with 2
        // buttons gives 1, and a count above the maximum gives a negative offset, e.g. 7 on Odd
        // gives -1.
        return (MaxCount - aCount) >> 1;
    }

    public EBtnPosType mPosType
    {
        get { return posType; }
    }

}
