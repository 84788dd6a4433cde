using System;
using System.Collections.Generic;
using System.Reflection;
using SimpleJson;
using UnityEngine;
using Xunit;
using ZensaRix.Event;
using ZensaRix.NetWork;
using ZensaRix.Time;
using ZensaRix.UI;
using Welvavex.Logic.NewbieGuide;
using Welvavex.Logic.UData;
using Welvavex.Logic.Util;

namespace Welvavex.Tests
{
    /// <summary>
    /// The newbie guide: a Guide_* script runs step by step on the events it waits for, sends its
    /// id at its end (backend.homeHandler.guideEnd) and hands over to the guide the server names.
    /// </summary>
    [Collection("Engine")]
    public class GuideTests
    {
        /// <summary>
        /// Stands for the home screen: a frame with an empty root.
        /// </summary>
        public class GuideTestFrame : GUIFrameDefaultImpl
        {
            public GuideTestFrame(int id) : base(id) { }
            public override void OnLoadAsset()
            {
                SetRoot(new GameObject("GuideTestHome"));
            }
        }

        /// <summary>
        /// Keeps the requests; Reply answers the last one as the server would.
        /// </summary>
        class FakeSocket : ISocketClient
        {
            public List<string> routes = new List<string>();
            public int guideStep = -1;
            Action<JsonObject> pending;

            public void ConnectServer() { }
            public void DisconnectServer() { }
            public bool IsPomeloConnect() { return true; }
            public void Shutdown() { }
            public void SendMsg(CTSObject cts) { routes.Add(cts.route); }
            public void SendMsg(CTSObject cts, Action<JsonObject> cb)
            {
                routes.Add(cts.route);
                guideStep = Convert.ToInt32(cts.DeserializeObject()["guideStep"]);
                pending = cb;
            }
            public void RegisterBroadcastEvent(string aroute, Action<JsonObject> cb) { }
            public void Update() { }
            public void Reply(JsonObject jo) { pending(jo); }
        }

        [Fact]
        public void QuestFlyGuideRunsToItsEndAndSendsItsId()
        {
            ITimer timer = TimerFactory.GetInstance();
            timer.Shutdown();
            FieldInfo socketField = typeof(SocketClientFactory).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static);
            object oldSocket = socketField.GetValue(null);
            FakeSocket socket = new FakeSocket();
            socketField.SetValue(null, socket);
            GUIFrameMgr frames = GUIFrameMgrFactory.GetInstance();
            int homeId = (int)GUIFrameID.eStageHomeFrame;
            frames.DestroyFrame(homeId);
            frames.DestroyFrame((int)GUIFrameID.eFlagUnlockFeatureFrame);   // no flying icon here
            frames.BuildFrame<GuideTestFrame>(homeId);
            NewbieGuideStepMgr mgr = NewbieGuideStepMgr.GetInstance();
            mgr.Init();
            int oldGuideId = LocalUserData.GetInstance().userListData.guide_id;
            try
            {
                LocalUserData.GetInstance().userListData.guide_id = Guide_NewFeatureQuestFly.GUIDE_ID;
                mgr.StartGuide(Guide_NewFeatureQuestFly.GUIDE_ID);
                // Not on the login stage, so Step_Login2Home passes; the guide waits for home.
                Assert.True(mgr.GetColliderDefaultState());

                frames.Active(homeId);
                frames.Update();                                // the activation completes on the manager's tick
                timer.Update(0f, 0f);
                // Home is open: every guide collider is closed, and the guide waits for the
                // announcement check.
                Assert.False(mgr.GetColliderDefaultState());
                Assert.Equal(ENewbieColliderID.eNone, mgr.GetSpecColliderId());

                timer.Update(200f, 200f);
                // No announcement: camera locked, unlock frame opened; now it waits for the icon.
                Assert.Empty(socket.routes);

                IEventFactory.GetInstance().SendEvent(new Event_FeaturePicArriveTarget());
                Assert.Equal(new[] { "backend.homeHandler.guideEnd" }, socket.routes);
                Assert.Equal(Guide_NewFeatureQuestFly.GUIDE_ID, socket.guideStep);
                Assert.Equal(ENewbieColliderID.eNone, mgr.GetSpecColliderId());   // waits for the reply

                JsonObject reply = new JsonObject();
                reply.Add("code", (int)ErrorCode.OK);
                reply.Add("nextStep", Guide_ShowTaskFirst.GUIDE_ID);
                socket.Reply(reply);
                Assert.Equal(Guide_ShowTaskFirst.GUIDE_ID, LocalUserData.GetInstance().userListData.guide_id);
                // The next guide has started: home is open, so it only lets the quest button through.
                Assert.Equal(ENewbieColliderID.eHomeFrameQuest, mgr.GetSpecColliderId());
            }
            finally
            {
                mgr.Shutdown();
                frames.DestroyFrame(homeId);
                socketField.SetValue(null, oldSocket);
                LocalUserData.GetInstance().userListData.guide_id = oldGuideId;
                timer.Shutdown();
            }
        }

        // A guide stopped while a step waits on its condition polls no more.
        [Fact]
        public void StoppedGuideNoLongerPollsItsCondition()
        {
            ITimer timer = TimerFactory.GetInstance();
            timer.Shutdown();
            int checks = 0;
            StepMgrImpl steps = new StepMgrImpl();
            steps.AppendStep(new Step_ConditionListener { conditionCheckCB = () => { checks++; return false; } });
            steps.Play();
            timer.Update(200f, 200f);
            Assert.Equal(1, checks);
            steps.Stop();
            timer.Update(200f, 200f);
            Assert.Equal(1, checks);
            timer.Shutdown();
        }
    }
}
