/*
 * Writes two small chapter files into Content/Story before each test and deletes them after it,
 * since xUnit makes a new class instance and disposes it for every test. StoryControl loads a
 * chapter by its file name, waits while the reported video status is Playing, and on Stopped
 * follows a scene's question to the next scene, possibly in another chapter. A second test checks
 * that a chapter change records a save in slot 1 and that this record survives an XmlSerializer
 * round trip. VideoControlTests uses the game's own VideoControl and player to follow one real
 * video through play, pause and end.
 */
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Media;
using Bureau.Helpers;
using Bureau.VideoData;
using Xunit;

namespace Bureau.Tests
{
    public class StoryDataTests : IDisposable
    {
        // FileIO reads through TitleContainer, i.e. from Content/Story under the test's own folder.
        static readonly string storyDir = Path.Combine(AppContext.BaseDirectory, "Content", "Story");
        /// <summary>
        /// Shorthand for the status that lets a scene move on.
        /// </summary>
        static readonly VideoControl.VideoStatus Stopped = VideoControl.VideoStatus.Stopped;

        public StoryDataTests()
        {
            // The folder may not exist yet under the test output, so it is created before the
            // files are written.
            Directory.CreateDirectory(storyDir);
            // Scene 1 plays video 12, then goes to 5, which hands over to scene 3 of the next chapter.
            File.WriteAllText(Path.Combine(storyDir, "StoryDataTestA.xml"),
                "<SampleData><myStoryList>" +
                "<StoryData><sceneId>5</sceneId><sceneType>PassThruToNewScene</sceneType><questions><QuestionData>" +
                "<id>1</id><questionText>StoryDataTestB</questionText><sceneId>3</sceneId></QuestionData></questions></StoryData>" +
                "<StoryData><sceneId>1</sceneId><sceneType>PassThru</sceneType><displayStateId>12</displayStateId><questions>" +
                "<QuestionData><id>1</id><sceneId>5</sceneId></QuestionData></questions></StoryData>" +
                "</myStoryList></SampleData>");
            // In the second chapter, scene 1 names a chapter of its own and scene 3 names none, so
            // the handover from scene 5 must land on scene 3 and queue video 30. In the first
            // chapter scene 5 is listed before scene 1, so scenes are found by id rather than by
            // position.
            File.WriteAllText(Path.Combine(storyDir, "StoryDataTestB.xml"),
                "<SampleData><myStoryList>" +
                "<StoryData><chapter>Other</chapter><sceneId>1</sceneId><sceneType>PassThru</sceneType><displayStateId>20</displayStateId></StoryData>" +
                "<StoryData><sceneId>3</sceneId><sceneType>PassThru</sceneType><displayStateId>30</displayStateId></StoryData>" +
                "</myStoryList></SampleData>");
        }

        public void Dispose()
        {
            // Runs after every test, so each test starts from freshly written files.
            File.Delete(Path.Combine(storyDir, "StoryDataTestA.xml"));
            File.Delete(Path.Combine(storyDir, "StoryDataTestB.xml"));
        }

        [Fact]
        public void ChapterPlaysThroughToTheNextChapter()
        {
            StoryControl story = new StoryControl();
            GamePadControl pad = new GamePadControl();

            // Starting at scene 1 takes the chapter's file name as its chapter and queues that
            // scene's video 12.
            story.loadNewChapter("StoryDataTestA", 1);
            Assert.Equal(1, story.currentStory.sceneId);
            Assert.Equal("StoryDataTestA", story.currentStory.chapter);
            Assert.Equal(12, story.pendingPlayVideoId);

            // A scene waits while its video plays.
            story.updateStory(pad, VideoControl.VideoStatus.Playing, 0, new GameTime(), false);
            Assert.Equal(1, story.currentStory.sceneId);

            // Once the video is Stopped, question 1 leads from scene 1 to scene 5.
            story.updateStory(pad, Stopped, 0, new GameTime(), false);
            Assert.Equal(5, story.currentStory.sceneId);
            // StoryControl writes pseudo-chapter names into the scene it plays; a new load must not see them.
            story.currentStory.chapter = "Written";

            // Scene 5 is PassThruToNewScene: the question text names the chapter to load and its
            // sceneId, 3, is the scene to start at.
            story.updateStory(pad, Stopped, 0, new GameTime(), false);
            // Scene 3 has no chapter element, so the chapter must come from the loaded file name.
            Assert.Equal("StoryDataTestB", story.currentStory.chapter);
            Assert.Equal(3, story.currentStory.sceneId);
            Assert.Equal(30, story.pendingPlayVideoId);

            story.loadNewChapter("StoryDataTestA", 5);
            // Reloading the first chapter must show its file name and not the Written value set on
            // the earlier scene.
            Assert.Equal("StoryDataTestA", story.currentStory.chapter);
        }

