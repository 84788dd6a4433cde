/*
 * Plays a reward box's drop animation, opens it after a fixed timer, and then flies a reward icon
 * from the box up to the top of the screen. BoxDrop stores the box data and starts a 3000 tick
 * timer that calls BoxOpen. BoxOpen can also be called directly, in which case it cancels that
 * pending timer. BoxOpen starts a second timer that builds a UI effect over the box's on-screen
 * position and puts the reward item inside it. The effect then moves toward the top centre, and
 * the box's own GameObject is destroyed when that move ends.
 */
using UnityEngine;
using ZensaRix.Util;
using Welvavex.Logic.UData;
using ZensaRix.Res;
using Welvavex.Logic.Stage;
using ZensaRix.UI;

public class DropBoxAnimMono : MonoBehaviour
{
    public Animator dropAnim;
    public Animator openAnim;

    private DropBoxInfo boxInfo;

    public int showIconDelay = 300;     //BoxOpen动画播放后延迟多久显示特效

    /// <summary>
    /// Holds the id of the latest timer from BoxDrop or BoxOpen, with -1 meaning none. BoxOpen
    /// checks it so that the drop timer cannot call BoxOpen a second time after a direct call.
    /// </summary>
    private int timerId = -1;

    /// <summary>
    /// Set up in BoxDrop; its resolutionScale is later applied to the spawned effect's scale.
    /// </summary>
    private GUIAssetType assetResoType = new GUIAssetType();

    /// <summary>
    /// If the data is null, the box destroys itself at once. The open timer starts before dropAnim
    /// is checked, so the box still opens when no drop animator is assigned.
    /// </summary>
    public void BoxDrop(DropBoxInfo aBoxInfo)
    {
        if (aBoxInfo == null)
        {
            Logger.LogWarning(" BoxDrop boxInfo Is null! ");
            Suicide();
            return;
        }
        boxInfo = aBoxInfo;
        assetResoType.autoScaleType = GUIAssetType.EAutoScaleType.eEqualRatioScale;
        assetResoType.adaptType = GUIAssetType.EAdaptType.EAT_SHORT_EDGE;

        ZensaRix.Time.TimerFactory.GetInstance().CreateAndStart(3000, new Void_Void(BoxOpen), out timerId);

		if(null == dropAnim)
		{
			Logger.LogWarning("BoxDrop DropAnimator is Null!");
			return;
		}

        dropAnim.SetBool("isPlay", true);
    }

