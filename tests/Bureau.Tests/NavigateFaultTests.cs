/*
 * Checks the navigation scenes and shooting games through NavDataControl and
 * GameComponentNavigate. Each component test makes a new GameComponentNavigate with the game's
 * CoreDisplayElements and the video player of the game's own Navgc component, and then steps it
 * with 60 ms Updates. Private methods such as getNav and checkForHit are invoked by reflection,
 * and private fields are read through harness.Get. Setting isShooting picks which shooting game
 * runs, and moving the crosshair onto a stored hit point lets checkForHit be called directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Microsoft.Xna.Framework;
using Bureau.NavDataClasses;
using Xunit;

namespace Bureau.Tests
{
    /// <summary>
    /// Mended slips in the navigation missions and the shooting games (NavDataControl, GameComponentNavigate).
    /// </summary>
    public class NavigateFaultTests : IClassFixture<GameHarness>
    {
        /// <summary>
        /// Each Update sees 60 ms elapsed, so 100 frames are 6 s of game time.
        /// </summary>
        static readonly GameTime frame = new GameTime(TimeSpan.Zero, TimeSpan.FromMilliseconds(60));
        readonly GameHarness harness;

        public NavigateFaultTests(GameHarness harness)
        {
            this.harness = harness;
        }

        GameComponentNavigate NewNav()
        {
            GameComponentNavigate nav = new GameComponentNavigate(harness.Game);
            nav.myCoreDisplayElements = harness.Get<CoreDisplayElements>("myCoreDisplayElements");
            // Borrows the video player of the game's own navigation component, so the video scenes
            // have a player to use.
            nav.myVideoPlayer = harness.Get<GameComponentNavigate>("Navgc").myVideoPlayer;
            return nav;
        }

        static void Run(GameComponentNavigate nav, int frames)
        {
            for (int i = 0; i < frames; i++)
                nav.Update(frame);
        }

        static object Call(object owner, string method, params object[] args)
        {
            // Looks up only non-public instance methods by name; if none matches, GetMethod gives
            // null and the Invoke call throws NullReferenceException.
            return owner.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(owner, args);
        }

        [Fact]
        public void TrainingKeepsItsOpeningShootingScene()
        {
            NavDataControl nav = new NavDataControl();
            nav.startNavScene("training");

            // Scene 20 must be present as the opening shooting scene, and scene 1 must remain an
            // ordinary navigation scene.
            NavData opening = (NavData)Call(nav, "getNav", 20);
            NavData first = (NavData)Call(nav, "getNav", 1);
            Assert.Equal(20, opening.sceneId);
            Assert.Equal(NavData.sceneTypeEnum.shootFirst, opening.sceneType);
            Assert.Equal(NavData.sceneTypeEnum.Navigate, first.sceneType);
        }

        [Fact]
        public void StaticSpritesKeepTheirFrameWhileTheShootingGameAnimates()
        {
            GameComponentNavigate nav = NewNav();
            nav.myNavDataControl.startNavScene("training");

            // 130 frames, 7.8 s of game time, is enough for the training scene to reach the
            // shooting game's cursorLoop phase.
            Run(nav, 130);

            Assert.Equal("cursorLoop", harness.Get<object>("shootingPhase", nav).ToString());
            List<DisplayData> shown = harness.Get<List<DisplayData>>("displayList", nav);
            string[] statics = { "Pointer", "MagGlassEmpty", "Bonus", "KendallGun", "MuzzleFlare", "Target", "Hits" };
            Assert.All(shown.Where(d => statics.Contains(d.baseImageName)), d => Assert.Equal(0, d.currentFrame));
            // The pop-up target must have animated to frame 4 while every static sprite stays on
            // frame 0.
            Assert.Equal(4, shown.Single(d => d.baseImageName == "TargetPopUp").currentFrame);
        }

        [Fact]
        public void FourthBodyHitOnTargetBEndsGameTwo()
        {
            GameComponentNavigate nav = NewNav();
            nav.myNavDataControl.startNavScene("training");
            // Game two is chosen, and one frame runs so the crosshair exists before it is moved.
            nav.myNavDataControl.isShooting = 2;
            Run(nav, 1);
            DisplayData crosshair = harness.Get<DisplayData>("crosshair", nav);
            crosshair.position = harness.Get<Vector2>("baseB", nav);

            // Four body hits are scored on target B from the same spot; the fourth must move the
            // game to its score phase and hide the crosshair.
            for (int i = 0; i < 4; i++)
                Call(nav, "checkForHit");

            Assert.Equal("score", harness.Get<object>("shootingPhase", nav).ToString());
            Assert.False(crosshair.isDisplayed);
        }

        [Fact]
        public void TriggerPulledWhileTheGunSlidesInFiresNoShot()
        {
            // Game 4: the first shot decides Holly's fate and ends the scene.
            GameComponentNavigate nav = NewNav();
            nav.myNavDataControl.startNavScene("training");
            nav.myNavDataControl.isShooting = 4;
            DisplayData gun = null;
            // Steps one frame at a time, up to 300 frames, until the gun exists and its X has
            // passed -500; an X still below 0 means it is sliding in.
            for (int i = 0; i < 300 && (gun == null || gun.position.X <= -500); i++)
            {
                Run(nav, 1);
                gun = harness.Get<DisplayData>("kendallGun", nav);
            }
            Assert.True(gun.position.X > -500 && gun.position.X < 0);

            // A full trigger pull for one frame: afterwards no HollyDead flag and a still active
            // scene show that no shot was fired.
            nav.myGamePad.rightTrigger = 1;
            Run(nav, 1);

            Assert.False(nav.saveData.checkForVariable("HollyDead"));
            Assert.True(nav.myNavDataControl.isActive);
        }

        [Fact]
        public void HeadShotsOnTargetBPlayTheHeadShotLineOnce()
        {
            GameComponentNavigate nav = NewNav();
            nav.myNavDataControl.startNavScene("training");
            nav.myNavDataControl.isShooting = 2;
            Run(nav, 1);
            // The crosshair is placed on target B's head point before two hits are scored.
            harness.Get<DisplayData>("crosshair", nav).position = harness.Get<Vector2>("baseBHead", nav);

            Call(nav, "checkForHit");
            Call(nav, "checkForHit");

            // This overload of Assert.Single requires exactly one entry equal to PT2, so the
            // second head shot must not queue the line again.
            Assert.Single(nav.playVoiceList, "PT2");
        }

        [Fact]
        public void RestartedMissionTakesAClickOnTheZoneUnderTheCursor()
        {
            GameComponentNavigate nav = NewNav();
            NavDataControl mission = nav.myNavDataControl;
            // Scene 1 of the warehouse has a door zone (up) around the cursor's start point (640, 360).
            mission.startNavScene("MooreWarehouse");
            // The first run reaches the scene, and then the stick is pushed right for five frames
            // so the cursor leaves its start point.
            Run(nav, 100);
            nav.myGamePad.joyBothVector = new Vector2(1, 0);
            Run(nav, 5);
            nav.myGamePad.joyBothVector = Vector2.Zero;

            // The restart must put the cursor back at the start point, so an A press there hits
            // the door zone and starts the fade-out.
            mission.startNavScene("MooreWarehouse");
            Run(nav, 100);
            Assert.Equal(NavDataControl.currentDisplayStateEnum.videoComplete, mission.currentDisplayState);
            nav.myGamePad.padAPressed = true;
            Run(nav, 1);

            Assert.Equal(NavDataControl.currentDisplayStateEnum.fadeOut, mission.currentDisplayState);
        }
    }
}
