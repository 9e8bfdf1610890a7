/*
 * Drives a fresh CaseManagerGameComponent from the shared GameHarness one Update at a time, with
 * 60 ms per frame, and checks what it shows and how it charges game time. Each test builds its own
 * component, gives it the game's CoreDisplayElements, sets the hour to 9 and adds any save flags
 * before startCaseManager runs. Private state such as transitionType, displayList and
 * evidenceButton is read by field name through harness.Get. Pad input is written into myGamePad
 * for a single Update and then replaced with a new pad, so every press lasts exactly one frame.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Microsoft.Xna.Framework;
using Xunit;

namespace Bureau.Tests
{
    /// <summary>
    /// Mended slips in the case manager: its case screen, evidence viewer and scan jobs, driven through Update and
    /// the pad the way Game1 drives them.
    /// </summary>
    public class CaseManagerFaultTests : IClassFixture<GameHarness>
    {
        /// <summary>
        /// Every Update sees 60 ms elapsed while total time stays at zero, so only the elapsed time
        /// moves the component's timers.
        /// </summary>
        static readonly GameTime frame = new GameTime(TimeSpan.Zero, TimeSpan.FromMilliseconds(60));
        readonly GameHarness harness;

        public CaseManagerFaultTests(GameHarness harness)
        {
            this.harness = harness;
        }

        /// <summary>
        /// Flags are added before startCaseManager so that call already sees them, and a new
        /// component per test keeps one test's state out of the next.
        /// </summary>
        CaseManagerGameComponent NewCaseManager(params string[] flags)
        {
            CaseManagerGameComponent cm = new CaseManagerGameComponent(harness.Game);
            cm.myCoreDisplayElements = harness.Get<CoreDisplayElements>("myCoreDisplayElements");
            cm.saveData.hour = 9;
            foreach (string flag in flags)
                cm.saveData.addVariables(flag);
            cm.startCaseManager();
            return cm;
        }

        /// <summary>
        /// The field is private and its enum type is not reachable from here, so the test compares
        /// the value's name as a string.
        /// </summary>
        string State(CaseManagerGameComponent cm)
        {
            return harness.Get<object>("transitionType", cm).ToString();
        }

        static void Run(CaseManagerGameComponent cm, int frames)
        {
            for (int i = 0; i < frames; i++)
                cm.Update(frame);
        }

        /// <summary>
        /// Stops after 2000 frames (120 s of game time at 60 ms each) and then fails on the
        /// assertion, so a state that is never reached cannot hang the run.
        /// </summary>
        static void RunUntil(CaseManagerGameComponent cm, Func<bool> condition)
        {
            for (int i = 0; i < 2000 && !condition(); i++)
                cm.Update(frame);
            Assert.True(condition());
        }

        /// <summary>Holds a pad input for one update.</summary>
        static void Press(CaseManagerGameComponent cm, Action<GamePadControl> input)
        {
            // Input is set before the Update and the pad is replaced after it, so the component
            // sees the press on one frame only; without the reset it would see it again on every
            // later frame.
            input(cm.myGamePad);
            cm.Update(frame);
            cm.myGamePad = new GamePadControl();
        }

        /// <summary>Opens Moore's scan screen, queues a quick scan for each bubble direction and submits the job.</summary>
        void SubmitMooreJob(CaseManagerGameComponent cm, params GamePadControl.direction[] bubbles)
        {
            cm.currentPerson = "Moore";
            // Sets transitionType to startupScan by reflection rather than steering through menus,
            // and one frame lets the component act on it before any bubble is picked.
            FieldInfo state = typeof(CaseManagerGameComponent).GetField("transitionType", BindingFlags.NonPublic | BindingFlags.Instance);
            state.SetValue(cm, Enum.Parse(state.FieldType, "startupScan"));
            Run(cm, 1);
            foreach (GamePadControl.direction bubble in bubbles)
            {
                // Each bubble is chosen by holding its direction with A for one frame, and then
                // ten frames run before the next choice.
                Press(cm, pad => { pad.anyDirection = bubble; pad.padAPressed = true; });
                Run(cm, 10);
            }
            Press(cm, pad => pad.rightTrigger = 0.3f);
        }

        [Fact]
        public void StaticSpritesKeepTheirFrameOnTheCaseScreen()
        {
            CaseManagerGameComponent cm = NewCaseManager();

            // 20 frames are 1.2 s of game time, enough for any frame animation to have moved on.
            Run(cm, 20);

            List<DisplayData> shown = harness.Get<List<DisplayData>>("displayList", cm);
            string[] statics = { "BGKyler", "Frame", "Kyler", "StopWorking", "Travel", "PointerCM" };
            // The count must equal the number of names, so each static sprite appears exactly once
            // in the list.
            Assert.Equal(statics.Length, shown.Count(d => statics.Contains(d.baseImageName)));
            Assert.All(shown.Where(d => statics.Contains(d.baseImageName)), d => Assert.Equal(0, d.currentFrame));
        }

        [Fact]
        public void EvidenceViewerAddsEachSpriteOnce()
        {
            // Tutorial: the photo still to be posted is an unlockable page with its "Unlock" sprite.
            CaseManagerGameComponent cm = NewCaseManager();
            RunUntil(cm, () => cm.trainingPhase == 4);

            Press(cm, pad => pad.padXPressed = true);
            RunUntil(cm, () => State(cm) == "evidenceMenu");

            List<DisplayData> shown = harness.Get<List<DisplayData>>("displayList", cm);
            Assert.Contains(shown, d => d.baseImageName == "Unlock");
            // The count equals the distinct count only if no entry has been added to the list
            // twice.
            Assert.Equal(shown.Count, shown.Distinct().Count());
        }

        [Fact]
        public void EvidenceButtonSlidesInAgainAfterTheEvidenceViewer()
        {
            CaseManagerGameComponent cm = NewCaseManager();
            RunUntil(cm, () => cm.trainingPhase == 4);
            Press(cm, pad => pad.padXPressed = true);
            // The first page slides in once the viewer has faded in.
            RunUntil(cm, () => State(cm) == "evidenceMoving");
            RunUntil(cm, () => State(cm) == "evidenceMenu");
            Press(cm, pad => pad.padBPressed = true);

            // Closing the viewer with B must bring the tutorial back to phase 3, and one more
            // frame lets the button be placed.
            RunUntil(cm, () => cm.trainingPhase == 3);
            Run(cm, 1);

            Assert.Equal(3, cm.trainingPhase);
            // A negative X puts the button off the left edge, ready to slide in again, rather than
            // left where the viewer found it.
            Assert.True(harness.Get<DisplayData>("evidenceButton", cm).position.X < 0);
        }

        [Fact]
        public void MiddleTriggerPressBoostsAtTheMiddleRate()
        {
            CaseManagerGameComponent cm = NewCaseManager("MooreActive");
            SubmitMooreJob(cm, GamePadControl.direction.N);
            RunUntil(cm, () => State(cm) == "scanProcessing");

            // The trigger is held at 0.7 during processing, and after one frame the rumble must be
            // 0.005, compared to five decimal places.
            cm.myGamePad.rightTrigger = 0.7f;
            Run(cm, 1);

            Assert.Equal(0.005f, cm.myGamePad.vibrateA, 5);
        }

        [Fact]
        public void JobTimeIsChargedOnceForAllItsResultPages()
        {
            // Two quick scans of 10 CPU each: 20 x 5 = 100 minutes, unboosted.
            CaseManagerGameComponent cm = NewCaseManager("MooreActive");
            SubmitMooreJob(cm, GamePadControl.direction.N, GamePadControl.direction.W);
            // In minutes since midnight: with hour 9 and minute m, this is 540 + m.
            int start = cm.saveData.hour * 60 + cm.saveData.minute;

            // Runs until video 247 is queued, and then each of the two result pages is marked
            // finished and dismissed with A.
            RunUntil(cm, () => cm.pendingPlayVideoId == 247);
            cm.isTextFinished = true;
            Press(cm, pad => pad.padAPressed = true);
            cm.isTextFinished = true;
            Press(cm, pad => pad.padAPressed = true);

            Assert.Equal("exitToCaseManager", State(cm));
            // The job costs 100 minutes, so the clock must read 640 + m; charging each of the two
            // pages would give 740 + m.
            Assert.Equal(start + 100, cm.saveData.hour * 60 + cm.saveData.minute);
        }
    }
}
