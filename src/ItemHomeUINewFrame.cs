/*
 * Plays a reward pickup sequence: for each granted item an effect flies to the player info panel,
 * the army button or the bag button, and bursts there. When the list is done, the frame closes
 * itself. OnLoadAsset loads the prefab and OnLoadFinished sets it as root. OnActive then aligns
 * and reveals the targets in ShowFrame and starts a timer in PlayEffects whose ticks run RunTime
 * once per item; each flying effect calls MoveEndCB on arrival, which queues a burst that BombDis
 * later destroys. The fields curIndex, listCount, endPoint and curPlayItemtype carry state between
 * these callbacks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using ZensaRix.Res;
using ZensaRix.UI;
using ZensaRix.Time;
using ZensaRix.Util;
using Welvavex.Logic.UI;
using Welvavex.Logic.UI.Frame;
using Welvavex.Logic.UData;

/// <summary>
/// Frame driven entirely by timers and effect callbacks once activated; it closes itself through
/// the frame manager rather than waiting for the player.
/// </summary>
public class ItemHomeUINewFrame : GUIFrameDefaultImpl
{
    private const int SHOWITEMSPEED = 500; //物品获取时间间隔500毫秒
    private const int BOMBDISTIME = 500;    //爆炸500毫秒后销毁
    /// <summary>
    /// These three names are both child node names under the root and the type strings that
    /// GetGiftNameAndIcon may return, so RunTime uses one constant for both lookups.
    /// </summary>
    public const string CARD = "card";
    public const string EQMENT = "eqment";
    public const string COMMENT = "comment";

    /// <summary>
    /// Item ids and their counts are paired by index; if numList is shorter, the missing counts are
    /// shown as 0.
    /// </summary>
    public List<int> itemList = new List<int>();
    public List<int> numList = new List<int>();
    /// <summary>
    /// Snapshot of itemList.Count taken in OnActive, because RunTime clears itemList when it
    /// finishes.
    /// </summary>
    private int listCount = 0;
    /// <summary>
    /// Starts at -1 so the first timer tick moves it to index 0.
    /// </summary>
    private int curIndex = -1;
    private int timeid = -1;
    private bool closeScheduled = false;
    private Vector3 heroPos = new Vector3();
    private Vector3 packPos = new Vector3();
    private Vector3 cardPos = new Vector3();
    private Vector3 endPoint = new Vector3();
    private EItemType curPlayItemtype = EItemType.eResource;
    /// <summary>
    /// Bursts in creation order; BombDis always removes the oldest one.
    /// </summary>
    private List<GameObject> bombList = new List<GameObject>();

    public ItemHomeUINewFrame(int id)
        : base(id)
    {

    }

    public override void OnActive()
    {
        // Nothing can be shown without a loaded root or at least one item, so the frame
        // deactivates itself straight away.
        if (null == GetRoot() || 0 >= itemList.Count)
        {
            GUIFrameMgrFactory.GetInstance().Deactive((int)GUIFrameID.eItemHomeHomeUIFrame, true);
            Logger.LogWarning("Error:ItemHomeUINewFrame getroot is null");
            return;
        }
        base.OnActive();
        ShowFrame();

        // These resets come after ShowFrame and before PlayEffects, so the first tick sees a fresh
        // index and count.
        curIndex = -1;
        closeScheduled = false;
        listCount = itemList.Count;
        PlayEffects();

    }
    private void ShowFrame()
    {
        // Looks for a host frame in this order: stage home, then map select, then PvP map select;
        // the first one with a root wins.
        GUIFrame frame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eStageHomeFrame);
        if (frame == null || null == frame.GetRoot())
        {
            frame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eSelectMapFrame);
            if (frame == null || null == frame.GetRoot())
            {
                frame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eSelectPvpMapFrame);
            }
        }
        if (frame != null && null != frame.GetRoot())
        {
            Transform item_playUseInfo = frame.GetRoot().transform.FindChild("Anchor_LT/PlayerAInfo");
            if (null != item_playUseInfo)
            {
                // Moves this frame's targets onto the host's matching widgets so the animation
                // appears to land on the real panel and button.
                GetRoot().transform.FindChild("Anchor_LT/PlayerAInfo").transform.position = item_playUseInfo.position;
            }
            Transform itom_chapterPoint = frame.GetRoot().transform.FindChild("Anchor_RB/Pop");
            if (null != itom_chapterPoint)
            {
                GetRoot().transform.FindChild("Anchor_RB/GrpH").transform.position = itom_chapterPoint.position;
            }
        }

        // All three targets start hidden; the loop re-enables each one that at least one item is
        // routed to, using the same type rules as RunTime.
        GetRoot().transform.FindChild("Anchor_LT/PlayerAInfo").gameObject.SetActive(false);
        GetRoot().transform.FindChild("Anchor_RB/GrpH/BagBtn").gameObject.SetActive(false);
        GetRoot().transform.FindChild("Anchor_RB/GrpH/ArmyBtn").gameObject.SetActive(false);
        for (int i = 0, icount = itemList.Count; i < icount; i++)
        {
            switch (Welvavex.Logic.UData.Formula_cs.GetItemType(itemList[i]))
            {
                case EItemType.eResource:
                    {
                        GetRoot().transform.FindChild("Anchor_LT/PlayerAInfo").gameObject.SetActive(true);
                        break;
                    }
                case EItemType.eSoulCard:
                    {
                        GetRoot().transform.FindChild("Anchor_RB/GrpH/ArmyBtn").gameObject.SetActive(true);
                        break;
                    }
                default:
                    {
                        GetRoot().transform.FindChild("Anchor_RB/GrpH/BagBtn").gameObject.SetActive(true);
                        break;
                    }
            }
        }
        UITextureWrap uwrap = GetRoot().transform.Find("Anchor_LT/PlayerAInfo/frame/icon").GetComponent("UITextureWrap") as UITextureWrap;
        string IconPath = Welvavex.Logic.UI.Frame.UtilForFrame.GetPlayerHeadIcon();
        // Loaded synchronously so the head icon is already in place when the opening animation
        // plays.
        uwrap.isAsyncLoad = false;
        uwrap.textureFileName = IconPath;

        // Opening animation, played with the flag false; BombDis plays the same clip with the flag
        // true when closing.
        PlayAnimation("itemhomeuinew01", "Anchor_LT/PlayerAInfo", false);
        PlayAnimation("itemhomeuinew01", "Anchor_RB/GrpH/BagBtn/root", false);
        PlayAnimation("itemhomeuinew01", "Anchor_RB/GrpH/ArmyBtn/root", false);

    }

    private void PlayEffects()
    {
        // World positions are captured once here, after ShowFrame has moved the targets, and are
        // reused as fly targets for every item.
        heroPos = GetRoot().transform.FindChild("Anchor_LT/PlayerAInfo/frame/play").position;
        packPos = GetRoot().transform.FindChild("Anchor_RB/GrpH/BagBtn/root/frame").position;
        cardPos = GetRoot().transform.FindChild("Anchor_RB/GrpH/ArmyBtn/root/frame").position;
        // Ticks every 500 ms; RunTime removes this timer through timeid once the index passes the
        // end of the list.
        TimerFactory.GetInstance().CreateAndStart(ItemHomeUINewFrame.SHOWITEMSPEED, RunTime, out timeid, true, true, false);

    }
    private void RunTime()
    {
        curIndex++;
        // Example with 3 items: ticks 1 to 3 show indexes 0, 1 and 2, and tick 4 reaches index 3
        // and stops. Setting listCount to 0 keeps curIndex >= listCount true afterwards, which
        // BombDis checks.
        if (curIndex >= listCount)
        {
            listCount = 0;
            itemList.Clear();
            TimerFactory.GetInstance().Remove(timeid);
            return;
        }
        GameObject gObj = LoadEffect("Effect/UI_Effect_gift01.prefab");
        UniformMoveToPosMono speedMono = gObj.GetComponent(typeof(UniformMoveToPosMono)) as UniformMoveToPosMono;
        if (null == speedMono)
        {
            speedMono = gObj.AddComponent(typeof(UniformMoveToPosMono)) as UniformMoveToPosMono;
        }
        PlayAnimRandom_Effect control = gObj.transform.Find("root").GetComponent(typeof(PlayAnimRandom_Effect)) as PlayAnimRandom_Effect;
        // A random clip from the effect's own set is chosen, and its play time also becomes the
        // mover's lifetime, so the flight and the animation end together.
        AnimationClip clip = control.RandomAnimation();
        Animation anima = gObj.transform.Find("root").GetComponent(typeof(Animation)) as Animation;
        anima.clip = clip;
        anima.Play();

        speedMono.useDeltaTime = false;
        speedMono.lifeTime = control.PlayTime;
        int items = 0;
        int nums = 0;
        // Bounds guards keep a short list from throwing; a missing id becomes 0, and its type then
        // decides the target.
        if (itemList.Count > curIndex)
        {
            items = itemList[curIndex];
        }
        if (numList.Count > curIndex)
        {
            nums = numList[curIndex];
        }
        switch (Welvavex.Logic.UData.Formula_cs.GetItemType(items))
        {
            case EItemType.eResource:
                {
                    // endPoint and curPlayItemtype are shared fields that MoveEndCB reads when the
                    // flight ends.
                    curPlayItemtype = EItemType.eResource;
                    endPoint = heroPos;
                    break;
                }
            case EItemType.eSoulCard:
                {
                    curPlayItemtype = EItemType.eSoulCard;
                    endPoint = cardPos;
                    break;
                }
            // Any other type goes to the bag, and eNone makes MoveEndCB pulse the bag button as
            // well.
            default:
                {
                    endPoint = packPos;
                    curPlayItemtype = EItemType.eNone;
                    break;
                }
        }
        speedMono.targetPos = endPoint;
        speedMono.delay = 0;
        speedMono.onMoveEndCb += MoveEndCB;
        string name = string.Empty;
        string sp = string.Empty;
        string type = string.Empty;
        // Fills sp, name and type through the ref arguments; all three stay empty if the call sets
        // nothing.
        Welvavex.Logic.UI.Frame.UICommonUtil.GetGiftNameAndIcon(items, ref sp, ref name, ref type);

		// The tip text is sp, then "x", then the count, e.g. sp "Gold" with 5 gives "Goldx5".
		MessageBox.Show(sp + "x" + nums.ToString(), EMsgBoxType.eTips);
        Transform cardUI = GetRoot().transform.FindChild(ItemHomeUINewFrame.CARD);
        Transform eqmentUI = GetRoot().transform.FindChild(ItemHomeUINewFrame.EQMENT);
        Transform commentUI = GetRoot().transform.FindChild(ItemHomeUINewFrame.COMMENT);

        if (name.Contains("."))
        {
            // Only the last extension is removed: "a.b.png" becomes "a.b", which is then used as
            // the sprite name.
            name = name.Substring(0, name.LastIndexOf('.'));
        }

        // All three preview nodes must exist; if type matches none of the constants, all of them
        // stay hidden.
        if (null != cardUI && null != eqmentUI && null != commentUI)
        {
            cardUI.gameObject.SetActive(false);
            eqmentUI.gameObject.SetActive(false);
            commentUI.gameObject.SetActive(false);
            switch (type)
            {
                case ItemHomeUINewFrame.CARD:
                    {
                        cardUI.gameObject.SetActive(true);
                        cardUI.GetComponent<UISprite>().spriteName = name;
                        break;
                    }
                case ItemHomeUINewFrame.EQMENT:
                    {
                        eqmentUI.gameObject.SetActive(true);
                        eqmentUI.GetComponent<UISprite>().spriteName = name;
                        break;
                    }
                case ItemHomeUINewFrame.COMMENT:
                    {
                        commentUI.gameObject.SetActive(true);
                        commentUI.GetComponent<UISprite>().spriteName = name;
                        break;
                    }
            }
        }
    }

    private void MoveEndCB()
    {
        switch (this.curPlayItemtype)
        {
            case EItemType.eResource:
                {
                    // Pulses the target that this type was routed to, the same mapping ShowFrame
                    // used to reveal it.
                    PlayAnimation("itemhomeuinew02", "Anchor_LT/PlayerAInfo", false);
                    break;
                }
            case EItemType.eSoulCard:
                {
                    PlayAnimation("itemhomeuinew02", "Anchor_RB/GrpH/ArmyBtn/root", false);
                    break;
                }
            default:
                {
                    PlayAnimation("itemhomeuinew02", "Anchor_RB/GrpH/BagBtn/root", false);
                    break;
                }
        }

        GameObject gObj = LoadEffect("Effect/UI_Effect_gift02.prefab");
        gObj.transform.localPosition = endPoint;
        int id = -1;
        bombList.Add(gObj);
        // The timer id is not kept, so this burst timer is never removed early.
        TimerFactory.GetInstance().CreateAndStart(ItemHomeUINewFrame.BOMBDISTIME, BombDis, out id, false, true, true);
    }
    private void BombDis()
    {
        if (0 < bombList.Count)
        {
            // Each call destroys one burst; since every burst waits the same 500 ms, the oldest in
            // the list is the one whose timer just fired.
            GameObject.Destroy(bombList[0]);
            bombList.RemoveAt(0);
        }
        if (null == GetRoot() || null == bombList) return;
        // Only the first burst to end after the last item is started goes on here. That
        // burst plays the closing animations and schedules the frame to close.
        if (curIndex >= listCount && !closeScheduled)
        {
            closeScheduled = true;
            PlayAnimation("itemhomeuinew01", "Anchor_LT/PlayerAInfo", true);
            PlayAnimation("itemhomeuinew01", "Anchor_RB/GrpH/BagBtn/root", true);
            PlayAnimation("itemhomeuinew01", "Anchor_RB/GrpH/ArmyBtn/root", true);
            int iid = -1;
            if (null == GetRoot().transform.FindChild("Anchor_RB/GrpH/BagBtn/root")) { return; }
            Animation anima = GetRoot().transform.FindChild("Anchor_RB/GrpH/BagBtn/root").GetComponent<Animation>();
            if (null == anima)
            {
                Logger.LogWarning("Error:anima is null");
                return;
            }
            AnimationState anistate = anima["itemhomeuinew02"];
            if (null == anistate)
            {
                Logger.LogWarning("Error:anistate is null");
                return;
            }
            // The close waits for the length of the BagBtn root's "itemhomeuinew02" clip,
            // converted from seconds to milliseconds and truncated, e.g. 0.75 s becomes 750 ms.
            TimerFactory.GetInstance().CreateAndStart(
                (int)(anistate.length * 1000),
                () =>
                {
                    ZensaRix.UI.GUIFrameMgrFactory.GetInstance().Deactive((int)GUIFrameID.eItemHomeHomeUIFrame, true);
                    Welvavex.Logic.UI.Frame.UtilForFrame.PlayerLvUp(null);
                }, out iid, false, true, true);
        }
    }
    private GameObject LoadEffect(string path)
    {
        // Synchronous load; the reference count is raised before the asset is instantiated.
        AssetRef asst = IResFact.Inst().LoadAssetImmediately(path, true);
        asst.AddRef();
        UnityEngine.Object obj = asst.Asset;
        GameObject gObj = GameObject.Instantiate(obj) as GameObject;
        // Returns null on failure; RunTime and MoveEndCB use the result without checking it.
        if (null == gObj)
        {
            Logger.LogWarning("Error: IResFact.Inst ().LoadAssetImmediately (path) is null; path=" + path);
            return null;
        }
        if (null == gObj.GetComponent<SetRenderQueue>())
        {
            gObj.SetRedererQRecursively();
        }
        // NGUITools.SetLayer applies the root's layer to the effect and all its children, so it
        // renders with this UI.
        NGUITools.SetLayer(gObj, GetRoot().layer);
        return gObj;
    }

    public override bool IsCustomOpenCloseAnimation()
    {
        // True because ShowFrame and BombDis play this frame's own opening and closing animations.
        return true;
    }
    public override void OnDeactive()
    {
        base.OnDeactive();
    }


    public override void OnLoadAsset()
    {
        base.OnLoadAsset();
        // The completion callback is passed by its name as a string, so renaming OnLoadFinished
        // means changing this string too.
        IResFact.Inst().LoadAssetAsync("UI/Prefab/Layer_Background/ItemHomeUInew.prefab", this, "OnLoadFinished");
    }

    private void OnLoadFinished(string name, AssetRef asset)
    {
        asset.AddRef();
        GameObject gameObject = GameObject.Instantiate(asset.Asset, Vector3.zero, Quaternion.identity) as GameObject;
        // OnActive bails out until this root is set.
        SetRoot(gameObject);
    }
}
