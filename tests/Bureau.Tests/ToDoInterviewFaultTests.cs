/*
 * Drives the To-Do app and the interview selection screen directly, outside the game loop, with
 * one SaveData per test shared by every step. OpenToDo adds flags, then builds, fills and starts
 * the app, and runs 300 blank updates before any input. Press gives one update with the chosen pad
 * state, followed by 100 blank updates, so each input lands on a settled screen. The tests then
 * read private state such as the frame list, base state or display list through the harness, and
 * check what was loaded, flagged or drawn.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Xunit;

namespace Bureau.Tests
{
    /// <summary>
    /// Mended slips in the To-Do app (scrolling, task data) and the interview selection screen.
    /// </summary>
    public class ToDoInterviewFaultTests : IClassFixture<GameHarness>
    {
        /// <summary>
        /// Total time stays 0 and every update is told 60 ms have passed.
        /// </summary>
        static readonly GameTime frame = new GameTime(TimeSpan.Zero, TimeSpan.FromMilliseconds(60));
        readonly GameHarness harness;
        /// <summary>
        /// New for every test, since xUnit builds a new instance per test; flags from OpenToDo or
        /// NewInterviewSelect are added here.
        /// </summary>
        readonly SaveData saveData = new SaveData();
        ToDoApp app;

        public ToDoInterviewFaultTests(GameHarness harness)
        {
            this.harness = harness;
        }

        /// <summary>Opens the app with the tasks these flags unlock and waits for its list.</summary>
        void OpenToDo(params string[] flags)
        {
            foreach (string flag in flags)
                saveData.addVariables(flag);
            app = new ToDoApp();
            app.myCoreDisplayElements = harness.Get<CoreDisplayElements>("myCoreDisplayElements");
            app.initialize(new List<string>());
            // The tasks are built from the flags after initialize and before turnOn shows them.
            app.updateTaskList(saveData);
            app.turnOn();
            Run(300);
        }

        void Run(int frames)
        {
            for (int i = 0; i < frames; i++)
                app.update(new GamePadControl(), frame, saveData);
        }

        /// <summary>Holds a pad input for one update, then lets the screen settle.</summary>
        void Press(Action<GamePadControl> input)
        {
            GamePadControl pad = new GamePadControl();
            input(pad);
            app.update(pad, frame, saveData);
            Run(100);
        }

        void Move(GamePadControl.direction direction, int times)
        {
            for (int i = 0; i < times; i++)
                Press(pad => pad.anyDirection = direction);
        }

        int[] FramesOn()
        {
            // The positionId of every frame flagged on, in list order.
            return harness.Get<List<ToDoApp.displayFrameData>>("frames", app).Where(f => f.isOn).Select(f => f.positionId).ToArray();
        }

        /// <summary>
        /// Gives the task in the second slot to Carson, the player, and the clinic task (Hannah's only) in the first
        /// slot to Hannah, which completes the screen.
        /// </summary>
        void AssignSecondToCarsonFirstToHannah()
        {
            Move(GamePadControl.direction.S, 1);
            // In this sequence A picks the task, Y gives it to Carson and X to Hannah; the second
            // assignment completes the screen, so the app must have closed.
            Press(pad => pad.padAPressed = true);
            Press(pad => pad.padYPressed = true);
            Move(GamePadControl.direction.N, 1);
            Press(pad => pad.padAPressed = true);
            Press(pad => pad.padXPressed = true);
            Assert.False(app.isActive);
        }

        [Fact]
        public void OnlyTheFourVisibleTasksStayOnAfterAScroll()
        {
            // The six flags unlock more tasks than the four visible slots. Four steps down must
            // scroll the window to positions 2 to 5, and four steps up must bring it back to 1 to
            // 4, with no frame outside it left on.
            OpenToDo("HannahBit", "InteviewJoe", "TeddyInterview", "ZangInterview", "LibraryVisit", "CityHallVisit");

            Move(GamePadControl.direction.S, 4);
            Assert.Equal(new[] { 2, 3, 4, 5 }, FramesOn());

            Move(GamePadControl.direction.N, 4);
            Assert.Equal(new[] { 1, 2, 3, 4 }, FramesOn());
        }

        [Fact]
        public void CarsonOnTheDorothyTaskGetsCarsonsFlag()
        {
            OpenToDo("HannahBit", "DorothyCrossExamineA");

            AssignSecondToCarsonFirstToHannah();

            // The app reports what to play through loadChapter and the flags to set through
            // addVariables.
            Assert.Equal("DorothyCrossExamine", app.loadChapter);
            Assert.Contains("CarsonVisitDorothy", app.addVariables);
        }

        [Theory]
        [InlineData("CityHallVisitB", "CityHallCarsonB")]
        [InlineData("CityHallVisitC", "CityHallCarsonC")]
        public void LaterCityHallVisitsLoadTheirOwnChapter(string unlock, string chapter)
        {
            OpenToDo("HannahBit", unlock);

            AssignSecondToCarsonFirstToHannah();

            Assert.Equal(chapter, app.loadChapter);
        }

        [Fact]
        public void EmptyTaskListStillTakesInput()
        {
            OpenToDo();

            // With no tasks at all, A must still be handled and move the base state to SelectTask.
            Press(pad => pad.padAPressed = true);

            Assert.Equal("SelectTask", harness.Get<object>("myBaseState", app).ToString());
        }

        interviewSelectGC NewInterviewSelect(params string[] flags)
        {
            // A new screen for every test; its flags go into the shared saveData before
            // startInterviewSelect reads them.
            interviewSelectGC screen = new interviewSelectGC(harness.Game);
            screen.myCoreDisplayElements = harness.Get<CoreDisplayElements>("myCoreDisplayElements");
            foreach (string flag in flags)
                saveData.addVariables(flag);
            return screen;
        }

        [Fact]
        public void PreselectedTopicGetsOneCheckboxAndOneBar()
        {
            interviewSelectGC screen = NewInterviewSelect("Select:MooreQuestion1", "MooreQuestionInsurance");

            // Select:MooreQuestion1 marks topic 1 as ticked before the screen opens. It must draw
            // one checked box, no empty box for object 1, and two selection bars.
            screen.startInterviewSelect("Moore", saveData);

            List<DisplayData> shown = harness.Get<List<DisplayData>>("displayList", screen);
            Assert.Single(shown, d => d.baseImageName == "BoxCheck");
            Assert.DoesNotContain(shown, d => d.baseImageName == "BoxEmpty" && d.objectId == 1);
            Assert.Equal(2, shown.Count(d => d.baseImageName == "InterviewSelectBar"));
        }

        [Fact]
        public void HollysRapportTopicIsLockedWhenHerFirstTopicIsNotOpen()
        {
            interviewSelectGC screen = NewInterviewSelect("HollyRapportTeacher", "HollyHouse");

            // Without HollyActive her first topic is not open, so only HollyHouse may be marked
            // selected.
            screen.startInterviewSelect("Holly", saveData);

            Assert.True(saveData.checkForVariable("Select:HollyHouse"));
            Assert.False(saveData.checkForVariable("Select:HollyRapportTeacher"));
        }

        [Fact]
        public void BackSavesTheTickedTopicNotTheRowUnderTheCursor()
        {
            // Rows: Holly's first topic (done), her locked rapport topic, and HollyHouse, ticked.
            interviewSelectGC screen = NewInterviewSelect("HollyActive", "HollyActiveComplete", "HollyRapportTeacher", "HollyHouse");
            screen.startInterviewSelect("Holly", saveData);
            // The screen settles for 100 updates before any input.
            for (int i = 0; i < 100; i++)
                screen.Update(frame);

            // One row up puts the cursor on the locked rapport topic. A fresh pad then clears the
            // direction, so B is the only input on the next update.
            screen.myGamePad.anyDirection = GamePadControl.direction.N;
            screen.Update(frame);
            screen.myGamePad = new GamePadControl();
            screen.myGamePad.padBPressed = true;
            screen.Update(frame);

            Assert.True(saveData.checkForVariable("Select:HollyHouse"));
            Assert.False(saveData.checkForVariable("Select:HollyRapportTeacher"));
        }

        [Fact]
        public void DefaultTopicIsSavedAsTheTopicShown()
        {
            // Holly's first topic is done; "HollyHouse" (id 3) is the second row and the default.
            interviewSelectGC screen = NewInterviewSelect("HollyActive", "HollyActiveComplete", "HollyHouse");

            screen.startInterviewSelect("Holly", saveData);

            // Opening the screen alone must save the default row under its topic's name.
            Assert.True(saveData.checkForVariable("Select:HollyHouse"));
            Assert.False(saveData.checkForVariable("Select:"));
        }
    }
}