    public void BoxOpen()
    {
        if (ZensaRix.Time.TimerFactory.GetInstance().IsRunning(timerId))
        {
            ZensaRix.Time.TimerFactory.GetInstance().Remove(timerId);
        }

        if (boxInfo == null)
        {
            Logger.LogWarning(" BoxOpen Data Error! ");
            return;
        }
		
        if(null == openAnim)
        {
            Logger.LogWarning("BoxOpen OpenAnimator is Null!");
            return;
        }
        // && binds tighter than ||, so this reads as (activity stage with the eArrival formation)
        // or an ePveLBoss stage. Those cases skip only the open animation; the icon effect below
        // still spawns.
        if (BattleData.GetInstance().stageType == ELevelType.ePveActivity && LocalUserData.GetInstance().curFormationtype == FormationType.eArrival
            || BattleData.GetInstance().stageType == ELevelType.ePveLBoss)
        {
            //暂时不需要NormalBox的开启动画
        }
        else
        {
            openAnim.SetBool("isPlay", true);
        }

        // This overwrites timerId with the icon timer. The delegate reads boxInfo again when it
        // fires rather than when it is created.
        ZensaRix.Time.TimerFactory.GetInstance().CreateAndStart(showIconDelay, new Void_Void(delegate()
        {
            DropBoxInfo localBoxInfo = boxInfo;
            if (localBoxInfo == null)
            {
                return;
            }
            GameObject uiRoot = GUIFrameMgrFactory.GetInstance().GetUIRoot();
            if (null == uiRoot)
            {
                return;
            }
            // The effect is parented under Anchor/Panel, not directly under the UI root.
            Transform panelTrans = uiRoot.transform.FindChild("Anchor/Panel");
            if (null == panelTrans)
            {
                return;
            }
            uiRoot = panelTrans.gameObject;

            // If the prefab fails to load, the box object is destroyed and no icon appears.
            AssetRef assetRef = IResFact.Inst().LoadAssetImmediately("UI/Prefab/card_box01.prefab", true);
            if (ReferenceEquals(assetRef, null))
            {
                Logger.LogWarning(" ItemEffectRoot load failed! ");
                Suicide();
                return;
            }

            GameObject go = Instantiate(assetRef.Asset, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
            if (go == null)
            {
                return;
            }

            //需要计算出物品动画的IMG在Root中的投影位置
            if (null == localBoxInfo.boxGo)
            {
                return;
            }
            Transform rootTrans = localBoxInfo.boxGo.transform.FindChild("root_point");
            // If the box model has no root_point child, the stored boxWorldPos is used instead.
            Vector3 boxPos = rootTrans != null ? rootTrans.position : localBoxInfo.boxWorldPos;
            Camera cam = StageBattleFactory.GetCurStageBattle().GetMainCamera();
            if (cam == null)
            {
                Logger.LogMsg("mainCamera null");
                return;
            }
            // The box position is projected to the screen through the battle camera. Depth is
            // zeroed, and the point is mapped back through the UI camera, so the UI effect lands
            // over the 3D box.
            Vector3 screenPos = cam.WorldToScreenPoint(boxPos);
            screenPos.z = 0;
            Camera uiCam = GUIFrameMgrFactory.GetInstance().GetDefaultUICamera();
            if (uiCam == null)
            {
                return;
            }
            Vector3 wPos = uiCam.ScreenToWorldPoint(screenPos);

            go.transform.parent = uiRoot.transform;
            go.transform.localScale = Vector3.one;
            go.transform.position = wPos;

            Transform itemRoot = go.transform.FindChild("root_for_L_S/root");

            if (null == itemRoot)
            {
                Logger.LogWarning(" root_for_L_S/root load failed! ");
                Suicide();
                return;
            }

            // This is the same stage test as above: those stages show a box made by MakeBox(0,
            // ...), while all others show the dropped item.
            GameObject itemGo = null;
            if (BattleData.GetInstance().stageType == ELevelType.ePveActivity && LocalUserData.GetInstance().curFormationtype == FormationType.eArrival
                || BattleData.GetInstance().stageType == ELevelType.ePveLBoss)
            {
                //短期需求： 副本的奖励 展示 保持原样，但挂接点换成result+
                itemGo = Welvavex.Logic.UI.Frame.UICommonUtil.MakeBox(0, itemRoot.gameObject);
            }
            else
            {
                itemGo = BattleResultUILogic.ShowItem(localBoxInfo.item, itemRoot.gameObject);
            }
            if (itemGo == null)
            {
                return;
            }
            itemGo.transform.position = wPos;
            itemGo.transform.localScale = Vector3.one;
            // Setting localPosition last centres the item on itemRoot, so this is its final
            // placement.
            itemGo.transform.localPosition = Vector3.zero;

            if (assetResoType == null)
            {
                return;
            }
            Vector2 scale = assetResoType.resolutionScale;
            // This replaces the unit scale set at parenting; z takes the y factor.
            go.transform.localScale = new Vector3(scale.x, scale.y, scale.y);

            UniformMoveToPosMono dropMono = go.AddComponent(typeof(UniformMoveToPosMono)) as UniformMoveToPosMono;
            if (dropMono == null)
            {
                return;
            }
            // The target is the horizontal centre of the top screen edge, converted to UI world
            // space.
            Vector3 targetPos = new Vector3(Screen.width * 0.5f, Screen.height, 0);
            targetPos = GUIFrameMgrFactory.GetInstance().GetDefaultUICamera().ScreenToWorldPoint(targetPos);
            dropMono.targetPos = targetPos;
            // When the move ends, the box's own GameObject is destroyed. The effect is not
            // parented to the box, so it is not destroyed with it.
            dropMono.onMoveEndCb = dropMono.onMoveEndCb + Suicide;
        }), out timerId);
    }
	
    private void Suicide()
    {
        // Unity's overloaded null check makes this return early if the component or object was
        // already destroyed.
        if (null == this || null == gameObject)
        {
            return;
        }
        GameObject.Destroy(gameObject);
    }
}
