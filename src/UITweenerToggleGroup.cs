/*
 * Opens and closes a panel by playing the animations of a PlayAnimationTogether on the same
 * object. The open state is also kept in the static savedOpen, so it is shared by every instance
 * and carries over to the next Init call, which restores it before playing.
 */
using UnityEngine;
using ZensaRix.Event;

/// <summary>
/// 切换动画组，使用切换动画功能
/// </summary>
[RequireComponent(typeof(PlayAnimationTogether))]
public class UITweenerToggleGroup : MonoBehaviour
{
    public delegate void ToggleCB(bool isOpen);

    public ToggleCB toggleCallBack;

    /// <summary>
    /// 首次是否打开
    /// </summary>
    public bool firstIsOpen = true;
    
    /// <summary>
    /// 是否处于打开状态
    /// </summary>
    public bool curIsOpen = true;

    /// <summary>
    /// Static: one value for all instances, kept between panels.
    /// </summary>
    private static bool savedOpen = true;
    
    /// <summary>
    /// 打开关闭动画
    /// </summary>
    private PlayAnimationTogether pAnim;

    void Awake()
    {
        pAnim = GetComponent(typeof(PlayAnimationTogether)) as PlayAnimationTogether;    
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Init()
    {
        // Restores the last state; when closed, the animated objects are hidden first.
        curIsOpen = savedOpen;

        if (null == this.pAnim)
        {
            return;
        }

        if (!curIsOpen)
        {
            for (int i = 0; i < pAnim.animComps.Count; i++)
            {
                pAnim.animComps[i].gameObject.SetActive(curIsOpen);
            }
        }


    // Sets the factor for the restored state, passing 10000 where OnClick passes 1.
    pAnim.SetAnimFactor(curIsOpen ? 0 : 1, 10000);

        pAnim.Play(curIsOpen);
    }

    /// <summary>
    /// 手动触发打开
    /// </summary>
    public void Open()
    {
        // Toggles only from closed to open; an open group stays as it is.
        if (!curIsOpen)
        {
            OnClick();
        }
    }

    private void OnClick()
    {
        curIsOpen = !curIsOpen;
        savedOpen = this.curIsOpen;
        for (int i = 0; i < pAnim.animComps.Count; i++)
        {
            // Inactive animated objects are reactivated so the animation can play in either
            // direction.
            if (!pAnim.animComps[i].gameObject.activeInHierarchy)
            {
                pAnim.animComps[i].gameObject.SetActive(true);
            }
        }

        pAnim.SetAnimFactor(curIsOpen ? 0 : 1, 1);

        if (toggleCallBack != null)
        {
            // The callback receives the new state before the animation starts.
            toggleCallBack(savedOpen);
        }
        if (null != pAnim)
        {
            pAnim.Play(savedOpen);
        }
    }
}
