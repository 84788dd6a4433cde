/*
 * Plays a skill showcase that cycles through icon slots. PlaySkillSplash starts at slot 0 or moves
 * to the next slot, wrapping to 0 after the last one. Each Play fills in the skill name, short
 * description and hero textures, starts the slot's icon animation and restarts the text animator.
 * Update counts time while not paused and calls End once the slot's time in times has passed; End
 * either finishes at once or plays endAnim and calls the end callback through a timer after the
 * clip's length. Awake marks the component valid only when iconAnims is non-empty, and an invalid
 * one ignores PlaySkillSplash and OnDespawned.
 */
using UnityEngine;
using System.Collections.Generic;
using Welvavex.Logic.UI.Frame;
using ZensaRix.Util;
using ZensaRix.Time;
using ZensaRix.MLan;
using static ZensaRix.Db.role_info;

public class SkillSplashMono : MonoBehaviour 
{

    private const string TextPath = @"root/Text_root/root/splash_text_prefab/root/Label";
	
	private const string TextPathSkillDes = @"root/Text_root/root/splash_text_prefab/root/Label02";

    /// <summary>
    /// {0} is filled with the one-based slot number, so slot index 0 gives "layer01".
    /// </summary>
    private const string IconPath = "root/layer0{0}_point/splash_battle_texture/root/Texture";
	
	private const string AlphaIconPath = "root/layer0{0}_point/splash_battle_texture/root/Texture02";
    /// <summary>
    /// 介绍页面最后一个界面 出发键 旗帜结束动画
    /// </summary>
    public Animation endAnim = null;
    /// <summary>
    /// 技能衰减 后 名字和技能描述介绍 
    /// </summary>
    public Animator textAnimator = null;

    /// <summary>
    /// 开始时星星背景动画
    /// </summary>
    public Animation bgAnim = null;

    /// <summary>
    /// One entry per slot; times holds the matching length in seconds, and a missing entry counts
    /// as 0, which ends that slot on the next frame.
    /// </summary>
    public List<Animation> iconAnims = new List<Animation>();
    public List<float> times = new List<float>();
    public string iconStartAnimName = string.Empty;
    public string iconEndAnimName = string.Empty;


    /// <summary>
    /// -1 means no splash is running, which makes the next PlaySkillSplash start over instead of
    /// advancing.
    /// </summary>
    private int curIndex = -1;
    private float curTime = -1;
    private int curSkillId = -1;
    private bool valid = false;
    private float totalTime = 0;
    /// <summary>
    /// While true, Update does not count time; only PlaySplash_New clears it.
    /// </summary>
    private bool pause = true;

    private role_info_data curRoleInfo = null;
    private Void_Void endCallBack = null;

    public bool IsPause
    {
        get { return pause; }
    }

    //播放技能讲解
    public void PlaySkillSplash(role_info_data roleInfo, int skillId, Void_Void endCb)
    {
        // A component with no icon animations ignores every request.
        if (!valid)
            return ;

        curRoleInfo = roleInfo;
        curSkillId = skillId;
        // Role and skill are stored before they are checked, so a rejected call still replaces the
        // previous values.
        if (null == curRoleInfo || -1 == curSkillId)
        {
            Logger.LogWarning("roleInfoId or SkillId  invalid!");
            return;
        }

        // A null callback keeps the one stored earlier.
        if (null != endCb)
        {
            endCallBack = endCb;
        }

        if (-1 == curIndex)
        {
            //发送技能讲解开始
            PlaySplash_New();
        }
        else
        {
            PlaySplash_Continue();
        }
    }

    public void End(bool imme)
    {
        pause = true;
        
        // Finishing at once also happens when endAnim is unassigned; the callback then runs within
        // this call.
        if ( imme || null == endAnim)
        {
            //停止技能讲解
            curIndex = -1;
            if (null != endCallBack)
            {//完成了 通知上级
                endCallBack();
            }
        }
        else
        {
            // Length of endAnim's default clip; a length of zero or less finishes at once, like
            // the immediate path.
            float totalLen = endAnim[endAnim.clip.name].length;
            if( 0.0f >= totalLen)
            {
                //停止技能讲解
                curIndex = -1;
                if (null != endCallBack)
                {//完成了 通知上级
                    endCallBack();
                }
            }
            else
            {//播放消失动画
                
                // curIndex can be -1 here when End runs with no splash playing, and then no icon
                // end animation is played.
                if (curIndex >= 0 && curIndex < iconAnims.Count)
                {
                    Animation tgtAnim = iconAnims[curIndex];
                    if (null != tgtAnim )
                    {
                        tgtAnim.Play(iconEndAnimName);
                    }
                }
                //停止技能讲解
                curIndex = -1;

                int timerId;
                endAnim.Play();
                // The callback runs after the clip length times 1000, e.g. 1.5 s gives 1500; the
                // timer id is not kept.
                TimerFactory.GetInstance().CreateAndStart((int)(totalLen * 1000), endCallBack, out timerId, false, false, true);
            }
        }

    }

