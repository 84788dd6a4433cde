/*
 * Player contract for one story resource: play it with one callback that arranges roles through a
 * StoryMonoHandler and another on finish, plus pause, resume and stop.
 */
using UnityEngine;
using ZensaRix.Util;

namespace Welvavex.Logic.Story {
    public delegate void Void_StoryMono( StoryMonoHandler hdMono );

    public interface IStoryPlayer {
        void Start();
        void ShutDown();
        void PlayStory( string storyRes, Void_StoryMono roleArrangeCB, Void_Void playFinCB );
        void Pause();
        void Resume();
        void Stop();
        bool IsPlaying();
        void SetPlayerGo( GameObject go );
        void Clear();
    }
}