        [Fact]
        public void ChapterChangeRecordsTheSaveInSlotOne()
        {
            StoryControl story = new StoryControl();
            // With saving allowed, a chapter change must save; lastSavedId is -1 before any save.
            story.canSaveData = true;
            Assert.Equal(-1, story.saveDataMaster.lastSavedId);

            story.loadNewChapter("StoryDataTestA", 1);
            Assert.True(story.saveData.pendingDataSave);
            Assert.Equal(1, story.saveDataMaster.lastSavedId);
            DateTime first = Assert.Single(story.saveDataMaster.saveList).saveDateTime;

            // A second chapter change must reuse slot 1 rather than add an entry, with a timestamp
            // no earlier than the first and within a minute of now.
            story.loadNewChapter("StoryDataTestB", 3);
            SaveDataMaster.saveDataShell shell = Assert.Single(story.saveDataMaster.saveList);
            Assert.Equal(1, shell.id);
            Assert.True(shell.saveDateTime >= first);
            Assert.True(DateTime.UtcNow - shell.saveDateTime.ToUniversalTime() < TimeSpan.FromMinutes(1));

            // Game1 writes the header with XmlSerializer and reads it back at the next start.
            XmlSerializer serializer = new XmlSerializer(typeof(SaveDataMaster));
            MemoryStream stream = new MemoryStream();
            serializer.Serialize(stream, story.saveDataMaster);
            stream.Position = 0;
            SaveDataMaster loaded = (SaveDataMaster)serializer.Deserialize(stream);
            Assert.Equal(1, loaded.lastSavedId);
            // Both sides go through ToLocalTime, so a change of DateTime kind in the XML round
            // trip cannot fail the comparison of the same moment.
            Assert.Equal(shell.saveDateTime.ToLocalTime(), Assert.Single(loaded.saveList).saveDateTime.ToLocalTime());
        }
    }

    /// <summary>
    /// Uses the game's own VideoControl from the shared fixture, so each test must leave the video
    /// stopped for the next one.
    /// </summary>
    public class VideoControlTests : IClassFixture<GameHarness>
    {
        readonly GameHarness harness;

        public VideoControlTests(GameHarness harness)
        {
            this.harness = harness;
        }

        [Fact]
        public void StatusFollowsTheVideoUntilItEnds()
        {
            // The game's own video control and player; Game1.loadPendingVideo loads ref video 12 and queues it.
            VideoControl videoControl = harness.Get<VideoControl>("videoControl");
            // Any earlier video must end first, so the status checks start from Stopped.
            WaitForStopped(videoControl);
            // loadPendingVideo is private and is invoked by reflection with the video's ref id,
            // 12.
            typeof(Game1).GetMethod("loadPendingVideo", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(harness.Game, new object[] { 12 });

            // The autosave and the PassThru scenes wait from the moment a video is queued.
            Assert.NotEqual(VideoControl.VideoStatus.Stopped, videoControl.currentVideoStatus);
            // An update with no pause starts the player.
            videoControl.update(false);
            Assert.Equal(MediaState.Playing, videoControl.videoPlayer.State);

            // A paused game holds the video.
            videoControl.update(true);
            TimeSpan held = videoControl.videoPlayer.PlayPosition;
            Thread.Sleep(200);
            Assert.Equal(VideoControl.VideoStatus.Paused, videoControl.currentVideoStatus);
            Assert.Equal(held, videoControl.videoPlayer.PlayPosition);

            videoControl.update(false);
            Assert.Equal(VideoControl.VideoStatus.Playing, videoControl.currentVideoStatus);
            // Waits for the end, so the shared player is stopped for later tests.
            WaitForStopped(videoControl);
        }

        static void WaitForStopped(VideoControl videoControl)
        {
            // Polls every 50 ms for at most 10 s and then asserts, so a video that never stops
            // fails the test instead of hanging it.
            DateTime giveUp = DateTime.UtcNow.AddSeconds(10);
            while (videoControl.currentVideoStatus != VideoControl.VideoStatus.Stopped && DateTime.UtcNow < giveUp)
                Thread.Sleep(50);
            Assert.Equal(VideoControl.VideoStatus.Stopped, videoControl.currentVideoStatus);
        }
    }
}
