/*
 * Plays one story sequence at a time through a USSequencer that sits on a scene object named after
 * the story. PlayStory stores the role-arrange and finish callbacks. It then either reuses the
 * current sequencer, when that sequencer's object already has the story's name, or asks the load
 * manager for the resource. Both paths reach OnLoadResFin, which finds the object, lets the role
 * callback arrange roles, swaps in the sequencer and plays it. Finishing or stopping destroys the
 * story objects, resets state and runs the finish callback at most once.
 */
using UnityEngine;

using ZensaRix.Util;
using ZensaRix.Res;

namespace Welvavex.Logic.Story.Impl
{
    public class StoryPlayerImpl : IStoryPlayer
    {
        /// <summary>
        /// PlayStory compares incoming requests with this name, and Stop and Clear reset it.
        /// </summary>
        string curPlayStoryRes = string.Empty;

        USSequencer curPlayer = null;
        /// <summary>
        /// RunPlayFinCB sets this to null before calling it, so each stored callback runs at most
        /// once.
        /// </summary>
        Void_Void  playFinCB = null;

        Void_StoryMono roleArrangeCB = null;

        /// <summary>
        /// The sequencer's start callback sets this to true; Stop and OnPlayFin set it back to
        /// false.
        /// </summary>
        bool isPlaying = false;

        public StoryPlayerImpl()
        {
        }

        /// <summary>
        /// This only drops references; unlike Clear, it destroys no scene object.
        /// </summary>
        public void Start()
        {
            curPlayStoryRes = string.Empty;
            curPlayer       = null;
            playFinCB       = null;
            roleArrangeCB   = null;

            isPlaying = false;
        }

        public void ShutDown()
        {
            curPlayStoryRes = string.Empty;
            curPlayer       = null;
            playFinCB       = null;
            roleArrangeCB   = null;

            isPlaying = false;
        }

        public void PlayStory( string storyRes, Void_StoryMono aRoleArrangeCB, Void_Void aPlayFinCB )
        {
            // A repeat request for the story already started is ignored, and its callbacks are not
            // replaced.
            if ( curPlayStoryRes == storyRes )
                return;
                
            playFinCB = aPlayFinCB;
            roleArrangeCB = aRoleArrangeCB;
            
            // The held sequencer's object already has this name, so loading is skipped and
            // OnLoadResFin runs at once with no resource.
            if ( null != curPlayer && curPlayer.gameObject.name == storyRes )
            {
                OnLoadResFin(storyRes, null);
            }
            else
            {
                LoadStoryRes(storyRes, OnLoadResFin);
            }
        }
        
        public void SetPlayerGo( GameObject go )
        {
            if ( null == go )
            {
                Logger.Assert( false, "error! StoryPlayerImpl.SetPlayerGo(null) failed!");
                return;
            }
            
            USSequencer sequeObj = null;
            // If the object has no USSequencer, curPlayer keeps its previous value.
            if ( null == ( sequeObj = go.GetComponent<USSequencer>() ) )
            {
                Logger.Assert( false, "error! StoryPlayerImpl.SetPlayerGo(" + go.name + ") failed!");
                return;
            }
            
            curPlayer = sequeObj;
        }

        public void Pause()
        {
            if ( null != curPlayer )
            {
                curPlayer.Pause();
            }
        }
        
        public bool IsPlaying()
        {
            return isPlaying;
        }

        public void Resume()
        {
            if ( null != curPlayer )
            {
                curPlayer.Play();
            }
            else
            {
                // With no sequencer there is nothing to resume, so the pending finish callback
                // runs right away.
                RunPlayFinCB();
            }
        }

        // 直接停止
        public void Stop()
        {
            if ( null != curPlayer )
            {
                int timerId = 0;
                USSequencer player = curPlayer;
                // The sequencer is stopped later by a timer, while the state reset and the finish
                // callback below happen at once. If the sequencer then reports that it stopped,
                // OnPlayFin finds no callback left to run.
                ZensaRix.Time.TimerFactory.GetInstance().CreateAndStart( 300, delegate() 
                {
                    // The player is captured when the timer is created, so a Clear in between
                    // leaves nothing to stop.
                    if ( player != null )
                    {
                        player.Stop();
                    }
                }, out timerId, false, false, true );
            }

            // The state is reset first so the callback may start another story.
            curPlayStoryRes = string.Empty;

            isPlaying = false;

            RunPlayFinCB();
        }