    private void PlaySplash_New()
    {
        // Begins at slot 0 with the counters reset; Play then sets totalTime from the slot's entry
        // in times.
        curIndex = 0;
        curTime = 0;
        totalTime = 0;
        //计时器才开始工作
        pause = false;

        if ( null != bgAnim )
        {
            bgAnim.gameObject.SetActive(true);
            bgAnim.Play();
        }
        

        Play();
    }

    private void PlaySplash_Continue()
    {
        // The current slot's end animation plays before the index moves on; with 3 slots the index
        // goes 0, 1, 2, 0.
        if (curIndex < iconAnims.Count)
        {
            Animation tgtAnim = iconAnims[curIndex];
            if ( null != tgtAnim )
            {
                tgtAnim.Play(iconEndAnimName);
            }
        }
        curIndex++;
        if (curIndex >= iconAnims.Count)
        {
            curIndex = 0;
        }

        Play();

    }

    private void Play()
    {
        if (curIndex >= iconAnims.Count)
        {
            return;
        }

        Animation tgtAnim = iconAnims[curIndex];
        if (null == tgtAnim)
            return;

        // The slot's length comes from times, or 0 when times is shorter than iconAnims.
        float tTime = curIndex >= times.Count ? 0 : times[curIndex];
        totalTime = tTime;
        curTime = 0;

        if (null != curRoleInfo || -1 != curSkillId)
        {
			// Text comes from the active skill found by curSkillId, with its name and short
			// description localised through MLangMgr.
			ZensaRix.Db.skill_info.skill_info_data balance_skill = Welvavex.Logic.UData.Formula_cs.GetActiveSkillByID(curSkillId);
			UICommonUtil.SetCompValue( TextPath , MLangMgr.Inst().GetText( balance_skill.skill_name ), gameObject, "UILabel" );
			//描述页面
			UICommonUtil.SetCompValue(TextPathSkillDes, MLangMgr.Inst().GetText(balance_skill.skill_des_short), gameObject, "UILabel");

            var tBaseName = curRoleInfo.base_name;
            // Textures are built from the role's base_name: base_name "X" gives "CH_X_L" for the
            // main texture and "UI/Textures/Potrait/Icon_X_L.png" for the second one.
            string tmpPath = "CH_" + tBaseName + "_L";
            
            UICommonUtil.SetCompValue(string.Format(IconPath, curIndex + 1), tmpPath , gameObject , "UITextureWrap");
			
			tmpPath = "UI/Textures/Potrait/Icon_" + tBaseName + "_L.png";
			UICommonUtil.SetCompValue(string.Format(AlphaIconPath, curIndex + 1), tmpPath , gameObject , "UITextureWrap");
			
			
        }

        tgtAnim.gameObject.SetActive(true);
        tgtAnim.Play( iconStartAnimName );

        if (null != textAnimator)
        {
            // Switching the animator's object off and on before setting Play lets the text
            // animation run again for each slot.
            textAnimator.gameObject.SetActive(false);
            textAnimator.gameObject.SetActive(true);
            textAnimator.SetBool("Play", true);
        }

    }

    void OnDespawned()
    {
        if (!valid)
            return;

        //clear all Animation
        for (int i = 0, max = iconAnims.Count; i < max; ++i)
        {
            if (null == iconAnims[i] || null == iconAnims[i].gameObject)
                continue;

            iconAnims[i].gameObject.SetActive(false);
        }
        //clear Flag Animation 保证播放时持续一段时间
        
        if (null != endAnim)
        {
            Logger.LogWarning("Despawned!!!");

            if ( null != textAnimator )
            {
                textAnimator.gameObject.SetActive(false);
            }

            if ( null != bgAnim )
            {
                bgAnim.gameObject.SetActive(false);
            }

            // Playing, sampling at normalized time 0 and stopping leaves endAnim posed on its
            // first frame, so its next use starts from the beginning.
            AnimationState aState = endAnim[endAnim.clip.name];
            aState.normalizedTime = 0;
            endAnim.Play();
            endAnim.Sample();
            endAnim.Stop();

        }
            
    }

    void Awake()
    {
        // valid is set only here; icon animations added after Awake do not make the component
        // valid.
        if (null == iconAnims || 0 >= iconAnims.Count)
        {
            valid = false;
        }
        else
        {
            valid = true;
        }

    }

    void Start()
    {

    }

    void Update()
    {
        if (pause)
            return;

        // Once the slot's time is used up, End(false) runs; End sets pause, so it runs once per
        // slot.
        if (curTime >= totalTime)
        {//播放完成 通知系统关闭
            End(false);
        }
        else
        {
            curTime += Time.deltaTime;
        }

    }


}
