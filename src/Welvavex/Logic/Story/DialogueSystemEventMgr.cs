/*
 * Static delegate slots for dialogue callbacks: a one-slot array of handlers and two nullable
 * end-of-dialogue callbacks.
 */
using UnityEngine;

namespace Welvavex.Logic.Story
{
    public class DialogueSystemEventMgr
    {
        public delegate void DialogueSystemEvent();
        /// <summary>
        /// This array has length one, so index 0 is its only slot.
        /// </summary>
        public static DialogueSystemEvent[] funcs = new DialogueSystemEvent[1];

        public delegate void BattleEndDialogueCB(); // 战后剧情播放完的回调，保证顺序
		public static  BattleEndDialogueCB onBattleEndDialogueCB = null;

        public delegate void AssistantDialogueEndCB(); // 派遣系统剧情播放完的回调，保证顺序
		public static  AssistantDialogueEndCB onAssistantDialogueEndCB = null;
    }
}
