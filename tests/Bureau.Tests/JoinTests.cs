using System;
using System.IO;
using System.Reflection;
using System.Xml.Serialization;
using Bureau.Helpers;
using Bureau.VideoData;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Bureau.Tests
{
    /// <summary>
    /// The to-do app, the video maze and the options dialogs, each started the way the running game starts it.
    /// </summary>
    public class JoinTests
    {
        [Fact]
        public void TaskAssignedInToDoAppLoadsItsChapter()
        {
            using (GameHarness h = new GameHarness())
            {
                StoryControl story = NewGame(h);
                story.loadNewChapter("DinkleyFarmCase", 1);
                // A picks Carson's notes (they unlock the Joe interview), then in the app A opens the task
                // and A gives it to both detectives.
                for (int i = 0; i < 150 && story.currentStory.chapter != "InterviewJoe"; i++)
                    h.Press(Keys.Enter);

                Assert.Equal("InterviewJoe", story.currentStory.chapter);
                Assert.True(story.saveData.checkForVariable("JoeInterviewed"));
            }
        }

        [Fact]
        public void MazeWalkedToItsEndHandsBackToTheStory()
        {
            using (GameHarness h = new GameHarness())
            {
                StoryControl story = NewGame(h);
                VideoControl video = h.Get<VideoControl>("videoControl");
                story.loadNewChapter("CornFieldNight", 1);
                // Corn field: left, forward, right, forward, right, forward into the tackle.
                foreach (Keys key in new[] { Keys.Left, Keys.Up, Keys.Right, Keys.Up, Keys.Right, Keys.Up })
                {
                    h.StepUntil(() => video.currentVideoStatus == VideoControl.VideoStatus.Stopped);
                    h.Key(key, true);
                    h.StepUntil(() => video.currentVideoStatus != VideoControl.VideoStatus.Stopped);
                    h.Key(key, false);
                }
                h.StepUntil(() => story.currentStory.chapter == "DorothyStealKey");

                Assert.Equal(3, story.currentStory.sceneId);
            }
        }

        [Fact]
        public void OptionSwitchedOnInOptionsDialogGoesIntoTheSaveHeader()
        {
            using (GameHarness h = new GameHarness())
            {
                StoryControl story = NewGame(h);
                h.Press(Keys.Back);
                Answer(h, 2); // pause box: Options
                Answer(h, 1); // Fast Text
                Answer(h, 0); // ON, back to the options box
                Answer(h, 1); // Fast Text
                Answer(h, 2); // Resume
                // With fast text on, A moves the story on at once, and the next chapter autosaves.
                for (int i = 0; i < 100 && story.currentStory.chapter == "RameshMorningCall"; i++)
                    h.Press(Keys.Enter);
                h.StepUntil(() => !story.saveData.pendingDataSave);
                h.Step(2);

                using (Stream stream = File.OpenRead(Path.Combine(h.SaveDir, "BureauKRData", "saveHeader.sav")))
                    Assert.True(((SaveDataMaster)new XmlSerializer(typeof(SaveDataMaster)).Deserialize(stream)).fastTextSkip);
            }
        }

        /// <summary>Presses Start, then takes New Game, the row the trial menu (Purchase, New Game, Credits) starts on.</summary>
        static StoryControl NewGame(GameHarness h)
        {
            StoryControl story = h.Get<StoryControl>("myStoryControl");
            StartMenuGC menu = h.Get<StartMenuGC>("startMenuGC");
            h.StepUntil(() => h.Get<int>("phase", menu) == 1);
            h.Press(Keys.Space);
            h.StepUntil(() => h.Get<int>("phase", menu) == 5);
            h.Press(Keys.Enter);
            h.StepUntil(() => !menu.isActive && story.currentStory.chapter == "RameshMorningCall");
            return story;
        }

        /// <summary>Waits for the next message box and picks the given button, as a click on it does.</summary>
        static void Answer(GameHarness h, int button)
        {
            FieldInfo open = typeof(Guide).GetField("openBox", BindingFlags.NonPublic | BindingFlags.Static);
            h.StepUntil(() => open.GetValue(null) != null);
            object box = open.GetValue(null);
            box.GetType().GetField("value").SetValue(box, button);
            box.GetType().GetMethod("Complete").Invoke(box, null);
            h.StepUntil(() => open.GetValue(null) != box);
        }
    }
}
