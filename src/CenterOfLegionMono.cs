/*
 * Keeps this object's transform placed on a formation of tracked units so that a camera can follow
 * them. Begin picks the offense or defense anchor child, caches the transforms of itemGos and
 * places the object at once. While not paused, Update recomputes the position every few frames and
 * then fires any callbacks added through AttachUpdate. Units whose name contains "enemy" only feed
 * an enemy centre used for comparison; the other units set the position. Stop and Clear drop the
 * cache, and after that CalCamPos returns without moving anything.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ZensaRix.Db;
using ZensaRix.Util;
using ZensaRix.MLan;
using Welvavex.Logic;
using ZensaRix.Res;
using Welvavex.Logic.Stage;
using Welvavex.Logic.Role.CoDef;
using Welvavex.Logic.Role;

public class CenterOfLegionMono : MonoBehaviour
{
    public List<GameObject> itemGos;
    public Camera curCam;
    public string OffenesPath = "OffensePos";
    public string DefensePath = "DefensePos";
    private List<Transform> cacheTrans;
    private GameObject CurCamPos;
    private bool pause = true;

    private int delayTimes = 0;
    private int frameDelta = 2;

    private int SW, SH;
    private Vector3 lastCamPos;

    /// <summary>
    /// Slope and intercept for MagWeight. Start sets a to -0.41666666 and b to -a * MAX_VIEW_RANG,
    /// which is 37.5.
    /// </summary>
    private float a = 1f;
    private float b;
    private float ourPosWeight = 1f;
    private Vector3 offset_hideFromBtn = Vector3.zero;
    public const float MAX_VIEW_RANG = 90f;
    public const float MIN_VIEW_RANG = 30f;

    void Start() { 
        lastCamPos = transform.position;

        a = -0.41666666f;
        b = a * MAX_VIEW_RANG * -1;

        SW = Screen.width;
        SH = Screen.height;

        offset_hideFromBtn = new Vector3(0f, 0f, 0f);
    }

    public void SetMainCam(Camera aCam)
    {
        curCam = aCam;
    }

    /// <summary>
    /// itemGos must be set first. Because the object is placed here and delayTimes is zeroed, the
    /// first Update after Begin does not recompute straight away.
    /// </summary>
    public void Begin(bool offense)
    {
        if (itemGos == null)
        {
            Logger.Assert(false, " need set itemGos first!");
            return;
        }

        CurCamPos = transform.FindChild(offense ? OffenesPath : DefensePath).gameObject;
        if (null == curCam)
            curCam = Camera.main;

        pause = false;
        UpdateItems(itemGos);
        CalCamPos();
        delayTimes = 0;
    }

    /// <summary>
    /// Rebuilds the transform cache from scratch and skips null entries. A null or empty list
    /// leaves an empty cache, so CalCamPos returns without moving.
    /// </summary>
    public void UpdateItems(List<GameObject> gos)
    {
        itemGos = gos;

        cacheTrans = new List<Transform>();
        if (itemGos == null || itemGos.Count <= 0)
            return;

        for (int i = 0, max = itemGos.Count; i < max; i++)
        {
            if (null == itemGos[i])
                continue;

            cacheTrans.Add(itemGos[i].transform);
        }
    }
    event Void_Void updateCb;

    public void Stop()
    {
        cacheTrans = null;
        pause = true;
    }

    public void Pause(bool pause)
    {
        this.pause = pause;
    }

    void Update()
    {
        if (pause)
            return;

        // The counter advances twice while below frameDelta. From 0 it jumps to 2, and on the next
        // frame the test fails at 2 and CalCamPos runs. With frameDelta 2 the position is
        // therefore recomputed every second frame.
        if (delayTimes++ < frameDelta)
            delayTimes++;
        else
        {
            CalCamPos();
            delayTimes = 0;
        }

        if (updateCb != null)
            updateCb();
    }

    public void AttachUpdate(Void_Void updateCb)
    {
        this.updateCb += updateCb;
    }

    public void DetachUpdate(Void_Void updateCb)
    {
        this.updateCb -= updateCb;
    }

    /// <summary>
    /// Only active non-enemy units decide the position. x comes from the unit furthest along x, z
    /// comes from the unit with the lowest z, and y keeps the current height.
    /// </summary>
    public void CalCamPos()
    {
        Vector3 pCenterPos = Vector3.zero;
        Vector3 cCenterPos = Vector3.zero;
        Vector3 fixVector = Vector3.zero;
        Vector3 maxXPos = Vector3.zero;
        Vector3 minZPos = Vector3.zero;
        minZPos.z = 9999f;
        maxXPos.x = -9999f;

        if (cacheTrans == null || cacheTrans.Count <= 0)
            return;

        List<int> removeIndex = new List<int>();
        int pEnableCount = 0; Vector3 tempPos;
        int cEnableCount = 0;
        bool isEnemy = false;
        for (int i = 0, max = cacheTrans.Count; i < max; i++)
        {
            // Destroyed units are noted here and removed after the loop, so the loop's indices
            // stay valid.
            if (null == cacheTrans[i])
            {
                removeIndex.Add(i);
                continue;
            }

            if (!cacheTrans[i].gameObject.activeInHierarchy)
                continue;
            isEnemy = cacheTrans[i].name.Contains("enemy");
            tempPos = cacheTrans[i].position;

            if (!isEnemy)
            {
                pCenterPos += tempPos;
                ++pEnableCount;
            }

            if (isEnemy)
            {
                cCenterPos += tempPos;
                ++cEnableCount;
            }

            if (!isEnemy)
            {
                if (tempPos.z < minZPos.z)
                    minZPos = tempPos;

                //需要按照坐标确认position最右边的 max x坐标
                if (tempPos.x > maxXPos.x)
                    maxXPos = tempPos;
            }
        }

        pCenterPos *= MathUtil.OneDivIndex[pEnableCount]; cCenterPos *= MathUtil.OneDivIndex[cEnableCount];

        if (removeIndex != null && removeIndex.Count > 0)
        {
            // Removal runs in reverse index order so that each RemoveAt does not shift the indices
            // still waiting to be removed.
            for (int i = removeIndex.Count - 1; i >= 0; i--)
            {
                if (cacheTrans.Count > removeIndex[i])
                    cacheTrans.RemoveAt(removeIndex[i]);
            }
        }

        // With no active non-enemy unit the object stays where it is, though dead entries have
        // already been pruned.
        if (pEnableCount <= 0)
            return;

        Vector3 newPos = new Vector3();
        newPos.y = transform.position.y;

        // The (15, 0, -20) shift applies when the max-x and min-z units share an x, as a single
        // unit does, or when the non-enemy centre lies behind the enemy centre in z. Example: one
        // unit at (8, 0, 3) gives x 23 and z -17.
        if (Mathf.Approximately(maxXPos.x, minZPos.x) || pCenterPos.z < cCenterPos.z)
            fixVector = new Vector3(15, 0, -20);

        newPos.x = maxXPos.x + fixVector.x;
        newPos.z = minZPos.z + fixVector.z;

        lastCamPos = newPos + offset_hideFromBtn;
        transform.position = lastCamPos;
    }

    /// <summary>
    /// Returns vec unchanged below MIN_VIEW_RANG. Otherwise it rescales vec to length a * |vec| +
    /// b, which falls linearly from 25 at length 30 to 0 at length 90. The test uses mag, while the
    /// new length uses vec's own magnitude.
    /// </summary>
    public Vector3 MagWeight(Vector3 vec, float mag)
    {
        if (mag < MIN_VIEW_RANG)
            return vec;
        return vec.normalized * (vec.magnitude * a + b);
    }

    public GameObject GetCurCenter()
    {
        return CurCamPos;
    }

    /// <summary>
    /// Resets every field but leaves pause false, so Update keeps running. With cacheTrans null,
    /// each CalCamPos call returns at once.
    /// </summary>
    public void Clear()
    {
        updateCb = null;
        itemGos = null;
        curCam = null;
        pause = false;
        cacheTrans = null;
        CurCamPos = null;
        delayTimes = 0;
        frameDelta = 2;
        lastCamPos = Vector3.zero;
    }
}
