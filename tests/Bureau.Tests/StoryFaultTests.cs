/*
 * Checks single story-flow behaviours against the shared GameHarness. Each test builds a fresh
 * StoryControl or component and borrows the harness's CoreDisplayElements, fetched from the
 * running game by field name. It then drives the object with hand-made GamePadControl input and
 * GameTime, and asserts on the chapter, scene, save flags or private fields. Two tests write their
 * own chapter XML into Content/Story and load it by its file name without the extension. Dispose
 * deletes both files after every test, so a chapter written by one test is never seen by another.
 */
using System;
using System.IO;
using System.Linq;
using Microsoft.Xna.Framework;
using Bureau.VideoData;
using Xunit;

namespace Bureau.Tests
{
    /// <summary>
    /// Mended slips in the story flow (StoryControl, SaveData, MazeData) and in Game1's set-up.
    /// </summary>
    public class StoryFaultTests : IClassFixture<GameHarness>, IDisposable
    {
        static readonly string videoChapter = Path.Combine(AppContext.BaseDirectory, "Content", "Story", "FaultTestVideoControl.xml");
        static readonly string loadChapter = Path.Combine(AppContext.BaseDirectory, "Content", "Story", "FaultTestLoadGame.xml");
        readonly GameHarness harness;

        public StoryFaultTests(GameHarness harness)
        {
            this.harness = harness;
        }

        public void Dispose()
        {
            // xUnit builds a new instance for every test, so this runs after each one; File.Delete
            // does nothing when the test never wrote that file.
            File.Delete(videoChapter);
            File.Delete(loadChapter);
        }

        /// <summary>
        /// A StoryControl needs the game's display elements before it can load a chapter or update,
        /// so every test gets its story through here.
        /// </summary>
        StoryControl NewStory()
        {
            StoryControl story = new StoryControl();
            story.myCoreDisplayElements = harness.Get<CoreDisplayElements>("myCoreDisplayElements");
            return story;
        }

        [Fact]
        public void EachComponentIsRegisteredOnce()
        {
            // Assert.Single fails on a component registered twice as well as on one that is
            // missing.
            GameComponentCollection components = harness.Game.Components;
            Assert.Single(components.OfType<DrivingGameComponent>());
            Assert.Single(components.OfType<CaseManagerGameComponent>());
            Assert.Single(components.OfType<interviewSelectGC>());
            Assert.Single(components.OfType<StartMenuGC>());
        }

        [Fact]
        public void HelpDeskAtNightWithCaseManagerErrorPlaysTheHollyCall()
        {
            StoryControl story = NewStory();
            // The clock and the flag are set after the chapter loads, so the single update below
            // sees hour 23 and KylerCMError when it chooses where scene 99 leads.
            story.loadNewChapter("HelpDeskNew", 99);
            story.saveData.hour = 23;
            story.saveData.addVariables("KylerCMError");

            story.updateStory(new GamePadControl(), VideoControl.VideoStatus.Stopped, 0, new GameTime(), false);

            Assert.Equal("KylerGotoHollyCall", story.currentStory.chapter);
            Assert.Equal(1, story.currentStory.sceneId);
        }

        [Fact]
        public void StoppingWorkAtNightQueuesTheSleepVoiceOnce()
        {
            StoryControl story = NewStory();
            // The previous chapter is set to caseManager by hand, so loading gameLoop at hour 23
            // with the player at Kendall is expected to turn into SleepKendallHome.
            story.currentStory.chapter = "caseManager";
            story.saveData.hour = 23;
            story.saveData.currentLocation = "Kendall";

            story.loadNewChapter("gameLoop", 1);

            Assert.Equal("SleepKendallHome", story.currentStory.chapter);
            // Assert.Single with a value needs exactly one entry equal to SleepKendallHome1, so
            // the same voice queued twice fails.
            Assert.Single(story.playVoiceList, "SleepKendallHome1");
        }

        [Fact]
        public void WrapUpWithoutHollyStartsWithChoiceOneSelected()
        {
            StoryControl story = NewStory();
            // No Holly flag is ever added here, so scene 99 must take the wrap-up branch without
            // her.
            story.loadNewChapter("ForkLiftRunIn", 99);

            story.updateStory(new GamePadControl(), VideoControl.VideoStatus.Stopped, 0, new GameTime(), false);

            Assert.Equal("WrapUp", story.currentStory.chapter);
            Assert.Equal(46, story.currentStory.sceneId);
            // currentSelection is a private field of the story, read through the harness.
            Assert.Equal(1, harness.Get<int>("currentSelection", story));
        }

