/*
 * Shows a full-screen splash when an allied hero starts an ultimate skill. When the frame is first
 * set up, it subscribes to the hero-skill-start event. When it loads, it loads the splash prefab
 * at once, holds a reference to it, and keeps the SkillSplashMono from the new root. Each event is
 * filtered by side, role type and skill type before PlaySplash hands the hero and skill to that
 * component. On release, the asset reference is dropped and the event subscription is removed.
 */
using ZensaRix.UI;
using ZensaRix.Res;
using ZensaRix.Event;
using ZensaRix.Util;
using static ZensaRix.Db.role_info;
using static ZensaRix.Db.skill_info;
using Welvavex.Logic.Util;
using Welvavex.Logic.UData;
using UnityEngine;

namespace Welvavex.Logic.UI.Frame
{
    public class SkillSplashFrame : GUIFrameDefaultImpl
    {
        private AssetRef frameAsset;
        private SkillSplashMono mono;
        private bool isPlaying;
        private string prefabPath = "Effect/splash_battle02.prefab";

        /////////////////////////////////////////////////////////////////////////////////////////
        public SkillSplashFrame(int id) : base(id) { }

        public override void OnInitOnce()
        {
            IEventFactory.GetInstance().RegisterEvent(Event_StartHeroSkill.EVENT_ID, OnReceiveSkillStart);
        }

        public override void OnActive()
        {
            base.OnActive();
        }

        public override void OnDeactive()
        {
            base.OnDeactive();
        }
        public override void OnLoadAsset()
        {
            base.OnLoadAsset();
            // The load is synchronous, so the root and mono are set up when OnLoadAsset returns.
            OnLoadFinished(string.Empty, IResFact.Inst().LoadAssetImmediately(prefabPath, true));
        }
        protected virtual void OnLoadFinished(string name, AssetRef asset)
        {
            frameAsset = asset;
            // The added reference keeps the asset loaded while the frame exists; OnRelease gives
            // it back.
            frameAsset.AddRef();

            var obj = InstantiateFrame(asset.Asset);
            SetRoot(obj);

            if (null != obj)
            {
                object go = obj.GetComponent(typeof(SkillSplashMono));
                // If the prefab lacks the component, mono stays null and every play request is
                // ignored.
                mono = (go as SkillSplashMono);
            }
        }


        public override void OnRelease()
        {
            base.OnRelease();
            if (frameAsset != null)
            {
                frameAsset.Release();
                frameAsset = null;
            }
            IEventFactory.GetInstance().UnregisterEvent(Event_StartHeroSkill.EVENT_ID, OnReceiveSkillStart);
        }

        /////////////////////////////////////////////////////////////////////////////////////////

        public void PlaySplash(role_info_data heroInfo, int skillId)
        {																	
            if (heroInfo == null || skillId == -1 || null == mono)
            {
                return;
            }
			
            // A splash that is marked playing but paused is ended before a new one starts on the
            // same component.
            if (isPlaying && mono.IsPause)
            {
                mono.End(true);
            }

            if (null != GetRoot())
            {
                GetRoot().SetActive(true);
            }
            // OnPlayEnd is passed as the completion callback, so it resets the playing flag when
            // the component calls it.
            mono.PlaySkillSplash(heroInfo, skillId, OnPlayEnd);
        }

        private void OnPlayEnd()
        {
            if (null != GetRoot())
            {
                // Sends OnDespawned to the root and all its children; objects without a handler
                // are skipped instead of raising an error.
                GetRoot().BroadcastMessage("OnDespawned", SendMessageOptions.DontRequireReceiver);
            }
			
            isPlaying = false;
        }

        private void OnReceiveSkillStart(EventDataBase data)
        {
            if (data == null || null == mono)
            {
                return;
            }

            var data2 = data as Event_StartHeroSkill;
            // Only heroes on side 0 pass; monsters and events without hero info are dropped.
            if (data2 == null  || data2.side != 0 || data2.heroInfo == null || data2.heroInfo.role_type == (int)E_RoleType.Monster)
            {
                return;
            }
            skill_info_data skillInfo = Formula_cs.GetActiveSkillByID(data2.skillId);
            // Non-ultimate active skills do not trigger the splash.
            if(skillInfo.skill_type != (int)E_SkillActiveType.Ultimate)
			{
				return;
			}

            PlaySplash(data2.heroInfo, data2.skillId);
        }
    }
}
