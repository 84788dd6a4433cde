/*
 * Controls the opening dialogue boards for a left and a right side and stretches background images
 * between two marker transforms. ShowBoard turns the board objects of one side on or off. Update,
 * while enabled, compares the begin and end marker positions with cached ones; when either marker
 * has moved, it runs UpdateLable and UpdateBackGround for each label that is set. UpdateBackGround
 * sets each background's x scale to the end marker's x offset as seen from the begin marker.
 */
using UnityEngine;
using System.Collections.Generic;
using ZensaRix.Util;

public class StoryBoardInfo : MonoBehaviour
{
    #region  const
    /// <summary>
    /// Side ids accepted by ShowBoard and UpdateLable.
    /// </summary>
    public const int leftSide = 4097; //通用开始格斗 left side saying
    public const int rightSide = 4098; //通用开始格斗 right say
    #endregion

    public Transform beginTran;
    public Transform endTran;

    public Transform backBegin;
    public Transform backEnd;

    public UILabel leftLabel;
    public UILabel rightLabel;
    /// <summary>
    /// 包含关系 通用格斗对白 如果没有 这里需要存放这背景版相关的对象 
    /// </summary>
    public GameObject[] leftBoard;
    public GameObject[] rightBoard;

    /// <summary>
    /// 收缩通用格斗对白的 背景图片
    /// </summary>
    public List<Transform> backGroundTran; // 编辑器数据 

    /// <summary>
    /// 缓存label位置 防止 算法不必要的缩放
    /// </summary>
    private Vector3 beginLabelCachePos = Vector3.zero;
    private Vector3 endLabelCachePos = Vector3.zero;
    private bool enabledUpdate = true;

    public void Init()
    {
        if (null == leftLabel || null == rightLabel)
        {
            // Missing labels only assert; Init goes on and turns updates on anyway.
            Logger.Assert(false, "Set leftLabel and rightLabel first  For StoryBoard!");
        }

        enabledUpdate = true;
    }

    /// <summary>
    /// 只有终析猎场 对战通用战斗介绍界面有对话框
    /// </summary>
    /// <param name="side"></param>
    /// <param name="show"></param>
    public void ShowBoard(int side, bool show)
    {
        // A side value other than the two constants does nothing.
        switch (side)
        {
            case leftSide:
                {
                    foreach(GameObject itemBoard in leftBoard)
                    {
                        if (null == itemBoard)
                            continue;

                        itemBoard.SetActive(show);
                    }
                   
                    break;
                }
            case rightSide:
                {
                    foreach(GameObject itemBoard in rightBoard)
                    {
                        if (null== itemBoard)
                            continue;
                        itemBoard.SetActive(show);
                    }
                    
                    break;
                }
        }
    }

    public void UpdateLable(int side)
    {
        // Any side other than rightSide uses the left label.
        UILabel storyLable = (side == rightSide) ? rightLabel : leftLabel;
        // Caching the marker positions here is what keeps Update from running this again until a
        // marker moves.
        beginLabelCachePos = beginTran.position;
        endLabelCachePos = endTran.position;

        if (null != storyLable)
        {
            //得到相对父节点 相对 Transform 位置 归一化结果
            Transform orgParentTrans = endTran.parent;
            // Briefly parenting endTran under beginTran turns its position into an offset in
            // beginTran's local space; the parent setter keeps the world position, and the old
            // parent is restored right after, so the hierarchy ends up unchanged.
            endTran.parent = beginTran;

            // Cast to int, so an offset of 12.7 gives 12.
            int maxLength = (int)endTran.localPosition.x;
            endTran.parent = orgParentTrans;

        }
    }

    public void UpdateBackGround()
    {
        if (null != backGroundTran)
        {
            Transform aTran = null;
            for (int i = 0, max = backGroundTran.Count; i < max; ++i)
            {
                aTran = backGroundTran[i];
                // The same reparenting step measures backEnd relative to backBegin; it is repeated
                // for every background, so all of them get the same length.
                Transform orgParentTrans = backEnd.parent;
                backEnd.parent = backBegin;
                float backGroundLen = backEnd.localPosition.x;

                Vector3 tLocalScale = aTran.localScale;
                // Only the x scale changes: an offset of 300 local units sets x scale to 300, and
                // y and z stay as they were.
                tLocalScale.x = backGroundLen;
                aTran.localScale = tLocalScale;

                backEnd.parent = orgParentTrans;
            }
        }
    }

    void Update()
    {
        if(enabledUpdate)
        {
            // Positions are cached only inside UpdateLable, so when both labels are unset this
            // check passes every frame and nothing is done.
            if (beginLabelCachePos != beginTran.position
            || endLabelCachePos != endTran.position)
            {
                if (null != leftLabel)
                {
                    Logger.LogMsg("LeftLabel Position:" + leftLabel.transform.position);
                    // When both labels are set, UpdateBackGround runs twice in one frame with the
                    // same result.
                    UpdateLable(leftSide);
                    UpdateBackGround();
                }

                if (null != rightLabel)
                {
                    Logger.LogMsg("RightLabel Position:" + rightLabel.transform.position);
                    UpdateLable(rightSide);
                    UpdateBackGround();
                }
            }

        }
    }
}