        [Fact]
        public void VideoJumpAddsTheFlagsOfTheChoiceItTook()
        {
            // Choice 1 is the jump at the video's end, choice 2 the right trigger during the first 5 s.
            File.WriteAllText(videoChapter,
                "<SampleData><myStoryList>" +
                "<StoryData><sceneId>1</sceneId><sceneType>VideoControl</sceneType><displayStateId>12</displayStateId><questions>" +
                "<QuestionData><id>1</id><sceneId>2</sceneId><variableAdded><VariableData><variableName>VideoEnded</variableName>" +
                "</VariableData></variableAdded></QuestionData>" +
                "<QuestionData><id>2</id><sceneId>3</sceneId><variableAdded><VariableData><variableName>TriggerPulled</variableName>" +
                "</VariableData></variableAdded><startFrame>0</startFrame><endFrame>100</endFrame><triggerType>1</triggerType>" +
                "<startTime>0</startTime><endTime>5</endTime></QuestionData></questions></StoryData>" +
                "<StoryData><sceneId>2</sceneId><sceneType>PassThru</sceneType><displayStateId>12</displayStateId></StoryData>" +
                "<StoryData><sceneId>3</sceneId><sceneType>PassThru</sceneType><displayStateId>12</displayStateId></StoryData>" +
                "</myStoryList></SampleData>");
            // The chapter just written has one VideoControl scene with two ways out. Choice 1 goes
            // to scene 2 and adds VideoEnded; choice 2 goes to scene 3 and adds TriggerPulled, but
            // only for trigger type 1 between time 0 and 5.
            StoryControl story = NewStory();
            story.loadNewChapter("FaultTestVideoControl", 1);
            GamePadControl pad = new GamePadControl();
            // Any pull on the right trigger, here half way.
            pad.rightTrigger = 0.5f;

            // The video is still Playing at 1.0, inside choice 2's window of 0 to 5. Only the
            // trigger choice may fire, and only its flag may be added.
            story.updateStory(pad, VideoControl.VideoStatus.Playing, 1.0, new GameTime(), false);

            Assert.Equal(3, story.currentStory.sceneId);
            Assert.True(story.saveData.checkForVariable("TriggerPulled"));
            Assert.False(story.saveData.checkForVariable("VideoEnded"));
        }

        [Fact]
        public void LoadScreenWithAGapInTheSlotsKeepsBackSelectable()
        {
            // A load-screen chapter: scene 2 is the dialogue holding the slot choices, and the
            // other scenes are plain pass-through targets.
            File.WriteAllText(loadChapter,
                "<SampleData><myStoryList>" +
                "<StoryData><sceneId>2</sceneId><sceneType>BasicDialogue</sceneType><displayStateId>12</displayStateId></StoryData>" +
                "<StoryData><sceneId>3</sceneId><sceneType>PassThru</sceneType><displayStateId>12</displayStateId></StoryData>" +
                "<StoryData><sceneId>11</sceneId><sceneType>PassThru</sceneType><displayStateId>12</displayStateId></StoryData>" +
                "<StoryData><sceneId>13</sceneId><sceneType>PassThru</sceneType><displayStateId>12</displayStateId></StoryData>" +
                "</myStoryList></SampleData>");
            StoryControl story = NewStory();
            story.saveDataMaster.fastTextSkip = true;
            // Only slots 1 and 3 are saved, leaving slot 2 empty between them.
            story.saveDataMaster.saveData(1);
            story.saveDataMaster.saveData(3);
            story.loadNewChapter("FaultTestLoadGame", 2);
            // The load text is built from the two saves just written before scene 2 is entered.
            story.updateLoadText();
            story.loadNextStory(2);

            // Down twice to the last choice, Back to Main Menu, then A.
            GameTime step = new GameTime(TimeSpan.Zero, TimeSpan.FromMilliseconds(200));
            GamePadControl down = new GamePadControl();
            down.anyDirection = GamePadControl.direction.S;
            story.updateStory(down, VideoControl.VideoStatus.Stopped, 0, step, false);
            story.updateStory(down, VideoControl.VideoStatus.Stopped, 0, step, false);
            GamePadControl a = new GamePadControl();
            a.padAPressed = true;
            story.updateStory(a, VideoControl.VideoStatus.Stopped, 0, step, false);

            // Back to Main Menu leads to scene 3 here, so any other scene means the cursor stopped
            // short of the last choice.
            Assert.Equal(3, story.currentStory.sceneId);
        }

        [Fact]
        public void SecondDriveFadesInFully()
        {
            DrivingGameComponent drive = new DrivingGameComponent(harness.Game);
            drive.myCoreDisplayElements = harness.Get<CoreDisplayElements>("myCoreDisplayElements");
            drive.doADrive("Traveling to meeting with Agent Kyler...", 90);
            // Each loop stops after 2000 updates at most, so a drive that never ends fails the
            // assert instead of hanging the test.
            for (int i = 0; i < 2000 && drive.isActive; i++)
                drive.Update(new GameTime());
            Assert.False(drive.isActive);

            drive.doADrive("Traveling to meeting with Agent Kyler...", 90);
            // The second loop stops as soon as driveCounter reaches 2, early in the second drive,
            // where the fade colour Colori must already have alpha 0.
            for (int i = 0; i < 2000 && drive.driveCounter < 2; i++)
                drive.Update(new GameTime());

            Assert.Equal(0, harness.Get<Color>("Colori", drive).A);
        }

        [Fact]
        public void ClockAfterMidnightShowsTwelve()
        {
            SaveData saveData = new SaveData();
            saveData.currentDay = 1;
            saveData.hour = 23;
            saveData.minute = 50;

            // 23:50 plus 15 minutes crosses midnight to 00:05. The string must show the next day's
            // name and read hour 0 as 12AM.
            saveData.addTime(15);

            Assert.Equal("Tuesday-12:05AM", saveData.getTimeString());
        }

        [Fact]
        public void MotelMazeReportsTheMotelMode()
        {
            MazeData maze = new MazeData();
            // After the motel night set-up, only the motel mode may be reported, not the cornfield
            // one.
            maze.initializeMotelNightA();

            Assert.True(maze.isMotelNight);
            Assert.False(maze.isCornFieldNight);
        }
    }
}
