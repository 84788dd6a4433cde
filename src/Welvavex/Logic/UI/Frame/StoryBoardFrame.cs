/*
 * Plays a scripted dialogue. OnActive fetches the story rows for session_id, and each
 * next-sentence event either completes the typewriter text still running or shows the next row on
 * the left or right board with its portrait and speaker name. The prefab is loaded synchronously
 * in OnLoadAsset, and OnActive takes StoryBoardInfo from its root. session_id is read in OnActive
 * and isTransparent in OnLoadFinished, so their setters only take effect if called before those
 * run. When the rows run out, the frame sends Event_NewbieDialogueEnd, deactivates itself and runs
 * the battle-end dialogue callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZensaRix.Res;
using UnityEngine;
using ZensaRix.UI;
using ZensaRix.MLan;
using ZensaRix.Util;
using Welvavex.Logic.UData;
using ZensaRix.Db;
using Welvavex.Logic.Story;
using Welvavex.Logic.Util;

namespace Welvavex.Logic.UI.Frame
{
    public class StoryBoardFrame : GUIFrameDefaultImpl
    {
        /// <summary>
        /// Values of avatar_position in story rows. They select which board, label and portrait a
        /// row uses, and the shown value is also kept in lastPositionId.
        /// </summary>
        private const int AvatarPositionLeft = 11;
        private const int AvatarPositionRight = 12;

        /// <summary>
        /// One-shot callback that OnDeactive runs and then clears, so a caller must assign it again
        /// for each showing.
        /// </summary>
        public Void_Void onFrameDeactive;
        /// <summary>
        /// Story id passed to Formula_cs.GetStoryListByStoryId in OnActive; it stays -1 until
        /// SetSessionId is called.
        /// </summary>
        private int session_id = -1;
        /// <summary>
        /// When true, the black background plays its Animation on load; when false, its
        /// AnimatedAlpha is set straight to 1.
        /// </summary>
        private bool isTransparent = true;
        List<story_info.story_info_data> saylist;
        /// <summary>
        /// Index of the next row to show. It is only reset to 0 when the rows run out, so otherwise
        /// it carries over into the next activation.
        /// </summary>
        private int curDialogueIdx = 0;
        private StoryBoardInfo storyBoardInfo;
        private float offset;
        private string last3DNameLeft = string.Empty;
        private string last3DNameRight = string.Empty;
        /// <summary>
        /// avatar_position of the last row shown. QuickShow uses it to find the label whose
        /// typewriter may still be running; -1 means no row has been shown yet.
        /// </summary>
        private int lastPositionId = -1;
        private GameObject last3DLeft;
        private GameObject last3DRight;
        private Transform Left3DParent;
        private Transform Right3DParent;

        public StoryBoardFrame(int id)
            : base(id)
        {
        }

        public override void OnInitOnce()
        {
            
        }

        public void SetSessionId(int id)
        {
            session_id = id;
        }

        public void SetTransparent(bool bFlag)
        {
            isTransparent = bFlag;
        }

        public override void OnActive()
        {
            base.OnActive();
            // Subscribed here and removed in OnDeactive, so clicks only reach the frame while it
            // is active.
            GUIEventMgr.funcs[(int)GUIFrameEventID.eNextEntence] += OnNextEntenceClick;
            saylist = Formula_cs.GetStoryListByStoryId(session_id);           
            
            storyBoardInfo = GetRoot().GetComponent(typeof(StoryBoardInfo)) as StoryBoardInfo;
            storyBoardInfo.Init();

            // Reset before the first call so that the opening OnNextEntenceClick skips QuickShow
            // and shows the row at curDialogueIdx straight away.
            lastPositionId = -1;
            OnNextEntenceClick(null, null, null);
        }

        public override void OnDeactive()
        {                        
            GUIEventMgr.funcs[(int)GUIFrameEventID.eNextEntence] -= OnNextEntenceClick;
            if(onFrameDeactive != null)
            {
                onFrameDeactive();
            }
            onFrameDeactive = null;
            base.OnDeactive();
        }

        public override void OnLoadAsset()
        {
            base.OnLoadAsset();
            // Loaded synchronously, so OnLoadFinished runs within this call and the root is set
            // before OnLoadAsset returns.
            AssetRef asset = IResFact.Inst().LoadAssetImmediately("UI/Prefab/storyBoard/storyboard.prefab", true);
            OnLoadFinished(string.Empty, asset);
        }

        public override void OnRelease()
        {
            base.OnRelease();
        }

        private void OnLoadFinished(string name, AssetRef asset)
        {
            GameObject go = InstantiateFrame(asset.Asset);
            asset.AddRef();
            SetRoot(go);
            // The black background is forced active on every load before the code chooses between
            // the fade animation and full alpha.
            go.transform.FindChild("leftAnchor/background/blackBG").gameObject.SetActive(true);
            if(isTransparent)
            {
                (GetRoot().transform.FindChild("leftAnchor/background/blackBG").gameObject.GetComponent(typeof(Animation)) as Animation).Play();
            }
            else
            {
                (go.transform.FindChild("leftAnchor/background/blackBG").gameObject.GetComponent(typeof(AnimatedAlpha)) as AnimatedAlpha).alpha = 1;
            }
        }

        /// <summary>
        /// Runs when a typewriter finishes by itself. It unhooks this handler and destroys the
        /// component, so QuickShow later finds no TypewriterEffect on the label and the next click
        /// advances to a new row.
        /// </summary>
        private void OnTypeWritterEffectFinish()
        {
            EventDelegate.Remove(TypewriterEffect.current.onFinished, OnTypeWritterEffectFinish);
            GameObject.Destroy(TypewriterEffect.current);
        }

        public void OnNextEntenceClick(GameObject go, UnityEngine.Object obj, string command)
        {
            // A click while text is still typing only completes it: QuickShow finishes the
            // typewriter on the last used label and this click ends there. Example: row 0 on the
            // left is typing, one click completes it, and the next click shows row 1.
            if (lastPositionId != -1 && QuickShow(lastPositionId))
            {
                return;
            }

            if (saylist != null && curDialogueIdx < saylist.Count)
            {
                Logger.LogMsg("screen " + Screen.width + "  mainCamera.pixelWidth   " + UICamera.mainCamera.pixelWidth + "  offset " + this.offset);
                story_info.story_info_data data = saylist[curDialogueIdx];
                
                TypewriterEffect eff = null;
                // A left row shows the left board, hides and clears the right portrait, then
                // starts a fresh TypewriterEffect on the left label.
                if (data.avatar_position == AvatarPositionLeft)
                {              
                    ShowOrHide(StoryBoardInfo.leftSide, true);
                    ShowOrHide(StoryBoardInfo.rightSide, false);

                    eff = GetRoot().transform.FindChild("leftAnchor/common/leftLabel").gameObject.AddComponent("TypewriterEffect") as TypewriterEffect;
                    // The finish handler removes the component when typing ends on its own.
                    EventDelegate.Add(eff.onFinished, OnTypeWritterEffectFinish);
                    UILabel lableLeft = GetRoot().transform.FindChild("leftAnchor/common/leftLabel").GetComponent<UILabel>();
                    lableLeft.text = MLangMgr.Inst().GetText(data.info_describe);

                    // Invokes the effect's Update at once via SendMessage instead of waiting for
                    // the engine's next frame.
                    eff.SendMessage("Update");
                    // The index advances only for a valid position, and it does so before the
                    // portrait is set.
                    curDialogueIdx++;
                    showAvatarbothside(data);
                }
                else if (data.avatar_position == AvatarPositionRight)
                {
                    ShowOrHide(StoryBoardInfo.leftSide, false);
                    ShowOrHide(StoryBoardInfo.rightSide, true);


                    eff = GetRoot().transform.FindChild("leftAnchor/common/rightLabel").gameObject.AddComponent("TypewriterEffect") as TypewriterEffect;                   
                    EventDelegate.Add(eff.onFinished, OnTypeWritterEffectFinish);
                    UILabel lableRight = GetRoot().transform.FindChild("leftAnchor/common/rightLabel").GetComponent<UILabel>();
                    lableRight.text = MLangMgr.Inst().GetText(data.info_describe);

                    eff.SendMessage("Update");
                    curDialogueIdx++;
                    showAvatarbothside(data);
                }
                else
                {
                    // An unknown avatar_position leaves curDialogueIdx unchanged, so the next
                    // click reaches the same row again. lastPositionId still takes the value, and
                    // QuickShow then returns false for it.
                    Logger.Assert(false, "data error! field avatar_position=" + data.avatar_position + " in table stage_info id=" + data.id);
                }
                lastPositionId = data.avatar_position;
            }
            else
            {
                // Reached when the rows are exhausted or saylist is null. It resets for the next
                // story, announces the end, closes this frame, then runs the battle-end dialogue
                // callback if one is set.
                curDialogueIdx = 0;
                Event_NewbieDialogueEnd e = new Event_NewbieDialogueEnd();
                ZensaRix.Event.IEventFactory.GetInstance().SendEvent(e);
                GUIFrameMgrFactory.GetInstance().Deactive(GetID(), true);
                if (DialogueSystemEventMgr.onBattleEndDialogueCB != null)
                {
                    DialogueSystemEventMgr.onBattleEndDialogueCB();
                }
            }
        }

        /// <summary>
        /// Returns true and completes the text instantly when the label for the given side still
        /// carries a TypewriterEffect. It returns false when there is no effect or when the
        /// position is neither of the two constants.
        /// </summary>
        private bool QuickShow(int positionId)
        {
            TypewriterEffect eff = null;
            if (positionId == AvatarPositionLeft)
            {
                if (GetRoot().transform.FindChild("leftAnchor/common/leftLabel").gameObject.GetComponent("TypewriterEffect") != null)
                {
                    eff = GetRoot().transform.FindChild("leftAnchor/common/leftLabel").gameObject.GetComponent("TypewriterEffect") as TypewriterEffect;
                    eff.Finish();
                    GameObject.Destroy(eff);
                    return true;
                }
            }
            else if(positionId == AvatarPositionRight)
            {
                if(GetRoot().transform.FindChild("leftAnchor/common/rightLabel").gameObject.GetComponent("TypewriterEffect") != null)
                {
                    eff = GetRoot().transform.FindChild("leftAnchor/common/rightLabel").gameObject.GetComponent("TypewriterEffect") as TypewriterEffect;
                    eff.Finish();
                    GameObject.Destroy(eff);
                    return true;
                }             
            }
            return false;
        }

        /// <summary>
        /// Sets the portrait texture and speaker name for the row's side. The avatar name
        /// Icon_Player is swapped for the player's head icon. leading_actor 1 takes the user's
        /// name, while any other value looks up role_id as a text id. Positions other than left or
        /// right set nothing.
        /// </summary>
        private void showAvatarbothside(story_info.story_info_data data)
        {
            UITextureWrap avatarTex = null;
            Transform leftPortrait = root.transform.FindChild("leftAnchor");
            Transform rightPortrait = root.transform.FindChild("rightAnchor");

            string avatar_path = data.avatar;
            int side = data.avatar_position;
            if(avatar_path.Equals("Icon_Player"))            
            {
                avatar_path = UtilForFrame.GetPlayerHeadIcon();
            }
            else
            {
                avatar_path = data.avatar;
            }
            string roleName = string.Empty;
            if(data.leading_actor == 1)
            {
                roleName = LocalUserData.GetInstance().userListData.user_name;
            }
            else
            {
                roleName = MLangMgr.Inst().GetText(data.role_id);
            }

            if (side == AvatarPositionLeft)
            {
                avatarTex = leftPortrait.FindChild("leftBoard/ManSprite/Sprite").GetComponent<UITextureWrap>();
                avatarTex.isAsyncLoad = false;
                avatarTex.textureFileName = avatar_path;
				
				Vector3 v = avatarTex.gameObject.transform.localScale;
				v.x = -(v.x);

                UILabel label = (UILabel)leftPortrait.FindChild("leftBoard/NameRoot/name").gameObject.GetComponent(typeof(UILabel));
                label.text = roleName;
            }
            else if(side == AvatarPositionRight)
            {
                avatarTex = rightPortrait.FindChild("rightBoard/ManSprite/Sprite").GetComponent<UITextureWrap>();
                avatarTex.isAsyncLoad = false;
                avatarTex.textureFileName = avatar_path;
                
                UILabel label = (UILabel)rightPortrait.FindChild("rightBoard/NameRoot/name").gameObject.GetComponent(typeof(UILabel));
                label.text = roleName;              
            }
        }

        /// <summary>
        /// Hiding a side also clears that side's portrait texture. Any side other than
        /// StoryBoardInfo.leftSide is treated as the right one. The board itself is toggled by
        /// StoryBoardInfo.ShowBoard whether showing or hiding.
        /// </summary>
        private void ShowOrHide(int side, bool bShow)
        {
            if (!bShow)
            {
                UITextureWrap avatarTex = null;
                Transform leftPortrait = root.transform.FindChild("leftAnchor");
                Transform rightPortrait = root.transform.FindChild("rightAnchor");
				
                if (side == StoryBoardInfo.leftSide)
                {
                    avatarTex = leftPortrait.FindChild("leftBoard/ManSprite/Sprite").GetComponent<UITextureWrap>();
                }
                else
                {
                    avatarTex = rightPortrait.FindChild("rightBoard/ManSprite/Sprite").GetComponent<UITextureWrap>();
                }
				
                if (avatarTex != null)
				{
                    avatarTex.Clear();
				}
            }
            storyBoardInfo.ShowBoard(side, bShow);
        }
    }
}