        /// <summary>
        /// The callback is cleared before it runs so a later Stop or Resume cannot fire it twice.
        /// </summary>
        private void RunPlayFinCB()
        {
            Void_Void finCB = playFinCB;
            playFinCB = null;
            if ( null != finCB )
            {
                finCB();
            }
        }

        /// <summary>
        /// If no object with this name is found in the scene, nothing plays, the finish callback
        /// stays stored, and the name is not recorded.
        /// </summary>
        private void OnLoadResFin( string storyRes, object res )
        {
            GameObject go = PrepareStoryRes( storyRes );
            if ( null == go )
                return;
            USSequencer nextPlayer = GetStoryPlayer( go );
            // The old sequencer's handlers are detached before Stop, so stopping it cannot reach
            // OnPlayFin and fire the new story's callback. Clear then destroys its objects.
            if ( null != curPlayer && curPlayer != nextPlayer )
            {
                curPlayer.PlaybackFinished = null;
                curPlayer.PlaybackStopped  = null;
                curPlayer.Stop();
                Clear();
            }
            curPlayer = nextPlayer;
            // A natural finish and a stop both end in OnPlayFin.
            curPlayer.PlaybackFinished = OnPlayFin;
			curPlayer.PlaybackStopped  = OnPlayFin;
            curPlayer.PlaybackStarted = OnPlayStart;
            curPlayer.Play();
                    
            // The name is recorded only after Play starts, so a failed lookup earlier lets the
            // same story be requested again.
            curPlayStoryRes = storyRes;
        }

        /// <summary>
        /// Clear does not touch isPlaying or the finish callback; OnPlayFin handles those after
        /// calling it.
        /// </summary>
        public void Clear()
        {
            curPlayStoryRes = string.Empty;

            if ( null != curPlayer )
            {
                StoryMonoHandler handler = curPlayer.GetComponent(typeof(StoryMonoHandler)) as StoryMonoHandler;
                // When the sequencer object carries a StoryMonoHandler, the role tree is
                // destroyed as well as the sequencer object.
                if ( null != handler )
                    MonoBehaviour.Destroy(handler.roleTree);
                MonoBehaviour.Destroy(curPlayer.gameObject);
                curPlayer = null;
            }
        }
        
        private void OnPlayStart()
        {
            isPlaying = true;
        }

        private void OnPlayFin()
        {   
            // Clearing first means a finish callback that calls PlayStory starts with no current
            // sequencer and no recorded name, so the new story loads afresh.
            Clear();
            
            isPlaying = false;

            RunPlayFinCB();
        }
        
        private GameObject PrepareStoryRes( string name )
        {
            GameObject staticStory = GameObject.Find(name);
            
            if ( null == staticStory )
            {
                Logger.LogWarning("error! not found " + name + " in scene");
                return null;
            }
            
            // When there is no role tree, the role callback is skipped, but the object is still
            // returned and played.
            GameObject roleTree = GetRoleTree(staticStory);
            if ( null == roleTree )
            {
                return staticStory;
            }
            
            if ( roleArrangeCB != null )
            {
                // GetRoleTree has just found a StoryMonoHandler on this object, so the callback
                // receives a non-null handler.
                roleArrangeCB(staticStory.GetComponent<StoryMonoHandler>());
            }
            
            return staticStory;
        }
        
        private void LoadStoryRes( string name, Void_Str_Obj finCB )
        {
            // The story is queued under the story-animation loader type, with finCB handed to the
            // loader as its completion callback.
            LoadMgrFact.Inst().AddRes(ELoaderType.eLoadStoryAnim, name, finCB, string.Empty);
            LoadMgrFact.Inst().StartLoad(null);
        }

        private USSequencer GetStoryPlayer( GameObject go )
        {
            if ( null == go )
                return null;

            return go.GetComponent(typeof(USSequencer)) as USSequencer;
        }
        
        /// <summary>
        /// A null object or a missing handler gives null, which PrepareStoryRes treats as having no
        /// roles to arrange.
        /// </summary>
        private GameObject GetRoleTree( GameObject go )
        {
            if ( null == go )
                return null;
                
            StoryMonoHandler handler = go.GetComponent(typeof(StoryMonoHandler)) as StoryMonoHandler;
            
            if ( null == handler )
                return null;
                
            return handler.roleTree;
        }
    }
}
