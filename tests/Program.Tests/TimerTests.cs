/*
 * Checks two utilities in isolation. A TimeCounter component in the scene drives added timers
 * frame by frame, and one paused by its key holds until resumed. An Encryption_int must return
 * each written value and raise OnValueChange once for every write.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Program.Tests
{
    public class TimerTests : GameTest
    {
        [Fact]
        public void TimeCounterFiresAfterItsTimeAndHoldsWhilePaused()
        {
            TimeCounter.Clear();
            new GameObject("Timer").AddComponent<TimeCounter>();
            int fired = 0, paused = 0;
            // An unpaused 1 s timer. At 60 frames per second it fires between frame 50 (0.83 s)
            // and frame 70 (1.17 s).
            TimeCounter.AddTimeData(1f, (TimeData.TimeOut)(list => fired++), null, false);
            // Added with the flag true, its key is kept so that it can be paused at once and
            // resumed later.
            int key = TimeCounter.AddTimeData(1f, (TimeData.TimeOut)(list => paused++), null, true);
            TimeCounter.PauseTimeData(key);
            EngineHost.Run(50);                  // 0.83 s
            Assert.Equal(0, fired);
            EngineHost.Run(20);                  // 1.17 s
            Assert.Equal(1, fired);
            Assert.Equal(0, paused);
            TimeCounter.ResumeTimeData(key);
            // 80 more frames, about 1.33 s, cover the paused timer's full second after resuming,
            // while the first timer does not fire again.
            EngineHost.Run(80);
            Assert.Equal(1, fired);              // a timer fires once
            Assert.Equal(1, paused);
        }

        [Fact]
        public void EncryptedIntKeepsItsValueWhenTheKeyChanges()
        {
            Encryption_int value = new Encryption_int(7);
            int changes = 0;
            value.OnValueChange = () => changes++;
            for (int i = 1; i <= 12; i++)        // the key flips every few writes
            {
                value.attrValue = value.attrValue + i;
                // Each loop adds i, so the value is 7 plus the sum 1..i. At i = 12 that is 7 + 78
                // = 85.
                Assert.Equal(7 + i * (i + 1) / 2, value.attrValue);
            }
            Assert.Equal(12, changes);
        }
    }
}
