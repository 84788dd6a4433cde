/*
 * Tests three process-wide engine services. Events dispatched from another thread are queued and
 * reach listeners only on the main thread's OnTick. Timers run their callbacks in order of due
 * time when Update advances time. The text manager looks texts up by id or alias in the current
 * language and fills their '#' marks. Each test resets its service before use and cleans up
 * afterwards, because the instances outlive the test.
 */
using System.Collections.Generic;
using System.Threading;
using Xunit;
using ZensaRix.Db;
using ZensaRix.Event;
using ZensaRix.MLan;
using ZensaRix.Time;

namespace Welvavex.Tests
{
    /// <summary>
    /// The event system, timer service and text manager are process-wide singletons; tests that
    /// drive them (or the frame loop) share this collection so they do not run at the same time.
    /// </summary>
    [Collection("Engine")]
    public class FrameworkTests
    {
        [Fact]
        public void EventFromOtherThreadIsDeliveredAtOnTick()
        {
            EventSystem es = EventSystem.Instance();
            es.OnTick(); // this thread runs the main loop
            List<object> got = new List<object>();
            EventSystem.EventCallback cb = e => got.Add(e.eventValue);
            es.RegistEventListener("test_thread_event", cb);

            Thread net = new Thread(() => es.DispatchEvent("test_thread_event", 42));
            net.Start();
            net.Join();
            // The other thread's dispatch is only queued; the listener runs on this thread's next
            // OnTick.
            Assert.Empty(got);

            es.OnTick();
            Assert.Equal(new object[] { 42 }, got);
            es.UnregistEventListener("test_thread_event", cb);
        }

        [Fact]
        public void TimersFireInOrderOfDueTime()
        {
            ZensaRix.Time.ITimer timer = TimerFactory.GetInstance();
            // Shutdown clears any timers left by earlier tests, so the fired list holds only
            // these.
            timer.Shutdown();
            List<string> fired = new List<string>();
            int id;
            timer.CreateAndStart(300, () => fired.Add("300"), out id);
            timer.CreateAndStart(100, () => fired.Add("100"), out id);
            timer.CreateAndStart(200, () => fired.Add("200"), out id);
            // The last argument makes this timer repeat, so after it fires it is still running; id
            // now refers to it.
            timer.CreateAndStart(250, () => fired.Add("250 loop"), out id, true);

            timer.Update(150f, 150f);
            Assert.Equal(new[] { "100" }, fired);
            // At 400, the timers due at 200, 250 and 300 fire in order of due time, and the
            // repeating one fires once.
            timer.Update(400f, 400f);
            Assert.Equal(new[] { "100", "200", "250 loop", "300" }, fired);
            Assert.True(timer.IsRunning(id));
            timer.Shutdown();
        }

        [Fact]
        public void TextsByIdAndAliasFillTheHashMarks()
        {
            lang_info.UnLoadAllData();
            // With language "en" the fourth text is used and with "jp" the fifth; each # takes the
            // next argument in turn, e.g. "jp # / #" with 3 and 7 gives "jp 3 / 7".
            lang_info.lang_info_data row = new lang_info.lang_info_data(910812, "feature_unlock_msg", "cn #", "Opens at level #", "jp # / #", "tn #");
            lang_info.dataMap.Add(row.id, row);
            lang_info.dataList.Add(row);
            try
            {
                MLangMgr lang = MLangMgr.Inst();
                lang.SetLanguage("en");
                lang.Start();
                lang.LoadData();
                Assert.Equal("Opens at level 10", lang.GetTextById(910812, "10"));
                lang.SetLanguage("jp");
                Assert.Equal("jp 3 / 7", lang.GetTextByAlias("feature_unlock_msg", new string[] { "3", "7" }));
                Assert.Equal("OK", lang.GetInterErrStr(InterErrStrId.MESSAGE_BOX_OK));
            }
            finally
            {
                // Removes the added row so later tests start without it.
                lang_info.UnLoadAllData();
            }
        }
    }
}
