/*
 * Runs an on-screen navigation layer and a timed shooting mini-game as one XNA drawable component,
 * both steered by a shared NavDataControl. Update does nothing unless that control is active; it
 * then branches on isShooting, running NavGameLoop (cursor movement, icon swaps, clicks, fades,
 * dust) when it is -1, and otherwise ShootingGameLoop plus trigger handling. Both loops read
 * currentDisplayState and call updateStatus to move it on, and both fill the single displayList of
 * DisplayData sprites. Draw renders that list under a full-screen fade overlay tinted by Colori.
 * The dust and found-item sprites only exist after reset, which the startup state runs. Sounds are
 * requested by name in playSimpleSFX and playVoiceList rather than played here.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Bureau.NavDataClasses;

namespace Bureau
{
    public class GameComponentNavigate : DrawableGameComponent
    {
#region Variables

#region Core
        SpriteBatch spriteBatch;
        GraphicsDevice device;
        Texture2D dummyTexture;
        Rectangle dummyRectangle;
        /// <summary>
        /// Tint of the full-screen overlay drawn above the sprites. The overlay texture is black,
        /// so under the premultiplied AlphaBlend state only alpha matters: A 255 gives opaque black
        /// and A 0 leaves the scene visible. The fade states move all four channels by 3 per frame.
        /// </summary>
        Color Colori = new Color(255, 255, 255, 255);
        /// <summary>
        /// Names of sound effects to play. This class only appends to this list and to
        /// playVoiceList and never removes entries.
        /// </summary>
        public List<String> playSimpleSFX = new List<string>();
        public List<String> playVoiceList = new List<string>();
        /// <summary>
        /// Every sprite the component draws, whether cursor, dust, found-item icons or shooting
        /// props. Draw skips entries whose isDisplayed is false. reset empties the list, as does
        /// the end of a shooting round.
        /// </summary>
        List<DisplayData> displayList = new List<DisplayData>();
        List<DisplayText> displayText = new List<DisplayText>();
        Vector2 tempPosition = Vector2.Zero;
        public SaveData saveData = new SaveData();//Tracks which items are found for the bonus, and how far user has progressed in their search.
        public GamePadControl myGamePad = new GamePadControl();//My new gamepad controller class.
        public Microsoft.Xna.Framework.Media.VideoPlayer myVideoPlayer;//used to play video files.
        /// <summary>
        /// Supplies the textures and sprite source rectangles that Draw looks up by texture name.
        /// </summary>
        public CoreDisplayElements myCoreDisplayElements = new CoreDisplayElements();
#endregion

        /// <summary>
        /// Shared scene state: currentDisplayState, isShooting, isActive and isVideoKilled steer
        /// every branch of Update, and updateStatus advances the state.
        /// </summary>
        public NavDataControl myNavDataControl = new NavDataControl();

#region Nav UI Variables
        DisplayData cursorData = new DisplayData();//moving cursor data stored here.
        /// <summary>
        /// Set once the right trigger falls below 0.1 and cleared by each shot, so holding the
        /// trigger down fires only once.
        /// </summary>
        bool rightTriggerReleased = false;
#endregion
#region Nav UI Timers
        /// <summary>
        /// progressA counts 50 ms ticks of messageTimeSpan. Each frame adds elapsed/50; once it
        /// passes 1, a tick is spent and it restarts at 0. These ticks pace the sprite frame
        /// animation.
        /// </summary>
        double progressA = 0;
        TimeSpan messageTimeSpan = TimeSpan.FromMilliseconds(50);
        /// <summary>
        /// progressB runs from 0 to 1 over messageTimeSlower and drives the gun slides, crosshair
        /// legs and score steps. Its length varies with use, for example 601 to 1500 ms per
        /// crosshair leg and 2000 ms for the first leg.
        /// </summary>
        double progressB = 0;
        TimeSpan messageTimeSlower = TimeSpan.FromMilliseconds(500);
        /// <summary>
        /// progressC runs from 0 to 1 over timerMain, the length of a shooting round. checkTimer
        /// only advances it during cursorLoop.
        /// </summary>
        double progressC = 0;
        TimeSpan timerMain = TimeSpan.FromMilliseconds(5000);
#endregion



        /// <summary>
        /// canFireGun is set when the gun has slid in and cleared on each shot and when time is up.
        /// In the aim phase it is set again once the trigger drops below 0.1, so holding the
        /// trigger fires just once.
        /// </summary>
        bool canFireGun = false;
        /// <summary>
        /// Raised by a shot in Update and consumed by the next cursorLoop frame, which lifts the
        /// crosshair goal instead of moving the crosshair.
        /// </summary>
        bool firedGun = false;

        /// <summary>
        /// Dust layers created by reset. Update drifts them each nav frame while the background
        /// layer is shown.
        /// </summary>
        DisplayData particlesBG;
        DisplayData particlesFG;
        /// <summary>
        /// Spans for the random crosshair offset, recomputed by checkLengths from the leg just
        /// finished.
        /// </summary>
        int yLength;
        int xLength;

        Random myRandom = new Random();

        /// <summary>
        /// Cursor position from the previous nav frame. checkMove is only queried when the cursor
        /// has moved since then.
        /// </summary>
        Vector2 lastMove = Vector2.Zero;
        
        /// <summary>
        /// Icon type the cursor shows now; the sprite and its animation are swapped only when
        /// checkMove returns a different type.
        /// </summary>
        NavData.displayIconTypeEnum currentDisplayType = NavData.displayIconTypeEnum.none;
        NavData.displayIconTypeEnum newDisplayType = NavData.displayIconTypeEnum.none;
        /// <summary>
        /// Frame of the directional cursor animation, from 0 to 10, or -1 for cursor icons that do
        /// not animate.
        /// </summary>
        int currentFrame = -1;


        #region ShootingControls
        /// <summary>
        /// Shooting sprites, rebuilt for each round by the addShootingData methods, which also add
        /// them to displayList so that Draw sees them.
        /// </summary>
        DisplayData kendallGun = new DisplayData();
        DisplayData muzzleFlash = new DisplayData();
        DisplayData targetA = new DisplayData();
        DisplayData targetB = new DisplayData();
        DisplayData targetC = new DisplayData();
        DisplayData crosshair = new DisplayData();
        DisplayData hitsDisplay = new DisplayData();
        DisplayData headShotsDisplay = new DisplayData();
        DisplayData hitsDisplayScore = new DisplayData();
        DisplayData hitsDisplayScoreB = new DisplayData();
        DisplayData headShotsDisplayScore = new DisplayData();
        DisplayData headShotsDisplayScoreB = new DisplayData();

        /// <summary>
        /// Start and goal of the crosshair's current SmoothStep leg; each new leg starts at the
        /// previous goal.
        /// </summary>
        Vector2 targetPositionGoal = Vector2.Zero;
        Vector2 targetPositionStart = Vector2.Zero;
        /// <summary>
        /// Round order: startup builds the props, the second phase slides the gun in, targetUp
        /// raises targets, cursorLoop is live play, score slides the gun out, scoreHits and
        /// scoreHead count up the results, and timeUp lowers the target and hands control back.
        /// </summary>
        enum shootingPhaseEnum { startup, KendallOnScreen, targetUp, cursorLoop, timeUp, score, scoreHits, scoreHead, complete }
        shootingPhaseEnum shootingPhase = shootingPhaseEnum.startup;

        /// <summary>
        /// Body hits and head shots per target. The fourth body hit on a target ends the round, and
        /// the score phases show these counts and then zero them.
        /// </summary>
        int bulletHitsA = 0;
        int headShotsA = 0;

        int bulletHitsB = 0;
        int headShotsB = 0;

        /// <summary>
        /// Centres of the body hit boxes for up to three targets, set per mode in startup. The
        /// crosshair also drifts around these points.
        /// </summary>
        Vector2 baseA = Vector2.Zero;
        Vector2 baseB = Vector2.Zero;
        Vector2 baseC = Vector2.Zero;

        /// <summary>
        /// Centres of the head hit boxes above targets A and B, used only in modes 1 and 2.
        /// </summary>
        Vector2 baseAHead = Vector2.Zero;
        Vector2 baseBHead = Vector2.Zero;
        #endregion

        /// <summary>
        /// Pixels per frame at full stick deflection; actual movement scales with the stick value.
        /// </summary>
        int cursorSpeed = 6;
        /// <summary>
        /// When true, the stick's Y axis moves the cursor the opposite way.
        /// </summary>
        bool inverseY = false;

 #endregion
#region Game Loop

        public GameComponentNavigate(Game game)
            : base(game)
        {

        }

        public override void Initialize()
        {
            base.Initialize();
        }

        protected override void LoadContent()
        {
            // Create a new SpriteBatch, which can be used to draw textures.
            spriteBatch = new SpriteBatch(GraphicsDevice);

            // A 1x1 black texture stretched over the 1280x720 rectangle forms the fade overlay
            // that Colori tints.
            dummyTexture = new Texture2D(GraphicsDevice, 1, 1);
            dummyTexture.SetData<Color>(new Color[] { Color.Black });

            dummyRectangle = new Rectangle(0, 0, 1280, 720);
        }

        /// <summary>
        /// Returns 1 to v inclusive, because Random.Next(v) gives 0 to v-1. For example, 600 +
        /// getRandom(900) yields 601 to 1500 ms.
        /// </summary>
        int getRandom(int v)
        {
            return myRandom.Next(v) + 1;
        }

        /// <summary>
        /// Switches the icon whose objectId matches to its found variant and lifts it 4 px for a
        /// magnifier or 2 px for a bonus. An icon already switched matches neither name, so
        /// repeating the call for the same id changes nothing.
        /// </summary>
        void updateInvestigateDisplay(int id)
        {
            foreach (DisplayData d in displayList)
            {
                if (d.objectId == id)
                {
                    if (d.baseImageName == "MagGlassEmpty")
                    {
                        d.baseImageName = "MagGlassFound";
                        d.position.Y -= 4;
                    }
                    else if (d.baseImageName == "Bonus")
                    {
                        d.baseImageName = "BonusFound";
                        d.position.Y -= 2;
                    }
                }
            }
        }


        /// <summary>
        /// Builds a visible sprite that updateAnimationCounters steps from startFrame toward
        /// endFrame. The caller still has to add it to displayList.
        /// </summary>
        private DisplayData addDisplayAnimatedObject(string name, Vector2 p, float depth, float scale, int id, string textureName, int startFrame, int endFrame)
        {
            DisplayData d = new DisplayData();
            d.objectId = id;
            d.baseImageName = name;
            d.currentFrame = startFrame;
            d.endFrame = endFrame;
            d._textureName = textureName;
            d.position = p;
            d.depth = depth;
            d.scale = scale;
            d.isDisplayed = true;
            return d;
        }
        /// <summary>
        /// Same as the animated builder but fixed at frame 0 for both start and end, so
        /// updateAnimationCounters never advances it.
        /// </summary>
        private DisplayData addDisplayStaticObject(string name, Vector2 p, float depth, float scale, int id, string textureName)
        {
            DisplayData d = new DisplayData();
            d.objectId = id;
            d.baseImageName = name;
            d.currentFrame = 0;
            d.endFrame = 0;
            d._textureName = textureName;
            d.position = p;
            d.depth = depth;
            d.scale = scale;
            d.isDisplayed = true;
            return d;
        }

        /// <summary>
        /// Picks the starting label for a found-item icon. If id is among the found ids in flips,
        /// the empty variant becomes its found variant. For example, with flips {2,5} and label
        /// MagGlassEmpty, id 2 gives MagGlassFound and id 3 keeps MagGlassEmpty. Any other label
        /// comes back unchanged.
        /// </summary>
        public String flipper(List<int> flips, String label, int id)
        {
            foreach (int f in flips)
                if (f == id)
                {
                    if (label == "MagGlassEmpty")
                        return "MagGlassFound";
                    if (label == "Bonus")
                        return "BonusFound";
                    break;
                }
            return label;
        }
        /// <summary>
        /// Rebuilds the nav scene from scratch. It clears sprites and text, puts shooting back at
        /// startup, and creates a plain pointer cursor at screen centre and two hidden dust layers.
        /// It then adds magnifier icons (ids 1 to 3) only when mags is 3, and bonus icons (ids 4 to
        /// 6) only when bonus is 3; any other count adds none.
        /// </summary>
        public void reset(int mags, int bonus)
        {
            displayList.Clear();
            displayText.Clear();
            shootingPhase = shootingPhaseEnum.startup;
            // A fresh cursor object drops any icon sprite or animation frame left over, in step
            // with the reset of currentDisplayType and currentFrame.
            cursorData = new DisplayData();
            cursorData.baseImageName = "Pointer";
            cursorData.currentFrame = 0;
            cursorData.endFrame = 0;
            currentDisplayType = NavData.displayIconTypeEnum.none;
            currentFrame = -1;
            cursorData._textureName = "xboxUI";
            cursorData.position = new Vector2(640, 360);
            cursorData.depth = 0.6f;
            cursorData.isDisplayed = true;
            displayList.Add(cursorData);

            particlesBG = new DisplayData();
            particlesBG.baseImageName = "Particles";
            particlesBG.currentFrame = 0;
            particlesBG.endFrame = 0;
            particlesBG._textureName = "xboxUI";
            particlesBG.position = new Vector2(640, 0);
            particlesBG.depth = 0.59f;
            // The dust stays hidden until a completed fade-out calls resetDust.
            particlesBG.isDisplayed = false;
            displayList.Add(particlesBG);

            particlesFG = new DisplayData();
            particlesFG.baseImageName = "Particles";
            particlesFG.currentFrame = 0;
            particlesFG.endFrame = 0;
            particlesFG._textureName = "xboxUI";
            particlesFG.position = new Vector2(540, 0);
            particlesFG.scale = 2;
            particlesFG.depth = 0.85f;
            particlesFG.isDisplayed = false;
            displayList.Add(particlesFG);

            // Found ids are read once here so that icons already found start in their found state.
            List<int> fm = myNavDataControl.getFoundMatches();
            if (mags == 3)
            {
                displayList.Add(addDisplayStaticObject(flipper(fm, "MagGlassEmpty", 1), new Vector2(100, 33), 0.8f, 1.3f, 1, "xboxUI"));
                displayList.Add(addDisplayStaticObject(flipper(fm, "MagGlassEmpty", 2), new Vector2(160, 33), 0.8f, 1.3f, 2, "xboxUI"));
                displayList.Add(addDisplayStaticObject(flipper(fm, "MagGlassEmpty", 3), new Vector2(220, 33), 0.8f, 1.3f, 3, "xboxUI"));
            }
            if (bonus == 3)
            {
                displayList.Add(addDisplayStaticObject(flipper(fm, "Bonus", 4), new Vector2(290, 30), 0.8f, 1.3f, 4, "xboxUI"));
                displayList.Add(addDisplayStaticObject(flipper(fm, "Bonus", 5), new Vector2(350, 30), 0.8f, 1.3f, 5, "xboxUI"));
                displayList.Add(addDisplayStaticObject(flipper(fm, "Bonus", 6), new Vector2(410, 30), 0.8f, 1.3f, 6, "xboxUI"));
            }
        }

        /// <summary>
        /// Raises all four channels by amount, snapping to 255 when R would pass it; the test uses
        /// int arithmetic, so the bytes never wrap. From 0 in steps of 3 it reaches 255 exactly
        /// after 85 calls, which ends the A != 255 fade loop.
        /// </summary>
        void addToColor(ref Color myColor, byte amount)
        {
            if (myColor.R + amount > 255)
            {
                myColor.A = 255; myColor.R = 255; myColor.G = 255; myColor.B = 255;
            }
            else { myColor.A += amount; myColor.R += amount; myColor.G += amount; myColor.B += amount; }
        }
        /// <summary>
        /// Lowers all channels by amount, snapping to 0 once R is under 20. From 255 in steps of 3
        /// it passes 21 and then 18, and the next call zeroes it, which ends the A != 0 fade loop.
        /// </summary>
        void subtractColor(ref Color myColor, byte amount)
        {
            if (myColor.R < 20)
            {
                myColor.A = 0; myColor.R = 0; myColor.G = 0; myColor.B = 0;
            }
            else { myColor.A -= amount; myColor.R -= amount; myColor.G -= amount; myColor.B -= amount; }
        }



        /// <summary>
        /// Props for mode 1: the gun off-screen at x -500, one pop-up target, a muzzle flash
        /// lasting counter = 2 updates, a hidden crosshair and hidden score labels. Only the target
        /// A digits are built, since there is one target.
        /// </summary>
        void addShootingData1()
        {
            kendallGun = addDisplayStaticObject("KendallGun", new Vector2(-500,0), 0.85f, 2, 1, "shootingRange");
            displayList.Add(kendallGun);

            targetA = addDisplayAnimatedObject("TargetPopUp", new Vector2(570, 240), 0.8f, 1, 2, "shootingRange", 0,4);
            targetA.isDisplayed = false;
            displayList.Add(targetA);

            muzzleFlash = addDisplayStaticObject("MuzzleFlare", new Vector2(305, 150), .84f, 1f, 1, "shootingRange");
            muzzleFlash.isDisplayed = false;
            muzzleFlash.counter = 2;
            displayList.Add(muzzleFlash);

            crosshair = addDisplayStaticObject("Target", new Vector2(-500, 700), .82f, 1, 1, "shootingRange");
            crosshair.isDisplayed = false;
            displayList.Add(crosshair);

            hitsDisplay = addDisplayStaticObject("Hits", new Vector2(340, 340), .82f, 1, 1, "shootingRange");
            hitsDisplay.isDisplayed = false;
            displayList.Add(hitsDisplay);

            headShotsDisplay = addDisplayStaticObject("Head-shots", new Vector2(200, 250), .82f, 1, 1, "shootingRange");
            headShotsDisplay.isDisplayed = false;
            displayList.Add(headShotsDisplay);

            hitsDisplayScore = addDisplayStaticObject("1", new Vector2(500, 350), .82f, 1, 1, "shootingRange");
            hitsDisplayScore.isDisplayed = false;
            displayList.Add(hitsDisplayScore);

            headShotsDisplayScore = addDisplayStaticObject("1", new Vector2(500, 250), .82f, 1, 1, "shootingRange");
            headShotsDisplayScore.isDisplayed = false;
            displayList.Add(headShotsDisplayScore);
        }

        /// <summary>
        /// Mode 2 layout: as mode 1 but with two pop-up targets, plus second score digits at x 700
        /// for target B.
        /// </summary>
        void addShootingData2()
        {
            kendallGun = addDisplayStaticObject("KendallGun", new Vector2(-500, 0), 0.85f, 2, 1, "shootingRange");
            displayList.Add(kendallGun);

            targetA = addDisplayAnimatedObject("TargetPopUp", new Vector2(375,278), 0.8f, 1, 2, "shootingRange", 0, 4);
            targetA.isDisplayed = false;
            displayList.Add(targetA);

            targetB = addDisplayAnimatedObject("TargetPopUp", new Vector2(742, 278), 0.8f, 1, 2, "shootingRange", 0, 4);
            targetB.isDisplayed = false;
            displayList.Add(targetB);

            muzzleFlash = addDisplayStaticObject("MuzzleFlare", new Vector2(305, 150), .84f, 1f, 1, "shootingRange");
            muzzleFlash.isDisplayed = false;
            muzzleFlash.counter = 2;
            displayList.Add(muzzleFlash);

            crosshair = addDisplayStaticObject("Target", new Vector2(-500, 700), .82f, 1, 1, "shootingRange");
            crosshair.isDisplayed = false;
            displayList.Add(crosshair);

            hitsDisplay = addDisplayStaticObject("Hits", new Vector2(340, 340), .82f, 1, 1, "shootingRange");
            hitsDisplay.isDisplayed = false;
            displayList.Add(hitsDisplay);

            headShotsDisplay = addDisplayStaticObject("Head-shots", new Vector2(200, 250), .82f, 1, 1, "shootingRange");
            headShotsDisplay.isDisplayed = false;
            displayList.Add(headShotsDisplay);

            hitsDisplayScore = addDisplayStaticObject("1", new Vector2(500, 350), .82f, 1, 1, "shootingRange");
            hitsDisplayScore.isDisplayed = false;
            displayList.Add(hitsDisplayScore);

            headShotsDisplayScore = addDisplayStaticObject("1", new Vector2(500, 250), .82f, 1, 1, "shootingRange");
            headShotsDisplayScore.isDisplayed = false;
            displayList.Add(headShotsDisplayScore);

            hitsDisplayScoreB = addDisplayStaticObject("1", new Vector2(700, 350), .82f, 1, 1, "shootingRange");
            hitsDisplayScoreB.isDisplayed = false;
            displayList.Add(hitsDisplayScoreB);

            headShotsDisplayScoreB = addDisplayStaticObject("1", new Vector2(700, 250), .82f, 1, 1, "shootingRange");
            headShotsDisplayScoreB.isDisplayed = false;
            displayList.Add(headShotsDisplayScoreB);
        }

        /// <summary>
        /// Mode 3 layout: the barrel gun sprite and three hidden WireShot sprites at the wire
        /// positions. checkForHit reveals each one when its wire is hit, and no score labels are
        /// built.
        /// </summary>
        void addShootingData3()
        {
            kendallGun = addDisplayStaticObject("KendallGunBarrel", new Vector2(-500, 0), 0.85f, 1, 1, "hotelBarrel");
            displayList.Add(kendallGun);

            muzzleFlash = addDisplayStaticObject("MuzzleFlare", new Vector2(155, 80), .84f, 1f, 1, "shootingRange");
            muzzleFlash.isDisplayed = false;
            muzzleFlash.counter = 2;
            displayList.Add(muzzleFlash);

            crosshair = addDisplayStaticObject("Target", new Vector2(-500, 700), .82f, 1, 1, "shootingRange");
            crosshair.isDisplayed = false;
            displayList.Add(crosshair);

            targetA = addDisplayStaticObject("WireShot1", new Vector2(244, 254), .81f, 1f, 1, "hotelBarrel");
            targetA.isDisplayed = false;
            displayList.Add(targetA);

            targetB = addDisplayStaticObject("WireShot2", new Vector2(574, 231), .81f, 1f, 1, "hotelBarrel");
            targetB.isDisplayed = false;
            displayList.Add(targetB);

            targetC = addDisplayStaticObject("WireShot3", new Vector2(942, 241), .81f, 1f, 1, "hotelBarrel");
            targetC.isDisplayed = false;
            displayList.Add(targetC);
        }

        /// <summary>
        /// Modes 4 and 5 only need the gun, muzzle flash and crosshair.
        /// </summary>
        void addShootingData4()
        {
            kendallGun = addDisplayStaticObject("KendallGunBarrel", new Vector2(-500, 0), 0.85f, 1, 1, "hotelBarrel");
            displayList.Add(kendallGun);

            muzzleFlash = addDisplayStaticObject("MuzzleFlare", new Vector2(155, 80), .84f, 1f, 1, "shootingRange");
            muzzleFlash.isDisplayed = false;
            muzzleFlash.counter = 2;
            displayList.Add(muzzleFlash);

            crosshair = addDisplayStaticObject("Target", new Vector2(-500, 700), .82f, 1, 1, "shootingRange");
            crosshair.isDisplayed = false;
            displayList.Add(crosshair);
        }

        /// <summary>
        /// Advances every shown sprite one frame toward its endFrame, backwards when
        /// animationFlipped. Sprites that are already at endFrame, or hidden, stay put. A
        /// SparkGunShot that has reached frame 6 is hidden here, so each spark plays once over
        /// about six 50 ms ticks and then disappears.
        /// </summary>
        void updateAnimationCounters()
        {
            foreach (DisplayData d in displayList)
            {
                if (d.currentFrame != d.endFrame && d.isDisplayed)
                {
                    if (d.animationFlipped)
                        d.currentFrame--;
                    else
                        d.currentFrame++;
                }
                else
                {
                    if (d.baseImageName == "SparkGunShot")
                    {
                        if (d.currentFrame == 6)
                            d.isDisplayed = false;
                    }
                }
            }
        }

        void checkLengths()
        {
            // Sets each span to 15% of the last leg's distance on that axis, with a floor of 20
            // px. For example, a leg from x 765 to 597.5 covers 167.5, giving xLength 25.
            xLength = (int)Math.Abs((targetPositionStart.X - targetPositionGoal.X) * .15f);
            if (xLength < 20)
                xLength = 20;
            yLength = (int)Math.Abs((targetPositionStart.Y - targetPositionGoal.Y) * .15f);
            if (yLength < 20)
                yLength = 20;
        }
        /// <summary>
        /// Starts the next crosshair leg. It picks a new duration of 601 to 1500 ms, makes the old
        /// goal the new start, and places a new goal on the opposite side of the aimed-at centre on
        /// each axis, offset by 1 to the span. The goal therefore zigzags across the target. For
        /// example, goal x 620 with centre 597.5 and span 25 gives an x between 572.5 and 596.5.
        /// </summary>
        void updateCursor()
        {
            float x;
            float y;
            switch (myNavDataControl.isShooting)
            {
                case 1:
                    messageTimeSlower = TimeSpan.FromMilliseconds(600 + getRandom(900));
                    progressB = 0;
                    checkLengths();
                    targetPositionStart = targetPositionGoal;
                    if (targetPositionGoal.X < baseA.X)
                        x = baseA.X + getRandom(xLength);
                    else
                        x = baseA.X - getRandom(xLength);
                    if (targetPositionGoal.Y < baseA.Y)
                        y = baseA.Y + getRandom(yLength);
                    else
                        y = baseA.Y - getRandom(yLength);
                    targetPositionGoal = new Vector2(x, y);
                    break;
                // Aims at target A while it has no more body hits than B, ties included, and
                // otherwise at B.
                case 2:
                    messageTimeSlower = TimeSpan.FromMilliseconds(600 + getRandom(900));
                    progressB = 0;
                    checkLengths();
                    targetPositionStart = targetPositionGoal;
                    if (bulletHitsA <= bulletHitsB)
                    {
                        if (targetPositionGoal.X < baseA.X)
                            x = baseA.X + getRandom(xLength);
                        else
                            x = baseA.X - getRandom(xLength);
                        if (targetPositionGoal.Y < baseA.Y)
                            y = baseA.Y + getRandom(yLength);
                        else
                            y = baseA.Y - getRandom(yLength);
                    }
                    else
                    { 
                        if (targetPositionGoal.X < baseB.X)
                            x = baseB.X + getRandom(xLength);
                        else
                            x = baseB.X - getRandom(xLength);
                        if (targetPositionGoal.Y < baseB.Y)
                            y = baseB.Y + getRandom(yLength);
                        else
                            y = baseB.Y - getRandom(yLength);
                    }
                    targetPositionGoal = new Vector2(x, y);
                    break;
                // Aims at the first wire whose WireShot sprite is still hidden, in the order A, B,
                // C; once A and B are hit, it stays on C.
                case 3:
                    messageTimeSlower = TimeSpan.FromMilliseconds(600 + getRandom(900));
                    progressB = 0;
                    checkLengths();
                    targetPositionStart = targetPositionGoal;
                    if (!targetA.isDisplayed)
                    {
                        if (targetPositionGoal.X < baseA.X)
                            x = baseA.X + getRandom(xLength);
                        else
                            x = baseA.X - getRandom(xLength);
                        if (targetPositionGoal.Y < baseA.Y)
                            y = baseA.Y + getRandom(yLength);
                        else
                            y = baseA.Y - getRandom(yLength);
                    }
                    else if (!targetB.isDisplayed)
                    {
                        if (targetPositionGoal.X < baseB.X)
                            x = baseB.X + getRandom(xLength);
                        else
                            x = baseB.X - getRandom(xLength);
                        if (targetPositionGoal.Y < baseB.Y)
                            y = baseB.Y + getRandom(yLength);
                        else
                            y = baseB.Y - getRandom(yLength);
                    }
                    else
                    {
                        if (targetPositionGoal.X < baseC.X)
                            x = baseC.X + getRandom(xLength);
                        else
                            x = baseC.X - getRandom(xLength);
                        if (targetPositionGoal.Y < baseC.Y)
                            y = baseC.Y + getRandom(yLength);
                        else
                            y = baseC.Y - getRandom(yLength);
                    }
                    targetPositionGoal = new Vector2(x, y);
                    break;
                // Modes 4 and 5 zigzag around their single centre the same way as mode 1.
                case 4:
                    messageTimeSlower = TimeSpan.FromMilliseconds(600 + getRandom(900));
                    progressB = 0;
                    checkLengths();
                    targetPositionStart = targetPositionGoal;
                    if (targetPositionGoal.X < baseA.X)
                        x = baseA.X + getRandom(xLength);
                    else
                        x = baseA.X - getRandom(xLength);
                    if (targetPositionGoal.Y < baseA.Y)
                        y = baseA.Y + getRandom(yLength);
                    else
                        y = baseA.Y - getRandom(yLength);
                    targetPositionGoal = new Vector2(x, y);
                    break;
                case 5:
                    messageTimeSlower = TimeSpan.FromMilliseconds(600 + getRandom(900));
                    progressB = 0;
                    checkLengths();
                    targetPositionStart = targetPositionGoal;
                    if (targetPositionGoal.X < baseA.X)
                        x = baseA.X + getRandom(xLength);
                    else
                        x = baseA.X - getRandom(xLength);
                    if (targetPositionGoal.Y < baseA.Y)
                        y = baseA.Y + getRandom(yLength);
                    else
                        y = baseA.Y - getRandom(yLength);
                    targetPositionGoal = new Vector2(x, y);
                    break;
            }
        }

        /// <summary>
        /// One frame of a shooting round. The first switch handles the fades and video events that
        /// this loop shares with navigation. The second switch runs the round's own phase machine
        /// on shootingPhase.
        /// </summary>
        void ShootingGameLoop(GameTime gameTime)
        {
            switch(myNavDataControl.currentDisplayState)
            {
                // Rebuilds the scene and starts fully covered with the overlay opaque before the
                // state moves on.
                case NavDataControl.currentDisplayStateEnum.startup:
                    reset(myNavDataControl.numMags, myNavDataControl.numBonus);
                    Colori = new Color(255, 255, 255, 255);
                    myNavDataControl.updateStatus();
                    break;
                // Fades the overlay 3 per frame to uncover the scene, and advances the state once
                // it is clear.
                case NavDataControl.currentDisplayStateEnum.fadeIn:
                    if (Colori.A != 0)
                        subtractColor(ref Colori, 3);
                    else
                        myNavDataControl.updateStatus();
                    break;
                // Covers the scene again 3 per frame and advances once it is opaque; the
                // shooting-continue variant below does the same.
                case NavDataControl.currentDisplayStateEnum.fadeOut:
                    if (Colori.A != 255)
                        addToColor(ref Colori, 3);
                    else
                        myNavDataControl.updateStatus();
                    break;
                case NavDataControl.currentDisplayStateEnum.fadeOutShootingContinue:
                    if (Colori.A != 255)
                        addToColor(ref Colori, 3);
                    else
                        myNavDataControl.updateStatus();
                    break;
                case NavDataControl.currentDisplayStateEnum.addVideo:
                    lastMove = Vector2.Zero;
                    myNavDataControl.updateStatus();
                    break;
                // A killed video drops the overlay at once instead of fading it.
                case NavDataControl.currentDisplayStateEnum.videoKilled:
                    Colori = new Color(0, 0, 0, 0);
                    myNavDataControl.updateStatus();
                    break;

            }
            switch(shootingPhase)
            {
                // Sets up the mode chosen by isShooting: hit-box centres, props, the first
                // crosshair goal and the round length, which is 10 s, 20 s, 11 s, 5 s and 5 s for
                // modes 1 to 5. The nav cursor is hidden for the round. An isShooting value
                // outside 1 to 5 leaves the phase at startup.
                case shootingPhaseEnum.startup:
                    if (myNavDataControl.isShooting == 1)//kendall -stairway
                    {
                        baseA = new Vector2(597.5f, 287.5f);
                        baseAHead = new Vector2(595, 222.5f);
                        addShootingData1();
                        cursorData.isDisplayed = false;
                        shootingPhase = shootingPhaseEnum.KendallOnScreen;
                        targetPositionGoal = new Vector2(765, 250);
                        timerMain = TimeSpan.FromMilliseconds(10000);
                        progressC = 0;
                        progressB = 0;
                        progressA = 0;
                    }
                    else if (myNavDataControl.isShooting == 2)//kenall attics linen - closet
                    {
                        baseA = new Vector2(402.5f, 325.5f);//targetX x 20/    targetY x 19.5/ width 85/ height 65
                        baseAHead = new Vector2(400, 260.5f);//targetX x 20/  tagertY+ 2.5  /width 60/ height 45
                        baseB = new Vector2(769.5f, 325.5f);//targetX x 20/  targetY x 19.5 /width 85 /    height 65
                        baseBHead = new Vector2(767, 260.5f);//targetX x 20  targetY+ 2.5   width 60   height 45 
                        addShootingData2();
                        cursorData.isDisplayed = false;
                        shootingPhase = shootingPhaseEnum.KendallOnScreen;
                        targetPositionGoal = new Vector2(765, 250);
                        timerMain = TimeSpan.FromMilliseconds(20000);
                        progressC = 0;
                        progressB = 0;
                        progressA = 0;
                    }
                    else if (myNavDataControl.isShooting == 3)//kendall deserted station
                    {
                        baseA = new Vector2(244,  237f);
                        baseB = new Vector2(558, 213f);
                        baseC = new Vector2(935, 224f);
                        addShootingData3();
                        cursorData.isDisplayed = false;
                        shootingPhase = shootingPhaseEnum.KendallOnScreen;
                        targetPositionGoal = new Vector2(765, 250);
                        timerMain = TimeSpan.FromMilliseconds(11000);
                        progressC = 0;
                        progressB = 0;
                        progressA = 0;
                    }
                    else if (myNavDataControl.isShooting == 4)//Holly
                    {
                        baseA = new Vector2(537.5f,120f);
                        addShootingData4();
                        cursorData.isDisplayed = false;
                        shootingPhase = shootingPhaseEnum.KendallOnScreen;
                        targetPositionGoal = new Vector2(537, 130);
                        timerMain = TimeSpan.FromMilliseconds(5000);
                        progressC = 0;
                        progressB = 0;
                        progressA = 0;
                    }
                    else if (myNavDataControl.isShooting == 5)//fueltanks
                    {
                        baseA = new Vector2(190.5f, 400);
                        addShootingData4();
                        cursorData.isDisplayed = false;
                        shootingPhase = shootingPhaseEnum.KendallOnScreen;
                        targetPositionGoal = new Vector2(200, 330);
                        timerMain = TimeSpan.FromMilliseconds(5000);
                        progressC = 0;
                        progressB = 0;
                        progressA = 0;
                    }
                    break;
                // Waits for the video to finish, then slides the gun from x -500 to 0 over
                // messageTimeSlower. SmoothStep clamps its amount, so the gun settles at 0; the -5
                // test snaps it there and arms the gun.
                case shootingPhaseEnum.KendallOnScreen:
                    if (myNavDataControl.currentDisplayState == NavDataControl.currentDisplayStateEnum.videoComplete)
                    {
                        progressB += gameTime.ElapsedGameTime.TotalMilliseconds / messageTimeSlower.TotalMilliseconds;
                        kendallGun.position = Vector2.SmoothStep(new Vector2(-500, 0), new Vector2(0, 0), (float)progressB);
                        if (kendallGun.position.X > -5)
                        { kendallGun.position.X = 0; shootingPhase = shootingPhaseEnum.targetUp; canFireGun = true; }
                    }
                    break;
                // Each 50 ms tick advances animations. Mode 1 waits for target A to finish popping
                // up and mode 2 waits for target B, while modes 3 to 5 enter live play on the
                // first tick. Entering cursorLoop shows the crosshair and restarts progressB for
                // its first leg.
                case shootingPhaseEnum.targetUp:
                    progressA += gameTime.ElapsedGameTime.TotalMilliseconds / messageTimeSpan.TotalMilliseconds;
                    if (progressA > 1)
                    {
                        progressA = 0;
                        updateAnimationCounters();
                        if (myNavDataControl.isShooting == 1)
                        {
                            if (targetA.endFrame == targetA.currentFrame)
                            {
                                shootingPhase = shootingPhaseEnum.cursorLoop;
                                crosshair.isDisplayed = true;
                                progressB = 0;
                            }
                        }
                        else if (myNavDataControl.isShooting == 2)
                        {
                            if (targetB.endFrame == targetB.currentFrame)
                            {
                                shootingPhase = shootingPhaseEnum.cursorLoop;
                                crosshair.isDisplayed = true;
                                progressB = 0;
                            }
                        }
                        else if (myNavDataControl.isShooting == 3)
                        {
                            shootingPhase = shootingPhaseEnum.cursorLoop;
                            crosshair.isDisplayed = true;
                            progressB = 0;
                        }
                        else if (myNavDataControl.isShooting == 4)
                        {
                            shootingPhase = shootingPhaseEnum.cursorLoop;
                            crosshair.isDisplayed = true;
                            progressB = 0;
                        }
                        else if (myNavDataControl.isShooting == 5)
                        {
                            shootingPhase = shootingPhaseEnum.cursorLoop;
                            crosshair.isDisplayed = true;
                            progressB = 0;
                        }
                    }
                    // Shows each pop-up target once, with a sound, and starts the crosshair's
                    // first leg off-screen at (-500, 700) with a 2000 ms duration. In mode 2,
                    // target B rises only after A has reached its last frame.
                    if (myNavDataControl.isShooting == 1)
                    {
                        if (targetA.isDisplayed == false)
                        {
                            playSimpleSFX.Add("TargetPopUp");
                            targetA.isDisplayed = true;
                            targetPositionStart = new Vector2(-500, 700);
                            messageTimeSlower = TimeSpan.FromMilliseconds(2000);
                        }
                    }
                    else if (myNavDataControl.isShooting == 2)
                    {
                        if (targetA.isDisplayed == false)
                        {
                            playSimpleSFX.Add("TargetPopUp");
                            targetA.isDisplayed = true;
                            targetPositionStart = new Vector2(-500, 700);
                            messageTimeSlower = TimeSpan.FromMilliseconds(2000);
                        }
                        else if (targetA.currentFrame == targetA.endFrame)
                        {
                            if (targetB.isDisplayed == false)
                            {
                                playSimpleSFX.Add("TargetPopUp");
                                targetB.isDisplayed = true;
                                targetPositionStart = new Vector2(-500, 700);
                                messageTimeSlower = TimeSpan.FromMilliseconds(2000);
                            }
                        }
                    }
                    break;

                // While the muzzle flash is up, the gun grows by 0.025 as a recoil effect; the 1.5
                // test tells the double-size gun of modes 1 and 2 from the normal-size barrel. The
                // flash hides once currentCounter reaches counter, that is after two updates.
                case shootingPhaseEnum.cursorLoop:
                    if (muzzleFlash.isDisplayed)
                    {
                        if (kendallGun.scale > 1.5f)
                            kendallGun.scale = 2.025f;
                        else
                            kendallGun.scale = 1.025f;

                        muzzleFlash.currentCounter++;
                        if(muzzleFlash.currentCounter == muzzleFlash.counter)
                        {
                            muzzleFlash.isDisplayed = false;
                        }
                    }
                    else
                    {
                        if (kendallGun.scale > 1.5f)
                            kendallGun.scale = 2f;
                        else
                            kendallGun.scale = 1f;
                    }

                    // Animation keeps ticking during play so sparks finish and hide.
                    progressA += gameTime.ElapsedGameTime.TotalMilliseconds / messageTimeSpan.TotalMilliseconds;
                    if (progressA > 1)
                    {
                        progressA = 0;
                        updateAnimationCounters();
                    }

                    // Without a shot, the crosshair follows its SmoothStep leg, and a new leg
                    // starts once progressB passes 1. A shot instead lifts the goal by 21 to 220
                    // px, since smaller Y is higher, and clears firedGun. progressB is not reset,
                    // so on the next frame the crosshair jumps toward the raised goal.
                    if (firedGun == false)
                        {
                            progressB += gameTime.ElapsedGameTime.TotalMilliseconds / messageTimeSlower.TotalMilliseconds;
                            crosshair.position = Vector2.SmoothStep(targetPositionStart, targetPositionGoal, (float)progressB);
                            if (progressB > 1)
                                updateCursor();
                        }
                        else
                        { targetPositionGoal.Y -= (getRandom(200) + 20); firedGun = false; }

                    break;
                // The round is over. Mode 3 records whether the third wire was hit and deactivates
                // the component here, so its later score steps do not run while it stays inactive.
                case shootingPhaseEnum.score:
                    muzzleFlash.isDisplayed = false;
                    if (myNavDataControl.isShooting == 3)
                    {
                        if (targetC.isDisplayed == false)
                            saveData.addVariables("FailedBarrels");
                        else
                            saveData.removeVariable("FailedBarrels");
                        myNavDataControl.isActive = false;
                    }
                    // The gun slides out and the labels slide in over one messageTimeSlower
                    // period, which is whatever length the last leg set.
                    progressB += gameTime.ElapsedGameTime.TotalMilliseconds / messageTimeSlower.TotalMilliseconds;
                    kendallGun.position = Vector2.SmoothStep(new Vector2(0, 0), new Vector2(-500, 0), (float)progressB);
                    hitsDisplay.position = Vector2.SmoothStep(new Vector2(-500, 340), new Vector2(340, 340), (float)progressB);
                    headShotsDisplay.position = Vector2.SmoothStep(new Vector2(-500, 250), new Vector2(200, 250), (float)progressB);
                    // Each label appears only when its count is above zero.
                    if (bulletHitsA > 0)
                        hitsDisplay.isDisplayed = true;
                    if (headShotsA > 0 || headShotsB > 0)
                        headShotsDisplay.isDisplayed = true;
                    // At the end of the slide, the phase moves to scoreHits and failure flags are
                    // saved. HeadShotFail is set for any head shot in modes 1 and 2. AllTargetFail
                    // is set when target A in mode 1, or either target in mode 2, took no body
                    // hit.
                    if (progressB > 1)
                    {
                        shootingPhase = shootingPhaseEnum.scoreHits;
                        progressB = 0;
                        if (myNavDataControl.isShooting == 1 || myNavDataControl.isShooting == 2)
                        {
                            if (headShotsA != 0 || headShotsB != 0)
                                saveData.addVariables("HeadShotFail");
                        }
                        if (myNavDataControl.isShooting == 1)
                        {
                            if (bulletHitsA == 0)
                                saveData.addVariables("AllTargetFail");
                        }
                        else if (myNavDataControl.isShooting == 2)
                        {
                            if (bulletHitsA == 0)
                                saveData.addVariables("AllTargetFail");
                            else if (bulletHitsB == 0)
                                saveData.addVariables("AllTargetFail");
                        }
                    }

                    progressA += gameTime.ElapsedGameTime.TotalMilliseconds / messageTimeSpan.TotalMilliseconds;
                    if (progressA > 1)
                    {
                        progressA = 0;
                        updateAnimationCounters();
                    }

                    break;

                // Counts the hits up one step per messageTimeSlower period. Target A's digit
                // appears as 1 and climbs while bulletHitsA is larger, then target B's does the
                // same. For example, with bulletHitsA at 2 and no B hits, step one shows 1, step
                // two shows 2, and step three finds nothing left and finishes.
                case shootingPhaseEnum.scoreHits:
                    progressB += gameTime.ElapsedGameTime.TotalMilliseconds / messageTimeSlower.TotalMilliseconds;
                    if (progressB > 1)
                    {
                        if (hitsDisplayScore.isDisplayed == false && bulletHitsA > 0)
                        {
                            hitsDisplayScore.isDisplayed = true;
                            hitsDisplayScore.baseImageName = "1";
                        }
                        else
                        {
                            if (hitsDisplayScore.baseImageName == "1" && bulletHitsA > 1)
                                hitsDisplayScore.baseImageName = "2";
                            else if (hitsDisplayScore.baseImageName == "2" && bulletHitsA > 2)
                                hitsDisplayScore.baseImageName = "3";
                            else if (hitsDisplayScore.baseImageName == "3" && bulletHitsA > 3)
                                hitsDisplayScore.baseImageName = "4";
                            else if (hitsDisplayScore.baseImageName == "4" && bulletHitsA > 4)
                                hitsDisplayScore.baseImageName = "4+";
                            else
                            {
                                if (hitsDisplayScoreB.isDisplayed == false && bulletHitsB > 0)
                                {
                                    hitsDisplayScoreB.isDisplayed = true;
                                    hitsDisplayScoreB.baseImageName = "1";
                                }
                                else if (hitsDisplayScoreB.baseImageName == "1" && bulletHitsB > 1)
                                    hitsDisplayScoreB.baseImageName = "2";
                                else if (hitsDisplayScoreB.baseImageName == "2" && bulletHitsB > 2)
                                    hitsDisplayScoreB.baseImageName = "3";
                                else if (hitsDisplayScoreB.baseImageName == "3" && bulletHitsB > 3)
                                    hitsDisplayScoreB.baseImageName = "4";
                                else if (hitsDisplayScoreB.baseImageName == "4" && bulletHitsB > 4)
                                    hitsDisplayScoreB.baseImageName = "4+";
                                else
                                {
                                    // Finishing moves to scoreHead if there were head shots.
                                    // Otherwise it clears the bullet holes, runs target A's pop-up
                                    // backwards to frame 0 and enters timeUp; both paths zero the
                                    // hit counts.
                                    if (headShotsA != 0 || headShotsB != 0)
                                    { bulletHitsA = 0; bulletHitsB = 0;shootingPhase = shootingPhaseEnum.scoreHead; }
                                    else
                                    {
                                        eraseBullets();
                                        playSimpleSFX.Add("TargetPopUp");
                                        targetA.animationFlipped = true;
                                        targetA.endFrame = 0;
                                        shootingPhase = shootingPhaseEnum.timeUp;
                                        bulletHitsA = 0;
                                        bulletHitsB = 0;                                 
                                    }
                                }
                            }
                        }
                        // Every step, including the finishing one, plays the tick sound and
                        // restarts the step period.
                        playSimpleSFX.Add("Arcade Action 05");
                        progressB = 0;
                    }
                    break;
                // Runs target A's animation back to frame 0 on 50 ms ticks, then hides it and ends
                // the round through endShooting.
                case shootingPhaseEnum.timeUp:
                    progressA += gameTime.ElapsedGameTime.TotalMilliseconds / messageTimeSpan.TotalMilliseconds;
                    if (progressA > 1)
                    {
                        progressA = 0;
                        updateAnimationCounters();
                        if (targetA.endFrame == targetA.currentFrame)
                        {
                            targetA.isDisplayed = false;
                            shootingPhase = shootingPhaseEnum.complete;
                            // Clearing displayList also drops the cursor and dust sprites; reset
                            // rebuilds them at the next startup state.
                            displayList.Clear();
                            myNavDataControl.endShooting();
                        }

                    }
                    break;
                // Works like scoreHits for head shots, A's digit first and then B's. When both are
                // done, it clears the bullet holes, lowers target A, enters timeUp and zeroes the
                // head-shot counts.
                case shootingPhaseEnum.scoreHead:
                    progressB += gameTime.ElapsedGameTime.TotalMilliseconds / messageTimeSlower.TotalMilliseconds;
                    if (progressB > 1)
                    {
                        // Only reached when there was a head shot. Target A's count is shown
                        // first, then target B's.
                        if (headShotsDisplayScore.isDisplayed == false && headShotsA > 0)
                        {
                            headShotsDisplayScore.isDisplayed = true;
                            headShotsDisplayScore.baseImageName = "1";
                        }
                        else
                        {
                            if (headShotsDisplayScore.baseImageName == "1" && headShotsA > 1)
                                headShotsDisplayScore.baseImageName = "2";
                            else if (headShotsDisplayScore.baseImageName == "2" && headShotsA > 2)
                                headShotsDisplayScore.baseImageName = "3";
                            else if (headShotsDisplayScore.baseImageName == "3" && headShotsA > 3)
                                headShotsDisplayScore.baseImageName = "4";
                            else if (headShotsDisplayScore.baseImageName == "4" && headShotsA > 4)
                                headShotsDisplayScore.baseImageName = "4+";
                            else if (headShotsDisplayScoreB.isDisplayed == false && headShotsB > 0)
                            {
                                headShotsDisplayScoreB.isDisplayed = true;
                                headShotsDisplayScoreB.baseImageName = "1";
                            }
                            else if (headShotsDisplayScoreB.baseImageName == "1" && headShotsB > 1)
                                headShotsDisplayScoreB.baseImageName = "2";
                            else if (headShotsDisplayScoreB.baseImageName == "2" && headShotsB > 2)
                                headShotsDisplayScoreB.baseImageName = "3";
                            else if (headShotsDisplayScoreB.baseImageName == "3" && headShotsB > 3)
                                headShotsDisplayScoreB.baseImageName = "4";
                            else if (headShotsDisplayScoreB.baseImageName == "4" && headShotsB > 4)
                                headShotsDisplayScoreB.baseImageName = "4+";
                            else
                            {
                                eraseBullets();
                                playSimpleSFX.Add("TargetPopUp");
                                targetA.animationFlipped = true;
                                targetA.endFrame = 0;
                                shootingPhase = shootingPhaseEnum.timeUp;
                                headShotsA = 0;
                                headShotsB = 0;
                            }
                        }
                        playSimpleSFX.Add("Arcade Action 05");
                        progressB = 0;
                    }
                    break;
            }
        }

        /// <summary>
        /// Returns both dust layers to their starting points and shows them; Update drifts them
        /// from there.
        /// </summary>
        void resetDust()
        {
            particlesBG.position = new Vector2(640, 0);
            particlesFG.position = new Vector2(540, 0);
            particlesBG.isDisplayed = true;
            particlesFG.isDisplayed = true;

        }
        /// <summary>
        /// Hides every bullet-hole sprite; they stay in displayList until the list is cleared.
        /// </summary>
        void eraseBullets()
        {
            foreach (DisplayData d in displayList)
                if (d.baseImageName == "BulletHole")
                    d.isDisplayed = false;
        }

        /// <summary>
        /// One frame of navigation: state handling first, then any pending found-item flip, then
        /// exactly one of three actions: B prints the cursor position, A clicks, or the cursor
        /// moves and its icon updates.
        /// </summary>
        void NavGameLoop(GameTime gameTime)
        {
            switch(myNavDataControl.currentDisplayState)
            {
                // Same start as the shooting loop: rebuild the scene, cover the screen, then move
                // the state on.
                case NavDataControl.currentDisplayStateEnum.startup:
                    reset(myNavDataControl.numMags, myNavDataControl.numBonus);
                    Colori = new Color(255, 255, 255, 255);
                    myNavDataControl.updateStatus();
                    break;
                case NavDataControl.currentDisplayStateEnum.fadeIn:
                    if (Colori.A != 0)
                        subtractColor(ref Colori, 3);
                    else
                    { myNavDataControl.updateStatus();}
                    break;
                // Once the overlay is fully opaque, the dust is restarted or hidden according to
                // isDustOn while the screen is covered, and only then does the state advance.
                case NavDataControl.currentDisplayStateEnum.fadeOut:
                    if (Colori.A != 255)
                        addToColor(ref Colori, 3);
                    else
                    {
                        if (myNavDataControl.isDustOn)
                            resetDust();
                        else
                        {
                            particlesBG.isDisplayed = false;
                            particlesFG.isDisplayed = false;
                        }

                        myNavDataControl.updateStatus();
                    }
                    break;

                case NavDataControl.currentDisplayStateEnum.addVideo:

                    // Zeroing lastMove makes the next frame call checkMove even if the cursor has
                    // not moved, unless it sits exactly at (0,0).
                    lastMove = Vector2.Zero;
                    myNavDataControl.updateStatus();

                    // updateStatus has already run, so these checks see the values as they stand
                    // after it. A killed video hides the cursor, and a shooting video restarts the
                    // round at startup.
                    if (myNavDataControl.isVideoKilled == 1)
                    {
                        cursorData.isDisplayed = false;
                    }
                    else if (myNavDataControl.isShooting != -1)//process the shooting game.
                    {
                        shootingPhase = shootingPhaseEnum.startup;
                    }
                    break;

                case NavDataControl.currentDisplayStateEnum.videoComplete:
                    // Nothing happens until the video player has stopped. Then a hidden cursor
                    // with any isVideoKilled other than -1 advances the state; otherwise a hidden
                    // cursor is shown again.
                    if (myVideoPlayer.State == Microsoft.Xna.Framework.Media.MediaState.Stopped)
                    {
                        if (cursorData.isDisplayed == false && myNavDataControl.isVideoKilled != -1)
                        {
                            myNavDataControl.updateStatus();
                        }
                        else if(cursorData.isDisplayed == false)
                            cursorData.isDisplayed = true;
                    }
                break;
            }

            // flipFoundId is a one-shot request: it is applied to the icons and then set back to
            // -1.
            if (myNavDataControl.flipFoundId != -1)
            { updateInvestigateDisplay(myNavDataControl.flipFoundId); myNavDataControl.flipFoundId = -1; }

            // B takes priority over A, and either press skips cursor movement for that frame.
            if (myGamePad.padBPressed)
            {
                // Writes the rounded cursor position to the console.
                Console.WriteLine("x,y= " + Math.Round(cursorData.position.X) + "," + Math.Round(cursorData.position.Y));
            }
            else if (myGamePad.padAPressed)
            {
                //---Act on the click
                if (cursorData.baseImageName != "Pointer")
                {
                    // A click only acts when the cursor shows an icon other than the plain
                    // pointer, meaning checkMove found something under it. The position is passed
                    // on for NavDataControl to resolve.
                    myNavDataControl.clickButtonText(cursorData.position);
                    Console.WriteLine("If true do something here");
                }
                
            }
            else//cursor UI code
            {
                //---Move the cursor (regardless of whether in video or not
                if (currentFrame != -1 && cursorData.baseImageName != "Pointer")
                {
                    // Directional icons animate from frame 0 to 10, one frame per 50 ms tick, and
                    // then hold at 10. A currentFrame of -1, used for the magnifier, exit and
                    // pointer icons, skips this.
                    if (progressA < 1)
                    {
                        if (currentFrame != 10)
                        {
                            progressA += gameTime.ElapsedGameTime.TotalMilliseconds / messageTimeSpan.TotalMilliseconds;
                            if (progressA > 1)
                            {
                                progressA = 0;
                                currentFrame++;
                                if (currentFrame > 10)
                                    currentFrame = 10;
                                cursorData.currentFrame = currentFrame;
                            }
                        }
                    }
                }

                // checkMove is only called when the cursor moved since the last frame. A changed
                // icon type swaps the sprite and restarts the animation at frame 0.
                cursorMove(myGamePad);
                if (lastMove != cursorData.position)
                {
                    newDisplayType = myNavDataControl.checkMove(cursorData.position);
                    if(newDisplayType != currentDisplayType)
                    {
                        if (newDisplayType == NavData.displayIconTypeEnum.up)
                        {
                            cursorData.baseImageName = "PointForward";
                            cursorData.currentFrame = 0;
                            currentFrame = 0;
                            progressA = 0;
                        }
                        else if(newDisplayType == NavData.displayIconTypeEnum.left)
                        {
                            cursorData.baseImageName = "PointLeft";
                            cursorData.currentFrame = 0;
                            currentFrame = 0;
                            progressA = 0;
                        }
                        else if (newDisplayType == NavData.displayIconTypeEnum.right)
                        {
                            cursorData.baseImageName = "PointRight";
                            cursorData.currentFrame = 0;
                            currentFrame = 0;
                            progressA = 0;
                        }
                        else if (newDisplayType == NavData.displayIconTypeEnum.down)
                        {
                            cursorData.baseImageName = "PointDown";
                            cursorData.currentFrame = 0;
                            currentFrame = 0;
                            progressA = 0;
                        }
                        else if (newDisplayType == NavData.displayIconTypeEnum.mag )
                        {
                            cursorData.baseImageName = "MagGlass";
                            cursorData.currentFrame = 0;
                            // Magnifier, exit and pointer icons set currentFrame to -1 so the
                            // animation step above leaves them still.
                            currentFrame = -1;
                        }
                        else if (newDisplayType == NavData.displayIconTypeEnum.exit)
                        {
                            cursorData.baseImageName = "UIExit";
                            cursorData.currentFrame = 0;
                            currentFrame = -1;
                        }
                        else
                        {
                            cursorData.baseImageName = "Pointer";
                            cursorData.currentFrame = 0;
                            currentFrame = -1;
                        }
                        currentDisplayType = newDisplayType;
                        
                    }

                }
                // Recorded on every frame of this branch, including frames with no movement.
                lastMove = cursorData.position;
            }
        }

        /// <summary>
        /// Ends live play once progressC passes 1, which takes timerMain of cursorLoop time, for
        /// example 10000 ms in mode 1. It then moves to score, hides the crosshair and blocks
        /// firing.
        /// </summary>
        void checkTimer(GameTime gameTime)
        {
            progressC += gameTime.ElapsedGameTime.TotalMilliseconds / timerMain.TotalMilliseconds;
            if (progressC > 1)
            {
                progressC = 0;
                shootingPhase = shootingPhaseEnum.score;
                crosshair.isDisplayed = false;
                canFireGun = false;
                // Modes 4 and 5 deactivate at once, so letting the clock run out there saves no
                // variable.
                if (myNavDataControl.isShooting == 4 || myNavDataControl.isShooting == 5)
                {
                    myNavDataControl.isActive = false;
                }
            }
        }

        /// <summary>
        /// Tests the crosshair against axis-aligned boxes around the mode's centres, body before
        /// head, so a point inside both counts as a body hit. In mode 1 the body box is 85 by 65 (x
        /// 555 to 640, y 255 to 320) and the head box is 60 by 45 (x 565 to 625, y 200 to 245). A
        /// miss queues a ricochet sound.
        /// </summary>
        void checkForHit()
        {
            if (myNavDataControl.isShooting == 1)
            {
                if (crosshair.position.X >= baseA.X - 42.5f && crosshair.position.X <= baseA.X + 42.5f && crosshair.position.Y >= baseA.Y - 32.5f && crosshair.position.Y <= baseA.Y + 32.5)
                {
                    playSimpleSFX.Add("bulletWoodImpact");
                    bulletHitsA++;
                    // The fourth body hit on a target ends the round early.
                    if (bulletHitsA > 3)
                    {
                        progressB = 0;
                        shootingPhase = shootingPhaseEnum.score;
                        crosshair.isDisplayed = false;
                    }
                }
                else if (crosshair.position.X >= baseAHead.X - 30 && crosshair.position.X <= baseAHead.X + 30 && crosshair.position.Y >= baseAHead.Y - 22.5f && crosshair.position.Y <= baseAHead.Y + 22.5)
                {
                    playSimpleSFX.Add("bulletWoodImpact");
                    // The voice line is queued only on the first head shot against that target.
                    if (headShotsA == 0)
                        playVoiceList.Add("PT2");
                    headShotsA++;
                }
                else
                    playSimpleSFX.Add("Ricochet");
            }
            else if (myNavDataControl.isShooting == 2)
            {
                // Mode 2 checks target A's body, A's head, B's body and B's head in that order,
                // using the same box sizes as mode 1.
                if (crosshair.position.X >= baseA.X - 42.5f && crosshair.position.X <= baseA.X + 42.5f && crosshair.position.Y >= baseA.Y - 32.5f && crosshair.position.Y <= baseA.Y + 32.5)
                {
                    playSimpleSFX.Add("bulletWoodImpact");
                    bulletHitsA++;
                    if (bulletHitsA > 3)
                    {
                        progressB = 0;
                        shootingPhase = shootingPhaseEnum.score;
                        crosshair.isDisplayed = false;
                    }
                }
                else if (crosshair.position.X >= baseAHead.X - 30 && crosshair.position.X <= baseAHead.X + 30 && crosshair.position.Y >= baseAHead.Y - 22.5f && crosshair.position.Y <= baseAHead.Y + 22.5)
                {
                    playSimpleSFX.Add("bulletWoodImpact");
                    if (headShotsA == 0)
                        playVoiceList.Add("PT2");
                    headShotsA++;
                }
                else if (crosshair.position.X >= baseB.X - 42.5f && crosshair.position.X <= baseB.X + 42.5f && crosshair.position.Y >= baseB.Y - 32.5f && crosshair.position.Y <= baseB.Y + 32.5)
                {
                    playSimpleSFX.Add("bulletWoodImpact");
                    bulletHitsB++;
                    if (bulletHitsB > 3)
                    {
                        progressB = 0;
                        shootingPhase = shootingPhaseEnum.score;
                        crosshair.isDisplayed = false;
                    }
                }
                else if (crosshair.position.X >= baseBHead.X - 30 && crosshair.position.X <= baseBHead.X + 30 && crosshair.position.Y >= baseBHead.Y - 22.5f && crosshair.position.Y <= baseBHead.Y + 22.5)
                {
                    playSimpleSFX.Add("bulletWoodImpact");
                    if (headShotsB == 0)
                        playVoiceList.Add("PT2");
                    headShotsB++;
                }
                else
                    playSimpleSFX.Add("Ricochet");
            }
            else if (myNavDataControl.isShooting == 3)
            {
                // Mode 3 wires have boxes 25 px wide for A and B and 45 px for C, all 65 px tall.
                // A hit shows that wire's WireShot sprite, and hitting C ends the round.
                if (crosshair.position.X >= baseA.X - 12.5f && crosshair.position.X <= baseA.X + 12.5f && crosshair.position.Y >= baseA.Y - 32.5 && crosshair.position.Y <= baseA.Y + 32.5)
                {
                    playSimpleSFX.Add("bulletWoodImpact");
                    targetA.isDisplayed = true;
                }
                else if (crosshair.position.X >= baseB.X - 12.5f && crosshair.position.X <= baseB.X + 12.5f && crosshair.position.Y >= baseB.Y - 32.5 && crosshair.position.Y <= baseB.Y + 32.5)
                {
                    playSimpleSFX.Add("bulletWoodImpact");
                    targetB.isDisplayed = true;
                }
                else if (crosshair.position.X >= baseC.X - 22.5f && crosshair.position.X <= baseC.X + 22.5f && crosshair.position.Y >= baseC.Y - 32.5 && crosshair.position.Y <= baseC.Y + 32.5)
                {
                    playSimpleSFX.Add("bulletWoodImpact");
                    targetC.isDisplayed = true;
                    progressB = 0;
                    shootingPhase = shootingPhaseEnum.score;
                }
                else
                    playSimpleSFX.Add("Ricochet");
            }
            else if (myNavDataControl.isShooting == 4)
            {
                if (crosshair.position.X >= baseA.X - 12.5f && crosshair.position.X <= baseA.X + 12.5f && crosshair.position.Y >= baseA.Y - 32.5 && crosshair.position.Y <= baseA.Y + 32.5)
                {
                    playSimpleSFX.Add("bulletWoodImpact");
                    targetA.isDisplayed = true;
                }
                else
                    playSimpleSFX.Add("Ricochet");
            }
            else if (myNavDataControl.isShooting == 5)
            {
                if (crosshair.position.X >= baseA.X - 12.5f && crosshair.position.X <= baseA.X + 12.5f && crosshair.position.Y >= baseA.Y - 32.5 && crosshair.position.Y <= baseA.Y + 32.5)
                {
                    playSimpleSFX.Add("bulletWoodImpact");
                    targetA.isDisplayed = true;
                }
                else
                    playSimpleSFX.Add("Ricochet");
            }
        }

        /// <summary>
        /// Does nothing while NavDataControl is inactive. In a shooting round, the phase logic runs
        /// first, the round clock ticks only during cursorLoop, and then the trigger is read.
        /// Otherwise the nav loop runs and the dust drifts.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            if (myNavDataControl.isActive)
            {
                if (myNavDataControl.isShooting != -1)
                {
                    ShootingGameLoop(gameTime);
                    if (shootingPhase == shootingPhaseEnum.cursorLoop)
                        checkTimer(gameTime);
                    // A shot needs the trigger past 0.1, a release since the last shot, and
                    // canFireGun. In modes 4 and 5, the first such pull saves a variable and
                    // deactivates the component at once.
                    if (myGamePad.rightTrigger > .1f && rightTriggerReleased && canFireGun)
                    {
                        if (myNavDataControl.isShooting == 4)
                        {
                            saveData.addVariables("HollyDead");
                            myNavDataControl.isActive = false;
                        }
                        else if (myNavDataControl.isShooting == 5)
                        {
                            saveData.addVariables("ShotFuelBarrel");
                            myNavDataControl.isActive = false;
                        }
                        else
                        {
                            // A normal shot queues the gunshot sound, disarms the gun until the
                            // next release, and starts the two-update muzzle flash.
                            playSimpleSFX.Add("GunShot");
                            rightTriggerReleased = false;
                            muzzleFlash.isDisplayed = true;
                            muzzleFlash.currentCounter = 0;
                            canFireGun = false;
                            firedGun = true;
                            // The spark sits at the crosshair offset by (-37, -8) and plays frames
                            // 0 to 6 before it hides. The bullet hole sits at (+47, +46) and stays
                            // until eraseBullets.
                            DisplayData tempData = addDisplayAnimatedObject("SparkGunShot", new Vector2(crosshair.position.X - 37, crosshair.position.Y - 8), .802f, 1f, 1, "shootingRange", 0, 6);
                            displayList.Add(tempData);
                            tempData = addDisplayStaticObject("BulletHole", new Vector2(crosshair.position.X + 47, crosshair.position.Y + 46), .801f, 1f, 1, "shootingRange");
                            displayList.Add(tempData);
                            checkForHit();
                        }
                        
                    }
                    else if( myGamePad.rightTrigger < .1f)
                    {
                        rightTriggerReleased = true;
                        if (shootingPhase == shootingPhaseEnum.cursorLoop)
                            canFireGun = true;
                    }
                }
                else
                {
                    NavGameLoop(gameTime);
                    // The background layer falls 0.3 px per frame and wraps to y 100 after y 600.
                    // The foreground drifts diagonally 0.14 px per frame and restarts at (400, 0).
                    if (particlesBG.isDisplayed)//used for moving dust.
                    {
                        particlesBG.position.Y += .3f;
                        particlesFG.position.Y += .14f;
                        particlesFG.position.X += .14f;
                        if (particlesBG.position.Y > 600)
                            particlesBG.position.Y = 100;
                        if (particlesFG.position.Y > 600)
                            particlesFG.position = new Vector2(400, 0);

                    }
                }
            }
            base.Update(gameTime);
        }

        /// <summary>
        /// Moves the cursor by stick value times cursorSpeed beyond a 0.1 dead zone; for example, a
        /// stick X of -0.5 moves it 3 px left. Negative stick Y moves the cursor down the screen
        /// unless inverseY is set.
        /// </summary>
        void cursorMove(GamePadControl gamePad)//moves in 8 directions based on joystick.
        {
            if (gamePad.joyBothVector.X < -.1f)//left check
            {
                cursorData.position.X -= cursorSpeed * Math.Abs(gamePad.joyBothVector.X);
                // On the left, dropping below -4 puts x at 5, and on the right x stops at 1181.
                if (cursorData.position.X < -4)
                    cursorData.position.X = 5;
            }
            else if (gamePad.joyBothVector.X > .1f)//right check
            {
                cursorData.position.X += cursorSpeed * Math.Abs(gamePad.joyBothVector.X);
                if (cursorData.position.X >1181)
                    cursorData.position.X = 1181;
            }
            if (gamePad.joyBothVector.Y < -.1f)//down check
            {
                if (inverseY)
                    cursorData.position.Y -= cursorSpeed * Math.Abs(gamePad.joyBothVector.Y);
                else
                    cursorData.position.Y += cursorSpeed * Math.Abs(gamePad.joyBothVector.Y);
                // y stops at 663 at the bottom. The top limit is -10 in this branch and -30 in the
                // next.
                if (cursorData.position.Y > 663)
                    cursorData.position.Y =663;
                else if(cursorData.position.Y < -10)
                    cursorData.position.Y = -10;
            }
            else if (gamePad.joyBothVector.Y > .1f)//up check
            {
                if (inverseY)
                    cursorData.position.Y += cursorSpeed * Math.Abs(gamePad.joyBothVector.Y);
                else
                    cursorData.position.Y -= cursorSpeed * Math.Abs(gamePad.joyBothVector.Y);
                if (cursorData.position.Y > 663)
                    cursorData.position.Y = 663;
                else if (cursorData.position.Y < -30)
                    cursorData.position.Y = -30;
            }

        }

        /// <summary>
        /// Draws only while NavDataControl is active. With FrontToBack sorting, larger depths are
        /// drawn later, so the overlay at 0.99 covers the sprites (0.6 to 0.85) and the text at
        /// 0.992 to 0.994 sits above the overlay.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            if (myNavDataControl.isActive)
            {

                spriteBatch.Begin(SpriteSortMode.FrontToBack, BlendState.AlphaBlend);

                spriteBatch.Draw(dummyTexture, dummyRectangle, dummyRectangle, Colori, 0, Vector2.Zero, SpriteEffects.None, .99f);
                foreach (DisplayData d in displayList)
                {
                    // Each sprite's source rectangle comes from its texture name, image name and
                    // current frame.
                    if (d.isDisplayed)
                        spriteBatch.Draw(myCoreDisplayElements.getTexture(d.textureName), d.position, myCoreDisplayElements.spriteRDM.getSpriteRectangle(d.textureName, d.baseImageName, d.currentFrame), d.myColor, d.rotation, d.origin, d.scale, SpriteEffects.None, d.depth);
                }
                // Each text is drawn with a black copy 2 px down and to the right beneath it. The
                // loop stops after the first text that is still being written, so later texts wait
                // until it finishes.
                foreach (DisplayText d in displayText)
                {
                    tempPosition = d.position;
                    spriteBatch.DrawString(d.myFont, d.getText(), d.position, d.color, 0, Vector2.Zero, 1, SpriteEffects.None, .994f);
                    tempPosition.X += 2;
                    tempPosition.Y += 2;
                    spriteBatch.DrawString(d.myFont, d.getText(), tempPosition, Color.Black, 0, Vector2.Zero, 1, SpriteEffects.None, .992f);
                    tempPosition.X -= 3;
                    tempPosition.Y -= 3;
                    if (d.isFinishedDrawing == false)
                        break;

                }
                spriteBatch.End();
            }
            base.Draw(gameTime);
        }
#endregion
    }
}
