/*
 * Runs a case-management screen with three parts: a hub where a stick-driven cursor opens target
 * hotspots, an evidence browser that slides pages left and right, and a scan machine where the
 * player queues searches and holds the right trigger to shorten processing. Update drives a state
 * machine on transitionType, alongside a fade kept in transition, isTransition and the Colori
 * overlay. Each state rebuilds or changes displayList and displayText, and Draw renders those
 * lists. Without the save variable "MooreActive" a reduced single-target hub is built; with it,
 * the full three-target hub with clock and stop-work button is built. Results reach the owner only
 * through public fields: the exit flags with conversationName and conversationId, the sound and
 * voice lists, pendingPlayVideoId, and variables and time written to saveData.
 */
#region Using

using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

#endregion

namespace Bureau
{
    public class CaseManagerGameComponent : DrawableGameComponent
    {
        /// <summary>
        /// Action offered by the open target. targetSelectSearch and checkScreenLocation set it,
        /// and the waiting state reads it when A is pressed to choose between fading into the scan
        /// screen and raising isInterviewExit.
        /// </summary>
        private enum searchTypeSelectedEnum
        {
            none,
            search,
            interview
        }

        /// <summary>
        /// Which hub hotspot is open. When A is pressed in the waiting state, TargetA, TargetB and
        /// any other non-None value become the currentPerson strings "Moore", "Williams" and
        /// "Holly", and startScan then reads that string.
        /// </summary>
        private enum targetSelectEnum
        {
            None,
            TargetA,
            TargetB,
            TargetC
        }

        /// <summary>
        /// States of the Update state machine. Some cases do one frame of setup and move straight
        /// on. Others, such as waiting, waitingScan, evidenceMenu and scanProcessing, stay current
        /// and handle input or timers every frame until they switch state themselves.
        /// </summary>
        private enum transitionTypeEnum
        {
            fadeOutStopWork,
            exitToCaseManager,
            scanSubmitJob,
            scanProcessing,
            scanFinished,
            scanCrashed,
            startUp,
            startupScan,
            waiting,
            waitingScan,
            fadeOutEvidence,
            evidenceToConversation,
            evidenceFadeToCase,
            evidenceFadeIn,
            evidenceMenu,
            evidenceMoving,
            evidenceMoveRight,
            evidenceMoveLeft
        }

        /// <summary>
        /// Length of a scan in 50 ms processing ticks. scanProcessing finishes once processCounter
        /// passes this value, which is after 151 ticks. updateCPUCostTime also divides by it to
        /// average the trigger level over the whole run.
        /// </summary>
        const int maxProgressCount = 150;

        /// <summary>
        /// Gates both hub layouts, the completed-scan markers and the evidence count. It receives
        /// completed-scan variables and added time from this class.
        /// </summary>
        public SaveData saveData = new SaveData();
        public CoreDisplayElements myCoreDisplayElements = new CoreDisplayElements();
        public GamePadControl myGamePad = new GamePadControl();
        SpriteBatch spriteBatch;
        GraphicsDevice device;

        /// <summary>
        /// Sound and voice names for playback. This class only appends to these two lists and never
        /// clears them.
        /// </summary>
        public List<string> playSimpleSFX = new List<string>();
        public List<string> playVoiceList = new List<string>();
        /// <summary>
        /// Exit requests for the owner. startCaseManager resets all three to false. While
        /// evidenceToConversation or fadeOutStopWork is current, isConversationExit is set again on
        /// every frame.
        /// </summary>
        public bool isConversationExit = false;
        public bool isInterviewExit = false;
        public bool isLocationExit = false;
        /// <summary>
        /// Conversation to start with isConversationExit. It is set by checkValidUnlock, by the
        /// overload case in scanProcessing and by the fadeOutStopWork state.
        /// </summary>
        public string conversationName = "";
        public int conversationId = 1;

        #region element structures


        /// <summary>
        /// Animation state for one scan bubble (ids 101 to 106). animationProgress is the 0..1
        /// progress of the current open or close animation.
        /// </summary>
        public class scanSelectionData
        {
            /// <summary>
            /// isAnimted stays true while an open or close run is in progress, and isReleased marks
            /// the run as a close. checkScanSelection drives rotation from 0 to 6.28 and scale from
            /// 0 to 1, and copies both onto the bubble's Animate sprites.
            /// </summary>
            public bool isAnimted = false;
            /// <summary>
            /// Bubble id from 101 to 106, assigned by addCircles. It matches the objectId of every
            /// sprite belonging to that bubble.
            /// </summary>
            public int id = -1;
            public bool isSelected = false;
            public bool isReleased = false;
            public float rotation = 0f;
            public float scale = 0f;
            public double animationProgress = 0;
        }

        /// <summary>
        /// One drawable on one evidence page. All entries of a page share an orderId, and
        /// evidenceMoveControl slides every entry whose orderId is the outgoing or incoming page.
        /// </summary>
        public class evidenceData
        {
            public int orderId = 1;
            /// <summary>
            /// Graphic entries use d and the body entry uses t. The member that an entry does not
            /// use keeps the default instance created here.
            /// </summary>
            public DisplayData d = new DisplayData();
            public DisplayText t = new DisplayText();
            public bool isUnlockable = false;
            public bool isUnlocked = false;
            /// <summary>
            /// Passed from loadEvidence and set on the lock and unlock entries. Nothing in this
            /// class reads it afterwards.
            /// </summary>
            public bool isKyler = false;
            /// <summary>
            /// False only for the body-text entry, which tells evidenceMoveControl to move t
            /// instead of d.
            /// </summary>
            public bool isGraphic = true;
            /// <summary>
            /// Non-empty only on Unlock and UnlockOld entries. checkValidUnlock copies it into
            /// conversationName when A is pressed on that page.
            /// </summary>
            public string onExitDo = "";
        }

        /// <summary>
        /// One slide of the evidenceMoving state. It holds the sprite or text being moved and the
        /// positions it moves between.
        /// </summary>
        public class MoveObjectData
        {
            public int displayGroupId = -1;
            public bool isGraphic = true;
            public DisplayData d = new DisplayData();
            public DisplayText t = new DisplayText();
            /// <summary>
            /// Start and end of the slide, filled by assignTargets. evidenceMoving blends between
            /// them with SmoothStep on progressB.
            /// </summary>
            public Vector2 currentPosition = new Vector2(0, 0);
            public Vector2 targetPosition = new Vector2(0, 0);
            public bool isDisplayedOnFinished = true;
            /// <summary>
            /// Arrow fades. fadeOut dims the sprite colour by 7 per frame and fadeIn brightens it
            /// by 3 per frame. Both apply only to graphic entries.
            /// </summary>
            public bool fadeOut = false;
            public bool fadeIn = false;
        }

        /// <summary>
        /// One sample of the trigger level per processing tick. counterid is the tick number and
        /// addCpu is rotationProgress at that tick. updateCPUCostTime sums the samples.
        /// </summary>
        public class processData
        {
            public int counterid;
            public float addCpu;
        }

        #endregion

        #region variables

        /// <summary>
        /// Sprites and texts of the current screen. Every screen builder clears and refills them,
        /// and Draw renders what they hold. Later code mostly finds sprites again by baseImageName
        /// and objectId, not through stored references.
        /// </summary>
        List<DisplayData> displayList = new List<DisplayData>();
        List<DisplayText> displayText = new List<DisplayText>();

        //identify any selected searches in the que list
        List<string> pendingScanAction = new List<string>();

        /// <summary>
        /// Opacity of the full-screen overlay. Draw tints the black 1x1 texture with this colour,
        /// so only its alpha matters. Fade state 1 subtracts from it to reveal the screen, and fade
        /// state 2 adds to it to cover the screen.
        /// </summary>
        Color Colori = new Color(255, 255, 255, 255);

        /// <summary>
        /// Black pixel and the 1280x720 area it is stretched over to form the overlay.
        /// </summary>
        Texture2D dummyTexture;
        Rectangle dummyRectangle;

        /// <summary>
        /// Set by Draw once the result text with id 2 reports it has finished drawing.
        /// addNextScanResults resets it. scanFinished waits for it before showing ScanNext and
        /// accepting A.
        /// </summary>
        public bool isTextFinished = false;
        /// <summary>
        /// Update and Draw do nothing until startCaseManager sets this. No code in this class sets
        /// it back to false.
        /// </summary>
        public bool isActive = false;

        #region search control

        /// <summary>
        /// Supplies the evidence list, job number and result texts. startCaseManager reloads its
        /// evidence from saveData on every visit to the hub.
        /// </summary>
        searchData mySearchResults = new searchData();

        #endregion

        #region timer control

        /// <summary>
        /// Fraction of a 50 ms tick. Each frame adds elapsed/50 ms. Once the value passes 1 it is
        /// reset to 0 and the tick's work runs, so any overshoot is dropped and at most one tick
        /// runs per frame. scanTimeSpan sets the 400 ms length of a bubble open or close.
        /// </summary>
        double progressA = 0;
        TimeSpan messageTimeSpan = TimeSpan.FromMilliseconds(50);
        TimeSpan scanTimeSpan = TimeSpan.FromMilliseconds(400);

        #endregion


        #region alternative timer control

        /// <summary>
        /// Progress of one-second slides: training button moves and evidence page moves. SmoothStep
        /// clamps the amount, so a value slightly above 1 still lands exactly on the target.
        /// </summary>
        double progressB = 0;
        TimeSpan messageTimeSlower = TimeSpan.FromMilliseconds(1000);

        #endregion

        #region second alternative timer control

        double progressC = 0;
        /// <summary>
        /// Delay used in training phase 2. Phase 1 overwrites it with 4000 ms before it is read.
        /// </summary>
        TimeSpan timerMain = TimeSpan.FromMilliseconds(5000);

        #endregion

        #region third alternative timer control

        /// <summary>
        /// Ticks counted while a scan processes. Reset when processing starts and compared with
        /// maxProgressCount.
        /// </summary>
        int processCounter = 0;

        #endregion

        #region Location and search control data

        /// <summary>
        /// Hub sprites that later code needs directly. They are also in displayList, so changes
        /// made through these references show up on screen.
        /// </summary>
        DisplayData evidenceButton;
        DisplayData stopWorkButton;
        DisplayData travelDisplay;
        DisplayData cursor;
        /// <summary>
        /// Highlight sprites of the three hotspots. The reduced layout creates only targetA, and
        /// only when it shows the cursor.
        /// </summary>
        DisplayData targetA;
        DisplayData targetB;
        DisplayData targetC;

        targetSelectEnum currentTargetSelected = targetSelectEnum.None;
        searchTypeSelectedEnum searchTypeSelected = searchTypeSelectedEnum.none;
        /// <summary>
        /// Public so the owner can read who was chosen. startScan uses it to pick the tab and
        /// currentSelectedCharacter.
        /// </summary>
        public string currentPerson = "";

        #endregion


        #region control for vibration and data shutdown

        /// <summary>
        /// How hard the player is pushing the scan, from 0 to 1. It rises with the right trigger
        /// and falls by 0.01 per frame when the trigger is released. The gauge, vibration, ring
        /// spin, extraCPU and the ETA all follow it.
        /// </summary>
        float rotationProgress = 0;
        /// <summary>
        /// Gauge needle range from 3π/2 to 5π/2, half a turn. With rotationProgress at 0.5,
        /// SmoothStep places the needle at 2π.
        /// </summary>
        const float rotationMin = ((float)Math.PI / 2) * 3;
        const float rotationMax = ((float)Math.PI / 2) * 5;
        const float piFloat = (float)Math.PI;
        /// <summary>
        /// Needle sprite created by submitJob and turned in scanProcessing.
        /// </summary>
        DisplayData scanGauge;

        #endregion


        #region control values

        /// <summary>
        /// While true, Update steps the overlay each frame in the direction given by transition. It
        /// clears itself once the overlay is fully clear or fully opaque.
        /// </summary>
        bool isTransition = false;
        /// <summary>
        /// Set to a fixed id when a scan completes. This class never resets it.
        /// </summary>
        public int pendingPlayVideoId = -1;
        private transitionTypeEnum transitionType = transitionTypeEnum.waiting;

        public string nextChapter = "";
        public int nextChapterId = 1;
        /// <summary>
        /// Hub intro sequence run by trainingUpdates. Phase 1 starts a timer. Phase 2 waits, then
        /// shows the evidence button. Phase 3 slides that button in. Phase 5 slides the evidence,
        /// travel and stop-work buttons in. Phase 6 unlocks three-target hit testing in
        /// checkScreenLocation. Phases -1 and 4 do nothing.
        /// </summary>
        public int trainingPhase = -1;
        /// <summary>
        /// 1 reveals the screen (overlay alpha goes down) and 2 covers it (overlay alpha goes up).
        /// </summary>
        int transition = 1;

        #endregion

        #region search results

        /// <summary>
        /// Trigger prompt. updatePendingSelections shows it when a search is queued, and
        /// deactivateSelection and submitJob hide it.
        /// </summary>
        DisplayData rightTriggerProcessStart;

        //Moore, Williams, Holly or Kyler
        string currentSelectedCharacter = "Kyler";

        /// <summary>
        /// Evidence page currently shown, from 1 to maxOrderId. 0 means the browser has just loaded
        /// and no page has slid in yet, which the fade-in handler and evidenceMoveControl treat
        /// specially.
        /// </summary>
        int currentEvidenceOrder = 0;

        /// <summary>
        /// Flat list of every entry of every evidence page, rebuilt by loadEvidence.
        /// </summary>
        List<evidenceData> evidenecList = new List<evidenceData>();

        /// <summary>
        /// Total cost of the queued searches, recomputed from pendingScanAction by
        /// updatePendingSelections. For example, a quick Background (10) plus a full Bank (40)
        /// gives 50. The value sets how many rings show and, multiplied by 5, the minutes a scan
        /// takes.
        /// </summary>
        int scanCPULevel = 0;

        /// <summary>
        /// Visible width in pixels of the TimerLine sprite. It grows by 1.2 per frame in
        /// scanSubmitJob, and passing 300 starts processing, which takes 250 frames.
        /// </summary>
        float scaleWidth = 0;

        #endregion

        #endregion

        #region Misc

        /// <summary>
        /// Status line of the scan screen. It shows "Submitting...", the ETA and finally
        /// "Complete".
        /// </summary>
        DisplayText processText;
        DisplayText timeText;
        DisplayData pressNextDisplay;
        DisplayData clock;
        /// <summary>
        /// One entry per scan bubble, in the order addCircles is called.
        /// </summary>
        List<scanSelectionData> scanSelectionList = new List<scanSelectionData>();

        List<MoveObjectData> moveObjectList = new List<MoveObjectData>();
        List<processData> processDataList = new List<processData>();
        processData processDataTemp = new processData();
        /// <summary>
        /// Number of evidence pages; it bounds the right arrow and right moves.
        /// </summary>
        int maxOrderId = 1;

        /// <summary>
        /// Pixels per frame at full stick deflection.
        /// </summary>
        int cursorSpeed = 6;

        bool inverseY = false;
        /// <summary>
        /// Scratch position for the text drop shadow in Draw.
        /// </summary>
        Vector2 tempPosition = Vector2.Zero;
        /// <summary>
        /// Load shown during processing: scanCPULevel plus extraCPU.
        /// </summary>
        int scanAdjusted = 0;
        /// <summary>
        /// Processing ticks spent above a load of 99. The first such tick plays a warning sound.
        /// More than 15 sends the player to a help conversation.
        /// </summary>
        int warningCount = 0;
        /// <summary>
        /// Extra load from holding the trigger, round(rotationProgress × 50), so at most 50.
        /// </summary>
        int extraCPU = 0;
        /// <summary>
        /// Last ETA in whole minutes, written by every getTime call. At completion it is added to
        /// the save time and shown in the job summary.
        /// </summary>
        int lastMinutes = 0;
        /// <summary>
        /// Average trigger level over the run, from 0 to 1. It shortens the ETA and sets the CPU
        /// rating in the results.
        /// </summary>
        float cpuOffest = 0;
        /// <summary>
        /// Trigger level at the previous processing tick. The initial -1 makes the first tick
        /// always compute an ETA.
        /// </summary>
        float lastRotationValue = -1;

        #endregion

        public CaseManagerGameComponent(Game game)
            : base(game)
        {
        }

        /// <summary>
        /// Allows the game component to perform any initialization it needs to before starting
        /// to run.  This is where it can query for any required services and load any non-graphic
        /// related content.  Calling base.Initialize will enumerate through any components
        /// and initialize them as well.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
        }

        /// <summary>
        /// Builds a shown sprite that updateAnimationCounters steps from startFrame toward
        /// endFrame. The caller must still add it to displayList.
        /// </summary>
        DisplayData addDisplayAnimatedObject(string name, Vector2 p, float depth, float scale, int id, string textureName, int startFrame, int endFrame)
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
        /// Same as the animated builder but fixed at frame 0. The result is not added to any list.
        /// </summary>
        DisplayData addDisplayStaticObject(string name, Vector2 p, float depth, float scale, int id, string textureName)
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

        #region color control

        /// <summary>
        /// Dims all four channels by amount until R drops below 20, then snaps to fully clear. Only
        /// R is tested, so it expects channels that move together. From 255 in steps of 4, R
        /// reaches 19 after 59 calls and the 60th call snaps to 0, which ends a fade-in after 60
        /// frames.
        /// </summary>
        void subtractColor(ref Color myColor, byte amount)
        {
            if (myColor.R < 20)
            {
                myColor.A = 0;
                myColor.R = 0;
                myColor.G = 0;
                myColor.B = 0;
            }
            else
            {
                myColor.A -= amount;
                myColor.R -= amount;
                myColor.G -= amount;
                myColor.B -= amount;
            }
        }

        /// <summary>
        /// Brightens all channels by amount, snapping to opaque white once R would pass 255. The
        /// test adds in int, so the byte cannot wrap here. From 0 in steps of 4, the 64th call
        /// snaps to 255, so a fade-out takes 64 frames.
        /// </summary>
        void addToColor(ref Color myColor, byte amount)
        {
            if (myColor.R + amount > 255)
            {
                myColor.A = 255;
                myColor.R = 255;
                myColor.G = 255;
                myColor.B = 255;
            }
            else
            {
                myColor.A += amount;
                myColor.R += amount;
                myColor.G += amount;
                myColor.B += amount;
            }
        }

        /// <summary>
        /// Brightens without clamping. The byte channels wrap from 255 back to low values, so
        /// calling it every frame makes a ring pulse. Passing 255 keeps the colour grey. Any other
        /// redCap grows only R and A and zeroes G and B, which turns the outer rings red.
        /// </summary>
        void addToColorLoop(ref Color myColor, byte amount, byte redCap)
        {
            if (redCap == 255)
            {
                myColor.A += amount;
                myColor.R += amount;
                myColor.G += amount;
                myColor.B += amount;
            }
            else
            {
                myColor.R += amount;
                myColor.A += amount;
                myColor.G = 0;
                myColor.B = 0;
            }
        }

        #endregion

        #region Start-up and bundle connection

        protected override void LoadContent()
        {
            // The black 1x1 texture and the 1280x720 rectangle are the only content this component
            // loads itself; sprite textures come from myCoreDisplayElements.
            spriteBatch = new SpriteBatch(Game.GraphicsDevice);
            dummyTexture = new Texture2D(GraphicsDevice, 1, 1);
            dummyTexture.SetData(new Color[] { Color.Black });
            dummyRectangle = new Rectangle(0, 0, 1280, 720);
        }
        #endregion

        /// <summary>
        /// Adds all entries of one evidence page with orderId groupId: photo, optional lock or
        /// unlock widgets, body text, two arrows and an exit button. Everything starts hidden, and
        /// evidenceMoveControl shows the entries of a page as it slides in. Entries are created as
        /// new objects each time, so each one refers to its own sprite.
        /// </summary>
        void evidenceLoadHelper(int groupId, string photoImage, string myText, bool isUnlockable, bool isUnLocked, bool isKyler, int unlockedCount)
        {
            evidenceData e = new evidenceData();
            DisplayData d = addDisplayStaticObject(photoImage, new Vector2(436, 155), 0.66f, 1, groupId, "EvidenceBothXbox");
            d.isDisplayed = false;
            displayList.Add(d);
            e.isKyler = isKyler;
            e.orderId = groupId;
            e.isUnlocked = isUnLocked;
            e.isUnlockable = isUnlockable;
            e.d = d;
            evidenecList.Add(e);
            // Only unlockable evidence gets extra widgets. An unlockedCount of -1, used by the
            // reduced layout, adds a single Unlock button that starts a fixed conversation. Any
            // other count adds three lock icons.
            if (isUnlockable)
            {
                if (unlockedCount == -1)
                {
                    d = addDisplayStaticObject("Unlock", Vector2.Zero, 0.66f, 1, 1, "EvidenceBothXbox");
                    d.isDisplayed = false;
                    displayList.Add(d);
                    e = new evidenceData();
                    d.isDisplayed = false;
                    e.isKyler = true;
                    e.orderId = groupId;
                    e.isUnlocked = false;
                    e.isUnlockable = false;
                    e.d = d;
                    e.onExitDo = "KendallHomeAssignmentB";
                    evidenecList.Add(e);
                }
                else
                {

                    // Lock icons get objectIds 101, 102 and 103 so evidenceMoveControl can place
                    // them side by side. Icon n shows as cleared when unlockedCount is at least n.
                    // For example, a count of 2 clears the first two and leaves the third locked.
                    d = new DisplayData();
                    if (unlockedCount > 0)
                        d = addDisplayStaticObject("LockedCleared", new Vector2(740, 400), 0.662f, 1, 1, "EvidenceBothXbox");
                    else
                        d = addDisplayStaticObject("Locked", new Vector2(740, 400), 0.662f, 1, 1, "EvidenceBothXbox");
                    d.isDisplayed = false;
                    d.objectId = 101;
                    displayList.Add(d);
                    e = new evidenceData();
                    d.isDisplayed = false;
                    e.isKyler = true;
                    e.orderId = groupId;
                    e.isUnlocked = false;
                    e.isUnlockable = false;
                    e.d = d;
                    evidenecList.Add(e);

                    d = new DisplayData();
                    if (unlockedCount > 1)
                        d = addDisplayStaticObject("LockedCleared", new Vector2(740, 400), 0.662f, 1, 1, "EvidenceBothXbox");
                    else
                        d = addDisplayStaticObject("Locked", new Vector2(740, 400), 0.662f, 1, 1, "EvidenceBothXbox");
                    d.isDisplayed = false;
                    d.objectId = 102;
                    displayList.Add(d);
                    e = new evidenceData();
                    d.isDisplayed = false;
                    e.isKyler = true;
                    e.orderId = groupId;
                    e.isUnlocked = false;
                    e.isUnlockable = false;
                    e.d = d;
                    evidenecList.Add(e);

                    d = new DisplayData();
                    if (unlockedCount > 2)
                        d = addDisplayStaticObject("LockedCleared", new Vector2(740, 400), 0.662f, 1, 1, "EvidenceBothXbox");
                    else
                        d = addDisplayStaticObject("Locked", new Vector2(740, 400), 0.662f, 1, 1, "EvidenceBothXbox");
                    d.isDisplayed = false;
                    d.objectId = 103;
                    displayList.Add(d);
                    e = new evidenceData();
                    d.isDisplayed = false;
                    e.isKyler = true;
                    e.orderId = groupId;
                    e.isUnlocked = false;
                    e.isUnlockable = false;
                    e.d = d;
                    evidenecList.Add(e);

                    // With one or two locks cleared, but not with zero or three, an UnlockOld
                    // button is added that starts a different fixed conversation.
                    if (unlockedCount == 1 |unlockedCount == 2)
                    {
                        d = addDisplayStaticObject("UnlockOld", Vector2.Zero, 0.66f, 1, 1, "EvidenceBothXbox");
                        d.isDisplayed = false;
                        displayList.Add(d);
                        e = new evidenceData();
                        d.isDisplayed = false;
                        e.isKyler = true;
                        e.orderId = groupId;
                        e.isUnlocked = false;
                        e.isUnlockable = false;
                        e.d = d;
                        e.onExitDo = "CallJonathanScotch";
                        evidenecList.Add(e);
                    }
                }
            }
            // Body text of the page. Its id matches the photo's objectId, and it sits at the
            // position evidenceMoveControl slides text to.
            DisplayText dt = new DisplayText();
            dt.addTextRaw(DisplayText.GroupTextType.TextBoxSpecial, myText, Color.White, new Vector2(300, 400), false, myCoreDisplayElements.myPDAFontRegular, 700);
            dt.isDisplayed = false;
            dt.id = groupId;
            displayText.Add(dt);
            e = new evidenceData();
            e.isGraphic = false;
            e.orderId = groupId;
            e.t = dt;
            evidenecList.Add(e);

            // Arrows carry the page's orderId. evidenceMoveControl hides the left arrow on page 1
            // and the right arrow on the last page by never displaying them.
            d = new DisplayData();
            e = new evidenceData();
            d = addDisplayStaticObject("ArrowLeft", new Vector2(150, 320), 0.66f, 1, 1, "EvidenceBothXbox");
            d.isDisplayed = false;
            e.orderId = groupId;
            displayList.Add(d);
            e.d = d;
            evidenecList.Add(e);

            d = new DisplayData();
            e = new evidenceData();
            d = addDisplayStaticObject("ArrowRight", new Vector2(1010, 320), 0.66f, 1, 1, "EvidenceBothXbox");
            d.isDisplayed = false;
            e.orderId = groupId;
            displayList.Add(d);
            e.d = d;
            evidenecList.Add(e);

            d = new DisplayData();
            e = new evidenceData();
            d = addDisplayStaticObject("Exit", new Vector2(1010, 620), 0.66f, 1, 1, "EvidenceBothXbox");
            d.isDisplayed = false;
            // The exit entry copies the unlock flags because evidenceMoveControl shows it only on
            // pages that are not unlockable.
            e.isUnlocked = isUnLocked;
            e.isUnlockable = isUnlockable;
            e.orderId = groupId;
            displayList.Add(d);
            e.d = d;
            evidenecList.Add(e);
        }

        void loadEvidence()
        {

            // Setting evidenceCount to the current number of evidence items marks everything as
            // seen. The hub then shows the plain Evidence button instead of EvidenceNew until the
            // count changes again.
            saveData.evidenceCount = mySearchResults.evidenceDataList.Count<searchData.evidenceData>();
            currentEvidenceOrder = 0;
            displayList.Clear();
            DisplayData d = addDisplayStaticObject("Frame", Vector2.Zero, 0.95f, 1, 1, "PDAMacKayXBox");
            displayList.Add(d);

            evidenceData e = new evidenceData();

            evidenecList.Clear();

            // Pages are numbered 1 to maxOrderId in the order of evidenceDataList, and
            // currentEvidenceOrder restarts at 0 so the first slide brings in page 1.
            maxOrderId = mySearchResults.evidenceDataList.Count<searchData.evidenceData>();
            int tempCounter = 0;
            // The reduced layout uses its own background and the single Unlock button. The full
            // layout passes each item's unlockCount to get lock icons.
            if (!saveData.checkForVariable("MooreActive"))
            {

                d = addDisplayStaticObject("EvidenceScreen", new Vector2(128, 0), 0.65f, 1, 1, "EvidenceBothXbox");
                displayList.Add(d);

                foreach (searchData.evidenceData te in mySearchResults.evidenceDataList)
                {
                    tempCounter++;
                    evidenceLoadHelper(tempCounter, te.spriteBaseName, te.bodyText, te.isUnlockable, te.isLocked, true, -1);
                }
            }
            else
            {


                d = addDisplayStaticObject("EvidenceScreen2", new Vector2(128, 0), 0.65f, 1, 1, "EvidenceBothXbox");
                displayList.Add(d);
                foreach (searchData.evidenceData te in mySearchResults.evidenceDataList)
                {
                    tempCounter++;
                    evidenceLoadHelper(tempCounter, te.spriteBaseName, te.bodyText, te.isUnlockable, te.isLocked, false, te.unlockCount);
                }
            }


        }

        #region user input

        void cursorMove(GamePadControl gamePad)
        {

            // Each axis ignores deflection within 0.1 and moves cursorSpeed times the deflection,
            // so a full push right moves 6 pixels per frame. X is clamped to 137..1111.
            if (gamePad.joyBothVector.X < -0.1f)
            {

                cursor.position.X -= cursorSpeed * Math.Abs(gamePad.joyBothVector.X);
                if (cursor.position.X < 137)
                    cursor.position.X = 137;

            }
            else if (gamePad.joyBothVector.X > 0.1f)
            {

                cursor.position.X += cursorSpeed * Math.Abs(gamePad.joyBothVector.X);
                if (cursor.position.X > 1111)
                    cursor.position.X = 1111;

            }

            // Stick up, which is positive Y, moves the cursor up the screen unless inverseY is
            // set. Y is clamped to 38..600 after either direction.
            if (gamePad.joyBothVector.Y < -0.1f)
            {
                if (inverseY)
                    cursor.position.Y -= cursorSpeed * Math.Abs(gamePad.joyBothVector.Y);
                else
                    cursor.position.Y += cursorSpeed * Math.Abs(gamePad.joyBothVector.Y);

                if (cursor.position.Y > 600)
                    cursor.position.Y = 600;
                else if (cursor.position.Y < 38)
                    cursor.position.Y = 38;

            }
            else if (gamePad.joyBothVector.Y > 0.1f)
            {
                if (inverseY)
                    cursor.position.Y += cursorSpeed * Math.Abs(gamePad.joyBothVector.Y);
                else
                    cursor.position.Y -= cursorSpeed * Math.Abs(gamePad.joyBothVector.Y);
                if (cursor.position.Y > 600)
                    cursor.position.Y = 600;
                else if (cursor.position.Y < 38)
                    cursor.position.Y = 38;
            }
        }

        #endregion

        #region start-up pages

        /// <summary>
        /// Rebuilds the hub and puts the state machine into waiting with a fade-in. Called through
        /// the startUp state and public for the owner. It clears the exit flags, the target and the
        /// search type, so an exit raised earlier is dropped on re-entry.
        /// </summary>
        public void startCaseManager()
        {
            bool havUnlock = false;
            isInterviewExit = false;
            isLocationExit = false;
            displayList.Clear();
            displayText.Clear();
            currentTargetSelected = targetSelectEnum.None;
            isConversationExit = false;
            conversationName = "";
            conversationId = 1;
            searchTypeSelected = searchTypeSelectedEnum.none;


            DisplayData d;
            if (!saveData.checkForVariable("MooreActive"))
            {

                mySearchResults.loadEvidenceData(saveData);
                d = addDisplayStaticObject("BGKyler", new Vector2(128, 0), 0.65f, 2, 1, "PDAMacKayXBox");
                displayList.Add(d);
                d = addDisplayStaticObject("Frame", Vector2.Zero, 0.95f, 1, 1, "PDAMacKayXBox");
                displayList.Add(d);
                d = addDisplayStaticObject("Kyler", new Vector2(512, 200), 0.66f, 1, 1, "PDAMacKayXBox");
                displayList.Add(d);
                d = addDisplayStaticObject("StopWorking", new Vector2(1800, 600), 0.68f, 1, 1, "PDAMacKayXBox");
                d.isDisplayed = false;
                displayList.Add(d);
                stopWorkButton = d;

                // New evidence is flagged when the stored count differs from the loaded count.
                // This happens when items were added since loadEvidence last ran, or after
                // checkValidUnlock set the count to -1.
                if (saveData.evidenceCount == mySearchResults.evidenceDataList.Count<searchData.evidenceData>())
                    havUnlock = false;
                else
                    havUnlock = true;

                evidenceButton = new DisplayData();
                if (havUnlock)
                    evidenceButton = addDisplayStaticObject("EvidenceNew", new Vector2(-1200, 600), 0.68f, 1, 1, "PDAMacKayXBox");
                else
                    evidenceButton = addDisplayStaticObject("Evidence", new Vector2(-1200, 600), 0.68f, 1, 1, "PDAMacKayXBox");

                evidenceButton.isDisplayed = false;
                displayList.Add(evidenceButton);
                isActive = true;

                // Picks the intro voice and training phase from progress variables, checking them
                // in order, so only the first match applies. Phase 5 slides the buttons in; phase
                // 3 slides only the evidence button, which is shown here at once.
                if (saveData.checkForVariable("KylerScanQSocial") & !havUnlock)
                {
                    playVoiceList.Add("TVO41");
                    stopWorkButton.isDisplayed = true;
                    trainingPhase = 5;
                }
                else if (saveData.checkForVariable("KylerScanQSocial") & havUnlock)
                {
                    playVoiceList.Add("TVO4");
                    trainingPhase = 1;
                }
                else if (saveData.checkForVariable("KylerPhotoPublished"))
                {
                    playVoiceList.Add("TVO2");
                    trainingPhase = 3;
                    evidenceButton.isDisplayed = true;
                }
                else if (!saveData.checkForVariable("MooreActive"))
                {
                    playVoiceList.Add("TVO1");
                    trainingPhase = 1;

                }

                // Travel and the buttons start off-screen (x -1500, -1200, 1800). Only training
                // phases 3 and 5 move them into view, so in this layout travel stays off-screen
                // and hidden.
                d = addDisplayStaticObject("Travel", new Vector2(-1500, 50), 0.68f, 1, 1, "PDAMacKayXBox");
                d.isDisplayed = false;
                displayList.Add(d);
                travelDisplay = d;
                // Start fully covered and reveal the hub, with input handled by the waiting state.
                transition = 1;
                isTransition = true;
                transitionType = transitionTypeEnum.waiting;

                cursor = addDisplayStaticObject("PointerCM", new Vector2(640, 400), 0.76f, 0.5f, 1, "PDAMacKayXBox");
                displayList.Add(cursor);
                cursor.isDisplayed = false;
                // This is the only case in the reduced layout where the cursor is shown. The
                // waiting state handles cursor input only when it is shown, and only here does
                // targetA exist, playing frames 0 to 24.
                if (saveData.checkForVariable("KylerPhotoPublished") & !saveData.checkForVariable("KylerScanQSocial"))
                {
                    cursor.isDisplayed = true;
                    playSimpleSFX.Add("Arcade Beep 04");
                    targetA = addDisplayAnimatedObject("A1ButtonOn", new Vector2(450, 250), 0.7f, 1, 1, "caseMangagerAnimated", 0, 24);
                    displayList.Add(targetA);
                }




            }
            else
            {
                mySearchResults.loadEvidenceData(saveData);
                d = addDisplayStaticObject("BG", new Vector2(128, 0), 0.65f, 2, 1, "PDAMacKayXBox");
                displayList.Add(d);
                d = addDisplayStaticObject("Frame", Vector2.Zero, 0.95f, 1, 1, "PDAMacKayXBox");
                displayList.Add(d);
                d = addDisplayStaticObject("Moore", new Vector2(514, 104), 0.66f, 1, 1, "PDAMacKayXBox");
                displayList.Add(d);
                d = addDisplayStaticObject("William", new Vector2(863, 196), 0.66f, 1, 1, "PDAMacKayXBox");
                displayList.Add(d);
                // The third portrait and hotspot exist only once "HollyActive" is set.
                // checkScreenLocation checks the same variable before opening targetC.
                if (saveData.checkForVariable("HollyActive"))
                {
                    d = addDisplayStaticObject("Holly", new Vector2(183, 154), 0.66f, 1, 1, "PDAMacKayXBox");
                    displayList.Add(d);
                }
                d = addDisplayStaticObject("MacKay", new Vector2(582, 260), 0.67f, 1, 1, "PDAMacKayXBox");
                displayList.Add(d);
                d = addDisplayStaticObject("StopWorking", new Vector2(800, 600), 0.68f, 1, 1, "PDAMacKayXBox");
                // Stop-work is offered only when saveData.canStopWork allows it. The waiting state
                // checks isDisplayed before acting on B.
                if (saveData.canStopWork())
                    d.isDisplayed = true;
                else
                    d.isDisplayed = false;
                displayList.Add(d);
                stopWorkButton = d;
                // Phase 5 slides evidence, travel and stop-work in from off-screen on every visit,
                // then phase 6 enables three-target hit testing.
                trainingPhase = 5;



                d = addDisplayStaticObject("Travel", new Vector2(-1500, 50), 0.68f, 1, 1, "PDAMacKayXBox");
                d.isDisplayed = true;
                displayList.Add(d);
                travelDisplay = d;

                // All three highlights start hidden and idle (end frame 0). turnOnTarget starts
                // them when the cursor enters a hotspot.
                targetA = addDisplayAnimatedObject("A1ButtonOn", new Vector2(500, 230), 0.7f, 1, 1, "caseMangagerAnimated", 0, 0);
                targetA.isDisplayed = false;
                displayList.Add(targetA);


                targetB = addDisplayAnimatedObject("A1ButtonOn", new Vector2(800, 230), 0.7f, 1, 1, "caseMangagerAnimated", 0, 0);
                targetB.isDisplayed = false;
                displayList.Add(targetB);


                targetC = addDisplayAnimatedObject("A1ButtonOn", new Vector2(160, 250), 0.7f, 1, 1, "caseMangagerAnimated", 0, 0);
                targetC.isDisplayed = false;
                displayList.Add(targetC);

                if (saveData.evidenceCount == mySearchResults.evidenceDataList.Count<searchData.evidenceData>())
                    havUnlock = false;
                else
                    havUnlock = true;

                evidenceButton = new DisplayData();
                if (havUnlock)
                    evidenceButton = addDisplayStaticObject("EvidenceNew", new Vector2(-1200, 600), 0.68f, 1, 1, "PDAMacKayXBox");
                else
                    evidenceButton = addDisplayStaticObject("Evidence", new Vector2(-1200, 600), 0.68f, 1, 1, "PDAMacKayXBox");


                // Shown at once but still at x -1200, so it stays invisible until phase 5 slides
                // it to x 200.
                evidenceButton.isDisplayed = true;
                displayList.Add(evidenceButton);
                isActive = true;
                transition = 1;
                isTransition = true;
                transitionType = transitionTypeEnum.waiting;

                clock = addDisplayStaticObject("MapClockIcon", new Vector2(900, 60), 0.9f, 1, 1, "drivingXbox");
                displayList.Add(clock);
                timeText = new DisplayText();
                // Time text is built once per visit and does not update while the hub is open.
                timeText.addTextRaw(DisplayText.GroupTextType.TextBoxSpecial, saveData.getTimeString(), Color.White, new Vector2(935, 60), false, myCoreDisplayElements.myPDAFontRegular, 700);
                displayText.Add(timeText);


                cursor = addDisplayStaticObject("PointerCM", new Vector2(640, 400), 0.76f, 0.5f, 1, "PDAMacKayXBox");
                displayList.Add(cursor);
                cursor.isDisplayed = true;


                // When the save says the player must sleep, the hub is skipped. The next Update
                // runs fadeOutStopWork, which raises a conversation exit.
                if (saveData.mustSleep())
                {
                    transitionType = transitionTypeEnum.fadeOutStopWork; ;
                }

            }
        }

        #endregion

        #region scan Control Start if

        /// <summary>
        /// Maps bubble ids to the category part of scan keys. Any id outside 101..106 falls back to
        /// "Background". A full search on bubble 104 therefore has the key currentSelectedCharacter
        /// + "ScanF" + "Email", which is both the queue entry and the save variable written on
        /// completion.
        /// </summary>
        string getIdStringForScan(int id)
        {
            switch (id)
            {
                case 101:
                    return "Background";
                case 102:
                    return "Criminal";
                case 103:
                    return "Bank";
                case 104:
                    return "Email";
                case 105:
                    return "Cell";
                case 106:
                    return "Social";
            }
            return "Background";
        }

        /// <summary>
        /// Builds the five stacked sprites of one bubble, all with objectId id and pivoting on the
        /// position passed in. A search already saved as done gets a visible Complete marker.
        /// Otherwise it gets an Animate-type option sprite, hidden at scale 0, that the open
        /// animation reveals. CancelSearch is always an option. QuickSelected and FullSelected mark
        /// queued searches. A scanSelectionData entry tracks the open state.
        /// </summary>
        void addCircles(int id, Vector2 position)
        {
            DisplayData d = new DisplayData();
            //if selection has been completed - just do a complete
            if (saveData.checkForVariable(currentSelectedCharacter + "ScanQ" + getIdStringForScan(id)))
            {
                d = addDisplayStaticObject("QuickComplete", position, 0.662f, 1, id, "pScanXbox");
                d.origin = new Vector2(112.5f, 112.5f);
                d.rotation = 0;
                d.isDisplayed = true;
                displayList.Add(d);
            }
            else
            {
                d = addDisplayStaticObject("QuickSearch", position, 0.662f, 0, id, "pScanXbox");
                d.origin = new Vector2(112.5f, 112.5f);
                d.rotation = 0;
                d.objectType = DisplayData.ObjectTypeEnum.Animate;
                d.isDisplayed = false;
                displayList.Add(d);
            }

            if (saveData.checkForVariable(currentSelectedCharacter + "ScanF" + getIdStringForScan(id)))
            {
                d = addDisplayStaticObject("FullComplete", position, 0.662f, 1, id, "pScanXbox");
                d.origin = new Vector2(112.5f, 112.5f);
                d.rotation = 0;
                d.isDisplayed = true;
                displayList.Add(d);
            }
            else
            {
                d = addDisplayStaticObject("FullSearch", position, 0.662f, 0, id, "pScanXbox");
                d.origin = new Vector2(112.5f, 112.5f);
                d.rotation = 0;
                d.objectType = DisplayData.ObjectTypeEnum.Animate;
                d.isDisplayed = false;
                displayList.Add(d);
            }

            d = addDisplayStaticObject("CancelSearch", position, 0.662f, 0, id, "pScanXbox");
            d.origin = new Vector2(112.5f, 112.5f);
            d.rotation = 0;
            d.objectType = DisplayData.ObjectTypeEnum.Animate;
            d.isDisplayed = false;
            displayList.Add(d);


            d = addDisplayStaticObject("QuickSelected", position, 0.671f, 1, id, "pScanXbox");
            d.origin = new Vector2(112.5f, 112.5f);
            d.rotation = 0;
            d.isDisplayed = false;
            displayList.Add(d);


            d = addDisplayStaticObject("FullSelected", position, 0.671f, 1, id, "pScanXbox");
            d.origin = new Vector2(112.5f, 112.5f);
            d.rotation = 0;
            d.isDisplayed = false;
            displayList.Add(d);

            scanSelectionData se = new scanSelectionData();
            se.id = id;
            scanSelectionList.Add(se);
        }

        /// <summary>
        /// Shows the result of the first queued search, or ends the scan screen when none remain.
        /// It runs once at completion and again on each A press in scanFinished. Saving the key as
        /// a variable marks the search done, so addCircles later shows it as complete and
        /// selectSearch refuses to queue it again.
        /// </summary>
        void addNextScanResults()
        {
            string nextScanId = "";
            //get first pending search
            foreach (string ss in pendingScanAction)
            {
                nextScanId = ss;
                break;
            }
            if (nextScanId != "")
            {
                saveData.addVariables(nextScanId);
                pendingScanAction.Remove(nextScanId);
                displayList.Clear();
                displayText.Clear();

                string cpuString = "";
                // Rating of the average trigger level, added only when cpuOffest is above 0. For
                // example, 0.6 gives " using 60% CPU (Fair)". The bands are Good above 0.85, Fair
                // above 0.5 and Poor above 0.2; anything else is Weak.
                if (cpuOffest > 0)
                {
                    if (cpuOffest > 0.85)
                        cpuString = " using " + (Math.Round(cpuOffest * 100, 2)).ToString() + "% CPU (Good)";
                    else if (cpuOffest > 0.5)
                        cpuString = " using " + (Math.Round(cpuOffest * 100, 2)).ToString() + "% CPU (Fair)";
                    else if (cpuOffest > 0.2)
                        cpuString = " using " + (Math.Round(cpuOffest * 100, 2)).ToString() + "% CPU (Poor)";
                    else
                        cpuString = " using " + (Math.Round(cpuOffest * 100, 2)).ToString() + "% CPU (Weak)";
                }

                string tempString = "Job:" + mySearchResults.jobNumber + " took " + getTimeComplete() + cpuString;

                DisplayText dt = new DisplayText();
                dt.addTextRaw(DisplayText.GroupTextType.TextBoxSpecial, tempString, Color.LightBlue, new Vector2(260, 150), false, myCoreDisplayElements.myPDAFontRegular, 700);
                dt.isDisplayed = true;
                displayText.Add(dt);

                // Fills mainText and bonusText for this key. The main text gets id 2 because Draw
                // watches that id to set isTextFinished.
                mySearchResults.getMainText(nextScanId, saveData);

                dt = new DisplayText();
                dt.addTextRaw(DisplayText.GroupTextType.TextBoxSpecial, mySearchResults.mainText, Color.White, new Vector2(260, 200), true, myCoreDisplayElements.myPDAFontRegular, 700);
                dt.isDisplayed = true;
                dt.id = 2;
                displayText.Add(dt);

                dt = new DisplayText();
                dt.addTextRaw(DisplayText.GroupTextType.TextBoxSpecial, mySearchResults.bonusText, Color.Yellow, new Vector2(260, 350), true, myCoreDisplayElements.myPDAFontRegular, 700);
                dt.isDisplayed = true;
                displayText.Add(dt);

                // Hides the ScanNext prompt until the new main text has finished drawing.
                isTextFinished = false;


                DisplayData d;
                d = addDisplayStaticObject("ScanNext", new Vector2(950, 560), 0.99f, 1f, 1, "pScanXbox");
                d.spriteEffect = SpriteEffects.None;
                d.isDisplayed = false;
                displayList.Add(d);
                pressNextDisplay = d;



            }
            //end case management control
            else
            {
                // Queue exhausted: the next Update fades out and rebuilds the hub.
                transitionType = transitionTypeEnum.exitToCaseManager;
            }



        }

        public void startScan()
        {
            // Starts the scan screen from an empty queue and zero load. Old selections, samples
            // and trigger state from a previous scan are cleared here so they cannot leak into the
            // new one.
            displayList.Clear();
            displayText.Clear();
            scanSelectionList.Clear();
            pendingScanAction.Clear();
            processDataList.Clear();
            extraCPU = 0;
            lastMinutes = 0;
            rotationProgress = 0;
            lastRotationValue = -1;
            scanCPULevel = 0;

            DisplayText dt = new DisplayText();

            DisplayData d = new DisplayData();
            d = addDisplayStaticObject("ScanBG", new Vector2(291, 98), 0.65f, 2, 1, "pScanXbox");
            d.objectType = DisplayData.ObjectTypeEnum.Static;
            displayList.Add(d);

            // The reduced layout adds a hint and a voice prompt and leaves
            // currentSelectedCharacter as it was. The full layout takes the character from
            // currentPerson, which the hub set when A was pressed.
            if (!saveData.checkForVariable("MooreActive"))
            {
                dt = new DisplayText();
                dt.addTextRaw(DisplayText.GroupTextType.TextBoxSpecial, "(Aim joystick toward selection)", Color.Yellow, new Vector2(300, 50), true, myCoreDisplayElements.myPDAFontRegular, 700);
                dt.isDisplayed = true;
                displayText.Add(dt);

                playVoiceList.Add("TVO21");

                d = addDisplayStaticObject("TabKyler", new Vector2(150, 48), 0.661f, 1, 1, "pScanXbox");
                d.objectType = DisplayData.ObjectTypeEnum.Static;
                displayList.Add(d);
            }
            else
            {

                d = new DisplayData();

                if (currentPerson == "Moore")
                {
                    currentSelectedCharacter = "Moore";
                    d = addDisplayStaticObject("TabMoore", new Vector2(150, 48), 0.661f, 1, 1, "pScanXbox");
                }
                else if (currentPerson == "Williams")
                {
                    currentSelectedCharacter = "Williams";
                    d = addDisplayStaticObject("TabWilliams", new Vector2(150, 48), 0.661f, 1, 1, "pScanXbox");
                }
                else if (currentPerson == "Holly")
                {
                    currentSelectedCharacter = "Holly";
                    d = addDisplayStaticObject("TabHolly", new Vector2(150, 48), 0.661f, 1, 1, "pScanXbox");
                }
                d.objectType = DisplayData.ObjectTypeEnum.Static;
                displayList.Add(d);

            }








            //ScanCircle  (centered on screen)
            //ScanCircle (big) with full progress rotation

            d = addDisplayStaticObject("ScanCircle", new Vector2(640, 360), 0.652f, 1.13f, 7, "pScanXbox");
            // Each ring pivots on 256,256 and sits at screen centre, so rings of different scale
            // stay concentric. objectId runs from 7 on the largest (scale 1.13) down to 1 on the
            // smallest (0.42). updateColorRings shows ring n only once the load passes that ring's
            // threshold.
            d.origin = new Vector2(256, 256);
            d.isDisplayed = false;
            d.myColor = new Color(255, 255, 255, 255);
            displayList.Add(d);

            d = addDisplayStaticObject("ScanCircle", new Vector2(640, 360), 0.653f, 0.94f, 6, "pScanXbox");
            d.origin = new Vector2(256, 256);
            d.isDisplayed = false;
            d.myColor = new Color(255, 255, 255, 255);
            displayList.Add(d);

            d = addDisplayStaticObject("ScanCircle", new Vector2(640, 360), 0.654f, 0.85f, 5, "pScanXbox");
            d.origin = new Vector2(256, 256);
            d.isDisplayed = false;
            displayList.Add(d);
            d = addDisplayStaticObject("ScanCircle", new Vector2(640, 360), 0.655f, 0.75f, 4, "pScanXbox");
            d.origin = new Vector2(256, 256);
            d.isDisplayed = false;
            displayList.Add(d);
            d = addDisplayStaticObject("ScanCircle", new Vector2(640, 360), 0.656f, 0.65f, 3, "pScanXbox");
            d.origin = new Vector2(256, 256);
            d.isDisplayed = false;
            displayList.Add(d);
            d = addDisplayStaticObject("ScanCircle", new Vector2(640, 360), 0.657f, 0.55f, 2, "pScanXbox");
            d.origin = new Vector2(256, 256);
            d.isDisplayed = false;
            displayList.Add(d);
            d = addDisplayStaticObject("ScanCircle", new Vector2(640, 360), 0.658f, 0.42f, 1, "pScanXbox");
            d.origin = new Vector2(256, 256);
            d.isDisplayed = false;
            displayList.Add(d);




            //main graphic
            d = addDisplayStaticObject("ScanFG", Vector2.Zero, 0.66f, 1, 1, "pScanXbox");
            d.objectType = DisplayData.ObjectTypeEnum.Static;
            displayList.Add(d);

            //scanCircle Control
            d = addDisplayStaticObject("scanCircles", new Vector2(253, 126), 0.67f, 1, 1, "pScanXbox");
            // Static overlay of the bubble positions, drawn above the rings.
            displayList.Add(d);


            //selection bubbles
            Vector2 bubbleA = new Vector2(253 + 112.5f, 126 + 58.5f);

            // The ids match the stick directions in checkScanSelection: 101 top left, 102 left,
            // 103 bottom left, 104 top right, 105 right and 106 bottom right. The positions add
            // the 112.5 pivot to each bubble's top-left corner.
            addCircles(101, bubbleA);//background
            addCircles(102, new Vector2(253 + 60.5f, 306 + 58.5f));//criminal
            addCircles(103, new Vector2(253 + 112.5f, 482 + 58.5f));//bank
            addCircles(104, new Vector2(800 + 112.5f, 126 + 58.5f));//email
            addCircles(105, new Vector2(855 + 112.5f, 306 + 58.5f));//cell
            addCircles(106, new Vector2(800 + 112.5f, 482 + 58.5f));//social


            //line bubble control
            // Connector lines carry the bubble id so that activateSelection and
            // deactivateSelection can show and hide them together with the bubble.
            d = addDisplayStaticObject("ScanLineA", new Vector2(253 + 114, 126 + 49), 0.662f, 1f, 101, "pScanXbox");
            // Two line images serve all six bubbles. Flips mirror them to the other sides, and
            // bubble 106 uses a half-turn rotation instead of a vertical flip.
            d.rotation = 0;
            d.isDisplayed = false;
            displayList.Add(d);

            d = addDisplayStaticObject("ScanLineA", new Vector2(253 + 397, 126 + 49), 0.662f, 1f, 104, "pScanXbox");
            d.spriteEffect = SpriteEffects.FlipHorizontally;
            d.rotation = 0;
            d.isDisplayed = false;
            displayList.Add(d);

            d = addDisplayStaticObject("ScanLineA", new Vector2(253 + 114, 306 + 84), 0.662f, 1f, 103, "pScanXbox");
            d.spriteEffect = SpriteEffects.FlipVertically;
            d.rotation = 0;
            d.isDisplayed = false;
            displayList.Add(d);

            d = addDisplayStaticObject("ScanLineA", new Vector2(253 + 667, 545), 0.662f, 1f, 106, "pScanXbox");
            d.spriteEffect = SpriteEffects.None;
            d.rotation = piFloat;
            d.isDisplayed = false;
            displayList.Add(d);

            d = addDisplayStaticObject("ScanLineB", new Vector2(253 + 97, 306 + 54), 0.662f, 1f, 102, "pScanXbox");
            d.spriteEffect = SpriteEffects.None;
            d.isDisplayed = false;
            displayList.Add(d);

            d = addDisplayStaticObject("ScanLineB", new Vector2(253 + 397, 306 + 54), 0.662f, 1f, 105, "pScanXbox");
            d.spriteEffect = SpriteEffects.None;
            d.isDisplayed = false;
            displayList.Add(d);

            //start button
            d = addDisplayAnimatedObject("CenterStartButton", new Vector2(573, 300), 0.68f, 1, 1, "pScanXbox", 0, 0);
            // Idle at frame 0 with end frame 0. updatePendingSelections sets end frame 9 when a
            // search is queued, and updateAnimationCounters then plays it back and forth.
            displayList.Add(d);

            //right trigger display, hidden until a search is pending
            d = addDisplayStaticObject("scanRightTrigger", new Vector2(550, 550), 0.68f, 1, 1, "pScanXbox");
            d.isDisplayed = false;
            displayList.Add(d);
            rightTriggerProcessStart = d;

            // The queue is empty here, so this sets scanCPULevel to 0 and shows no markers or
            // prompt.
            updatePendingSelections();


        }

        #endregion




        #region scan Control functions

        /// <summary>
        /// Runs once per 50 ms tick and moves every sprite one frame toward its endFrame: backward
        /// when animationFlipped is set, forward otherwise. The start button turns around at frames
        /// 9 and 0 to loop. An A1ButtonOn sprite that finishes a backward run is hidden, which is
        /// how turnOnRestTarget makes a closing highlight disappear.
        /// </summary>
        void updateAnimationCounters()
        {
            foreach (DisplayData dd in displayList)
            {
                if (dd.baseImageName == "CenterStartButton")
                {
                    // After deactivateSelection resets the button to frame 0, end frame 0 and not
                    // flipped, neither branch matches, so the button stops.
                    if (dd.currentFrame == 9 & dd.animationFlipped == false)
                    {
                        dd.endFrame = 0;
                        dd.animationFlipped = true;
                    }
                    else if (dd.currentFrame == 0 & dd.animationFlipped == true)
                    {
                        dd.endFrame = 9;
                        dd.animationFlipped = false;
                    }

                }

                if (dd.currentFrame != dd.endFrame)
                {
                    if (dd.animationFlipped)
                    {
                        dd.currentFrame -= 1;
                        if (dd.currentFrame == dd.endFrame & dd.baseImageName == "A1ButtonOn")
                            dd.isDisplayed = false;
                    }
                    else
                        dd.currentFrame += 1;
                }

            }

        }

        /// <summary>
        /// Sets where one element slides from and to. If id is the current page, the element is
        /// outgoing: it starts at baseposition and leaves by addLeft, to the right on a left move
        /// and to the left on a right move. Otherwise it is incoming and ends at baseposition. For
        /// example, on a left move with the photo at 436, the outgoing photo goes from 436 to 1436
        /// and the incoming one from -564 to 436.
        /// </summary>
        void assignTargets(MoveObjectData m, Vector2 baseposition, int id, int addRight, int addLeft, bool isLeft)
        {



            bool isCenter = false;
            if (id == currentEvidenceOrder)
                isCenter = true;


            if (isLeft)
            {
                if (isCenter)
                {
                    m.targetPosition.Y = baseposition.Y;
                    m.targetPosition.X = baseposition.X + addLeft;
                    m.currentPosition = baseposition;
                }
                else
                {
                    m.currentPosition.Y = baseposition.Y;
                    m.currentPosition.X = baseposition.X - addLeft;
                    m.targetPosition = baseposition;
                }
            }
            else
            {
                if (isCenter)
                {
                    m.targetPosition.Y = baseposition.Y;
                    m.targetPosition.X = baseposition.X - addLeft;
                    m.currentPosition = baseposition;
                }
                else
                {
                    m.currentPosition.Y = baseposition.Y;
                    m.currentPosition.X = baseposition.X + addRight;
                    m.targetPosition = baseposition;
                }
            }
        }

        /// <summary>
        /// Prepares a page change. Every entry of the outgoing page and of the incoming page eo
        /// gets a MoveObjectData with positions from assignTargets. Then currentEvidenceOrder is
        /// stepped and clamped to 1..maxOrderId. From 0, page 1 comes in, and since no page has
        /// orderId 0 nothing goes out.
        /// </summary>
        void evidenceMoveControl(bool isLeft)
        {
            moveObjectList.Clear();
            MoveObjectData m = new MoveObjectData();

            int eo = 0;

            if (currentEvidenceOrder == 0)
            {
                eo = 1;
            }
            else
            {
                if (isLeft)
                    eo = currentEvidenceOrder - 1;
                else
                    eo = currentEvidenceOrder + 1;
            }

            foreach (evidenceData ed in evidenecList)
            {
                if (ed.orderId == currentEvidenceOrder | ed.orderId == eo)
                {
                    m = new MoveObjectData();

                    // Each kind of entry has a fixed home position. Lock icons are placed by
                    // objectId at x 523, 598 and 673.
                    if (ed.d.baseImageName == "Unlock" | ed.d.baseImageName == "UnlockOld")
                    {
                        assignTargets(m, new Vector2(513, 548), ed.orderId, 1000, 1000, isLeft);
                        ed.d.position = m.currentPosition;
                        ed.d.isDisplayed = true;
                        m.d = ed.d;
                    }
                    else if (ed.d.baseImageName == "Locked" | ed.d.baseImageName == "LockedCleared")
                    {
                        if (ed.d.objectId == 101)
                            assignTargets(m, new Vector2(523, 480), ed.orderId, 1000, 1000, isLeft);
                        else if (ed.d.objectId == 102)
                            assignTargets(m, new Vector2(598, 480), ed.orderId, 1000, 1000, isLeft);
                        else
                            assignTargets(m, new Vector2(673, 480), ed.orderId, 1000, 1000, isLeft);

                        ed.d.position = m.currentPosition;
                        ed.d.isDisplayed = true;
                        m.d = ed.d;
                    }
                    else if (ed.d.baseImageName == "Exit")
                    {
                        // Unlockable pages leave the exit hidden. Their m keeps its own blank
                        // sprite, which is not in displayList, so its slide draws nothing.
                        if (ed.isUnlockable == false)
                        {
                            assignTargets(m, new Vector2(850, 600), ed.orderId, 1000, 1000, isLeft);
                            ed.d.position = m.currentPosition;
                            ed.d.isDisplayed = true;
                            m.d = ed.d;
                        }



                    }
                    else if (ed.d.baseImageName == "ArrowLeft")
                    {
                        // No left arrow on page 1 and no right arrow on the last page. The
                        // outgoing page's arrows fade out while the incoming page's fade in.
                        // Dimming by 7 from white clears an arrow on the 35th frame.
                        if (ed.orderId != 1)
                        {
                            assignTargets(m, new Vector2(150, 320), ed.orderId, 1000, 1000, isLeft);
                            ed.d.position = m.currentPosition;
                            ed.d.isDisplayed = true;

                            if (ed.orderId == currentEvidenceOrder)
                            {
                                ed.d.myColor = new Color(255, 255, 255, 255);
                                m.fadeOut = true;
                            }
                            else
                            {
                                ed.d.myColor = new Color(0, 0, 0, 0);
                                m.fadeIn = true;
                            }


                            m.d = ed.d;


                        }

                    }
                    else if (ed.d.baseImageName == "ArrowRight")
                    {
                        if (ed.orderId < maxOrderId)
                        {
                            assignTargets(m, new Vector2(1010, 320), ed.orderId, 1000, 1000, isLeft);
                            ed.d.position = m.currentPosition;
                            ed.d.isDisplayed = true;

                            if (ed.orderId == currentEvidenceOrder)
                            {
                                ed.d.myColor = new Color(255, 255, 255, 255);
                                m.fadeOut = true;
                            }
                            else
                            {
                                ed.d.myColor = new Color(0, 0, 0, 0);
                                m.fadeIn = true;
                            }

                            m.d = ed.d;
                        }
                    }
                    else if (ed.isGraphic)
                    {
                        assignTargets(m, new Vector2(436, 155), ed.orderId, 1000, 1000, isLeft);
                        ed.d.position = m.currentPosition;
                        ed.d.isDisplayed = true;
                        m.d = ed.d;
                    }
                    else
                    {
                        // The body text moves through t because isGraphic is false.
                        m.isGraphic = false;
                        assignTargets(m, new Vector2(300, 400), ed.orderId, 1000, 1000, isLeft);
                        ed.t.position = m.currentPosition;

                        ed.t.isDisplayed = true;
                        m.t = ed.t;

                    }
                    m.isDisplayedOnFinished = true;
                    moveObjectList.Add(m);
                }
            }



            // The page counter changes only after all slides are built, so assignTargets can still
            // compare each entry with the outgoing page.
            if (currentEvidenceOrder == 0)
            {
                currentEvidenceOrder = 1;
            }
            else if (isLeft)
            {
                currentEvidenceOrder--;
                if (currentEvidenceOrder < 1)
                    currentEvidenceOrder = 1;

            }
            else
            {
                currentEvidenceOrder++;
                if (currentEvidenceOrder > maxOrderId)
                    currentEvidenceOrder = maxOrderId;
            }


        }

        /// <summary>
        /// Advances the intro sequence once per frame. Each slide takes one second through
        /// progressB and leaves the phase afterwards. Phase 2 waits for timerMain before showing
        /// the evidence button.
        /// </summary>
        void trainingUpdates(GameTime gameTime)
        {
            switch (trainingPhase)
            {
                //Kyler Photo check
                case 1:
                    trainingPhase = 2;
                    timerMain = TimeSpan.FromMilliseconds(4000);
                    progressC = 0;
                    break;
                case 2:
                    progressC += gameTime.ElapsedGameTime.TotalMilliseconds / timerMain.TotalMilliseconds;
                    if (progressC > 1)
                    {
                        progressC = 0;
                        evidenceButton.isDisplayed = true;
                        trainingPhase = 3;
                        progressB = 0;
                    }
                    break;
                case 3:
                    progressB += gameTime.ElapsedGameTime.TotalMilliseconds / messageTimeSlower.TotalMilliseconds;
                    evidenceButton.position = Vector2.SmoothStep(new Vector2(-1200, 600), new Vector2(200, 600), (float)progressB);
                    if (progressB > 1)
                    {
                        progressB = 0;
                        trainingPhase = 4;
                    }
                    break;
                case 5:
                    progressB += gameTime.ElapsedGameTime.TotalMilliseconds / messageTimeSlower.TotalMilliseconds;
                    float progressBFloat = (float)progressB;
                    evidenceButton.position = Vector2.SmoothStep(new Vector2(-1200, 600), new Vector2(200, 600), progressBFloat);
                    travelDisplay.position = Vector2.SmoothStep(new Vector2(-1500, 50), new Vector2(150, 50), progressBFloat);
                    stopWorkButton.position = Vector2.SmoothStep(new Vector2(1800, 600), new Vector2(800, 600), progressBFloat);
                    if (progressB > 1)
                    {
                        progressB = 0;
                        trainingPhase = 6;
                    }
                    break;
            }
        }

        /// <summary>
        /// Looks for an entry on the current page with a conversation to start. The first one found
        /// sets conversationName and returns true, and Update then fades to the conversation.
        /// Setting evidenceCount to -1 makes the hub show EvidenceNew on the next visit. Pages
        /// without such an entry return false and A does nothing.
        /// </summary>
        bool checkValidUnlock()
        {
            foreach (evidenceData ef in evidenecList)

                if (ef.orderId == currentEvidenceOrder)
                {
                    if (ef.onExitDo != "")
                    {
                        saveData.evidenceCount = -1;
                        isConversationExit = false;
                        conversationName = ef.onExitDo;
                        // conversationId picks the variant of that conversation, 2 once
                        // "MooreInsuranceC" is set.
                        if (saveData.checkForVariable("MooreInsuranceC"))
                            conversationId = 2;
                        else
                            conversationId = 1;
                        return true;
                        

                    }
                }

            return false;
        }


        /// <summary>
        /// Applies an open or close step to the bubble's Animate sprites. These are the search
        /// options not yet completed and the cancel option, while completed markers stay still.
        /// </summary>
        void animatedScanSelection(int id, bool isVisible, float rotation, float scale)
        {
            foreach (DisplayData dd in displayList)
                if (dd.objectId == id & dd.objectType == DisplayData.ObjectTypeEnum.Animate)
                {
                    dd.isDisplayed = isVisible;
                    dd.rotation = rotation;
                    dd.scale = scale;
                }
        }

        /// <summary>
        /// Makes one bubble the only open one. An id not in the list closes them all.
        /// </summary>
        void activateScanSelectionById(int id)
        {
            foreach (scanSelectionData sd in scanSelectionList)
            {
                if (sd.id == id)
                    sd.isSelected = true;
                else
                {
                    sd.isSelected = false;
                }

            }



        }


        /// <summary>
        /// Turns the stick direction into the open bubble: N or NW gives 101, W gives 102, SW gives
        /// 103, NE gives 104, E gives 105, and SE or S gives 106. With no direction the selection
        /// stays, so a bubble remains open after the stick is released. The result is always true.
        /// </summary>
        bool checkScanSelection(GameTime gameTime)
        {
            //adjust direction
            if (myGamePad.anyDirection == GamePadControl.direction.NW)
                activateScanSelectionById(101);
            else if (myGamePad.anyDirection == GamePadControl.direction.N)
                activateScanSelectionById(101);
            else
            if (myGamePad.anyDirection == GamePadControl.direction.W)
                activateScanSelectionById(102);
            else if (myGamePad.anyDirection == GamePadControl.direction.SW)
                activateScanSelectionById(103);
            else if (myGamePad.anyDirection == GamePadControl.direction.NE)
                activateScanSelectionById(104);
            else
            if (myGamePad.anyDirection == GamePadControl.direction.E)
                activateScanSelectionById(105);
            else
            if (myGamePad.anyDirection == GamePadControl.direction.SE)
                activateScanSelectionById(106);
            else if (myGamePad.anyDirection == GamePadControl.direction.S)
                activateScanSelectionById(106);

            //check for "to rotate/activate"
            foreach (scanSelectionData sd in scanSelectionList)
                if (sd.isSelected == true)
                {
                    // A selected bubble that is not fully open starts opening. Any other bubble
                    // that is still partly visible starts closing.
                    if (sd.rotation < 6.28 & sd.scale < 1.0f)
                    {
                        sd.isAnimted = true;
                    }
                }
                else
                {
                    if (sd.rotation > 0 & sd.scale > 0)
                    {
                        sd.isAnimted = true;
                        sd.isReleased = true;
                    }
                }


            // A run lasts 400 ms: about 24 frames at 60 frames per second, each adding about
            // 0.042. It turns to 6.18 radians, then snaps to a full 6.28 turn at scale 1 when
            // opening, or to 0 when closing. A closing bubble is hidden only when its run ends.
            foreach (scanSelectionData sd in scanSelectionList)
            {
                if (sd.isAnimted)
                {
                    if (sd.isSelected)
                    {
                        sd.animationProgress += gameTime.ElapsedGameTime.TotalMilliseconds / scanTimeSpan.TotalMilliseconds;
                        sd.rotation = MathHelper.SmoothStep(0, 6.18f, (float)sd.animationProgress);
                        sd.scale = MathHelper.SmoothStep(0, 1, (float)sd.animationProgress);
                        if (sd.animationProgress > 1)
                        {
                            sd.animationProgress = 0;
                            sd.rotation = 6.28f;
                            sd.scale = 1;
                            sd.isAnimted = false;
                        }


                        animatedScanSelection(sd.id, true, sd.rotation, sd.scale);

                    }
                    else if (sd.isReleased)
                    {

                        sd.animationProgress += gameTime.ElapsedGameTime.TotalMilliseconds / scanTimeSpan.TotalMilliseconds;
                        sd.rotation = MathHelper.SmoothStep(6.18f, 0, (float)sd.animationProgress);
                        sd.scale = MathHelper.SmoothStep(1, 0, (float)sd.animationProgress);
                        if (sd.animationProgress > 1)
                        {
                            sd.animationProgress = 0;
                            sd.rotation = 0;
                            sd.scale = 0;
                            sd.isAnimted = false;
                            animatedScanSelection(sd.id, false, sd.rotation, sd.scale);
                        }
                        else
                            animatedScanSelection(sd.id, true, sd.rotation, sd.scale);
                    }

                }
            }
            return true;

        }

        /// <summary>
        /// Opens the chosen hotspot's highlight and closes the other two.
        /// </summary>
        void turnOnTarget(int id)
        {
            switch (id)
            {
                case 1:
                    turnOnRestTarget(targetA, true);
                    turnOnRestTarget(targetB, false);
                    turnOnRestTarget(targetC, false);
                    break;
                case 2:

                    turnOnRestTarget(targetB, true);
                    turnOnRestTarget(targetA, false);
                    turnOnRestTarget(targetC, false);
                    break;
                case 3:
                    turnOnRestTarget(targetC, true);
                    turnOnRestTarget(targetB, false);
                    turnOnRestTarget(targetA, false);
                    break;
            }

        }

        /// <summary>
        /// Opening restarts the highlight from frame 0 toward 24. Closing acts only on a visible
        /// highlight: it restores the base name and plays backward to frame 0, where
        /// updateAnimationCounters hides it.
        /// </summary>
        void turnOnRestTarget(DisplayData d, bool isOn)
        {
            if (isOn)
            {
                d.isDisplayed = true;
                d.baseImageName = "A1ButtonOn";
                d.currentFrame = 0;
                d.animationFlipped = false;
                d.endFrame = 24;
            }
            else
            {
                if (d.isDisplayed)
                {

                    d.baseImageName = "A1ButtonOn";
                    d.isDisplayed = true;
                    d.animationFlipped = true;
                    d.endFrame = 0;
                }
            }

        }

        /// <summary>
        /// Plays the search or interview option of an open highlight: frames 25 to 29 when the
        /// cursor is on it, and back to 25 when it leaves. The guard avoids restarting a run that
        /// is already heading to 29. Moving from search to interview first starts the search option
        /// reversing, then the interview part swaps the name and plays forward.
        /// </summary>
        void targetSelectSearch(DisplayData d, bool isSearch, bool isInterview)
        {
            if (isSearch)
            {
                searchTypeSelected = searchTypeSelectedEnum.search;
                if (d.baseImageName != "A1ButtonOnSearch" || (d.baseImageName == "A1ButtonOnSearch" & d.endFrame != 29))
                {
                    d.animationFlipped = false;
                    d.baseImageName = "A1ButtonOnSearch";
                    d.currentFrame = 25;
                    d.endFrame = 29;
                }
            }
            else
            {

                if (d.baseImageName == "A1ButtonOnSearch" & d.currentFrame != 25)
                {
                    d.animationFlipped = true;
                    d.endFrame = 25;
                }
            }

            if (isInterview)
            {
                searchTypeSelected = searchTypeSelectedEnum.interview;

                if (d.baseImageName != "A1ButtonOnInterview" || (d.baseImageName == "A1ButtonOnInterview" & d.endFrame != 29))
                {
                    d.animationFlipped = false;
                    d.baseImageName = "A1ButtonOnInterview";
                    d.currentFrame = 25;
                    d.endFrame = 29;
                }
            }
            else
            {
                if (d.baseImageName == "A1ButtonOnInterview" & d.currentFrame != 25)
                {
                    d.animationFlipped = true;
                    d.endFrame = 25;
                }
            }


            if (!isSearch & !isInterview)
                searchTypeSelected = searchTypeSelectedEnum.none;

        }

        /// <summary>
        /// Hit-tests the cursor each frame in the waiting state. Before phase 6, only targetA's
        /// search area exists (x 464..583, y 408..549). From phase 6, the three person areas open
        /// their highlight, and inside the open target two smaller areas choose search or
        /// interview. For example, with targetA open, a cursor at 550,450 lies in 511..641 by
        /// 389..529 and selects search.
        /// </summary>
        void checkScreenLocation()
        {
            if (trainingPhase != 6)
            {
                if (cursor.position.X >= 464 & cursor.position.X <= (464 + 119) & cursor.position.Y >= 408 & cursor.position.Y <= (408 + 141))
                {
                    if (targetA.baseImageName != "A1ButtonOnSearch" || (targetA.baseImageName == "A1ButtonOnSearch" & targetA.endFrame != 29))
                    {
                        searchTypeSelected = searchTypeSelectedEnum.search;
                        targetA.animationFlipped = false;
                        targetA.baseImageName = "A1ButtonOnSearch";
                        targetA.currentFrame = 25;
                        targetA.endFrame = 29;
                        currentTargetSelected = targetSelectEnum.TargetA;
                    }

                }
                else
                {
                    if (targetA.baseImageName == "A1ButtonOnSearch" & targetA.currentFrame != 25)
                    {
                        targetA.animationFlipped = true;
                        targetA.endFrame = 25;
                        currentTargetSelected = targetSelectEnum.None;
                    }
                }
            }
            else
            {

                if (cursor.position.X >= 535 & cursor.position.X <= (535 + 227) & cursor.position.Y >= 235 & cursor.position.Y <= (235 + 303))
                {
                    // A highlight is opened only while hidden, so staying on a person does not
                    // restart it. Leaving every person area keeps the last target selected.
                    if (!targetA.isDisplayed)
                    {
                        turnOnTarget(1);
                        currentTargetSelected = targetSelectEnum.TargetA;
                    }
                }
                else if (cursor.position.X >= 251 & cursor.position.X <= (251 + 201) & cursor.position.Y >= 281 & cursor.position.Y <= (281 + 302))
                {
                    if (!targetC.isDisplayed & saveData.checkForVariable("HollyActive"))
                    {
                        turnOnTarget(3);
                        currentTargetSelected = targetSelectEnum.TargetC;
                    }
                }
                else if (cursor.position.X >= 864 & cursor.position.X <= (864 + 190) & cursor.position.Y >= 313 & cursor.position.Y <= (313 + 248))
                {
                    if (!targetB.isDisplayed)
                    {
                        turnOnTarget(2);
                        currentTargetSelected = targetSelectEnum.TargetB;
                    }
                }




                if (currentTargetSelected == targetSelectEnum.TargetA)
                {
                    // & binds tighter than ||. Options are therefore tested only once the opening
                    // run has reached frame 24, or when the highlight already shows a search or
                    // interview option.
                    if (targetA.baseImageName == "A1ButtonOn" & targetA.currentFrame == 24 || targetA.baseImageName != "A1ButtonOn")
                    {

                        //selecting search - first button press
                        if (cursor.position.X >= 511 & cursor.position.X <= (511 + 130) & cursor.position.Y >= 389 & cursor.position.Y <= (389 + 140))
                        {
                            targetSelectSearch(targetA, true, false);
                        }
                        else if (cursor.position.X >= 689 & cursor.position.X <= (689 + 123) & cursor.position.Y >= 232 & cursor.position.Y <= (232 + 144))
                        {
                            targetSelectSearch(targetA, false, true);
                        }
                        else
                        {
                            targetSelectSearch(targetA, false, false);
                        }
                    }
                }
                else if (currentTargetSelected == targetSelectEnum.TargetB)
                {
                    if (targetB.baseImageName == "A1ButtonOn" & targetB.currentFrame == 24 || targetB.baseImageName != "A1ButtonOn")
                    {
                        //selecting search - first button press
                        if (cursor.position.X >= 816 & cursor.position.X <= (816 + 129) & cursor.position.Y >= 388 & cursor.position.Y <= (388 + 140))
                        {
                            targetSelectSearch(targetB, true, false);
                        }
                        else if (cursor.position.X >= 982 & cursor.position.X <= (982 + 132) & cursor.position.Y >= 235 & cursor.position.Y <= (235 + 143))
                        {
                            targetSelectSearch(targetB, false, true);
                        }
                        else
                        {
                            targetSelectSearch(targetB, false, false);
                        }
                    }
                }
                else if (currentTargetSelected == targetSelectEnum.TargetC)
                {
                    if (targetC.baseImageName == "A1ButtonOn" & targetC.currentFrame == 24 || targetC.baseImageName != "A1ButtonOn")
                    {
                        //selecting search - first button press
                        if (cursor.position.X >= 169 & cursor.position.X <= (169 + 134) & cursor.position.Y >= 396 & cursor.position.Y <= (396 + 153))
                        {
                            targetSelectSearch(targetC, true, false);
                        }
                        else if (cursor.position.X >= 339 & cursor.position.X <= (339 + 134) & cursor.position.Y >= 256 & cursor.position.Y <= (256 + 141))
                        {
                            targetSelectSearch(targetC, false, true);
                        }
                        else
                        {
                            targetSelectSearch(targetC, false, false);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Shows a queued search on bubble id: its connector line, plus the quick marker for
        /// selectType 1 or the full marker for 2, with the other marker hidden. It is called once
        /// per queue entry, so if both searches of a bubble are queued, the marker of the later
        /// entry wins.
        /// </summary>
        void activateSelection(int id, int selectType)
        {
            foreach (DisplayData d in displayList)
            {
                if (d.objectId == id)
                {
                    if (d.baseImageName == "ScanLineB" | d.baseImageName == "ScanLineA" )
                        d.isDisplayed = true;
                    if (d.baseImageName == "QuickSelected" & selectType == 1)
                        d.isDisplayed = true;
                    else if (d.baseImageName == "QuickSelected")
                        d.isDisplayed = false;
                    if (d.baseImageName == "FullSelected" & selectType == 2)
                        d.isDisplayed = true;
                    else if (d.baseImageName == "FullSelected")
                        d.isDisplayed = false;
                }
            }
        }

        /// <summary>
        /// Clears a bubble's queued look and hides every ring. The following
        /// updatePendingSelections and updateColorRings show again whatever the remaining queue
        /// needs. With the queue empty, the start button stops and the trigger prompt hides.
        /// </summary>
        void deactivateSelection(int id)
        {
            foreach (DisplayData d in displayList)
            {
                if (d.objectId == id)
                {
                    if (d.baseImageName == "ScanLineB" | d.baseImageName == "ScanLineA")
                        d.isDisplayed = false;
                    if (d.baseImageName == "QuickSelected")
                        d.isDisplayed = false;
                    if (d.baseImageName == "FullSelected")
                        d.isDisplayed = false;
                }
                if (d.baseImageName == "ScanCircle")
                    d.isDisplayed = false;
            }

            if (pendingScanAction.Count == 0)
            {
                foreach (DisplayData d in displayList)
                {
                    if (d.baseImageName == "CenterStartButton")
                    {
                        d.currentFrame = 0;
                        d.animationFlipped = false;
                        d.endFrame = 0;
                    }
                    else if (d.baseImageName == "scanRightTrigger")
                        d.isDisplayed = false;
                }
            }
            updatePendingSelections();
            updateColorRings();
        }

        /// <summary>
        /// Rebuilds scanCPULevel and the markers from pendingScanAction. Costs per category are
        /// quick/full: Background 10/20, Criminal 10/20, Bank 20/40, Email 25/50, Cell 15/30 and
        /// Social 40/20. Keys of other characters match nothing and add no cost.
        /// </summary>
        void updatePendingSelections()
        {
            //convert array into animated lines
            scanCPULevel = 0;
            foreach (string ss in pendingScanAction)
            {
                if (ss == currentSelectedCharacter + "ScanQ" + getIdStringForScan(101))
                {
                    scanCPULevel += 10;
                    activateSelection(101, 1);
                }
                else if (ss == currentSelectedCharacter + "ScanF" + getIdStringForScan(101))
                {
                    scanCPULevel += 20;
                    activateSelection(101, 2);
                }
                else if (ss == currentSelectedCharacter + "ScanQ" + getIdStringForScan(102))
                {
                    scanCPULevel += 10;
                    activateSelection(102, 1);
                }
                else if (ss == currentSelectedCharacter + "ScanF" + getIdStringForScan(102))
                {
                    scanCPULevel += 20;
                    activateSelection(102, 2);
                }
                else if (ss == currentSelectedCharacter + "ScanQ" + getIdStringForScan(103))
                {
                    scanCPULevel += 20;
                    activateSelection(103, 1);
                }
                else if (ss == currentSelectedCharacter + "ScanF" + getIdStringForScan(103))
                {
                    scanCPULevel += 40;
                    activateSelection(103, 2);
                }
                else if (ss == currentSelectedCharacter + "ScanQ" + getIdStringForScan(104))
                {
                    scanCPULevel += 25;
                    activateSelection(104, 1);
                }
                else if (ss == currentSelectedCharacter + "ScanF" + getIdStringForScan(104))
                {
                    scanCPULevel += 50;
                    activateSelection(104, 2);
                }
                else if (ss == currentSelectedCharacter + "ScanQ" + getIdStringForScan(105))
                {
                    scanCPULevel += 15;
                    activateSelection(105, 1);
                }
                else if (ss == currentSelectedCharacter + "ScanF" + getIdStringForScan(105))
                {
                    scanCPULevel += 30;
                    activateSelection(105, 2);
                }
                else if (ss == currentSelectedCharacter + "ScanQ" + getIdStringForScan(106))
                {
                    scanCPULevel += 40;
                    activateSelection(106, 1);
                }

                else if (ss == currentSelectedCharacter + "ScanF" + getIdStringForScan(106))
                {
                    scanCPULevel += 20;
                    activateSelection(106, 2);
                }

            }

            // When the queue holds exactly one entry, this starts the start button loop and shows
            // the trigger prompt. That case is hit by the first queued search, and later entries
            // find them already on.
            if (pendingScanAction.Count == 1)
            {
                foreach (DisplayData dd in displayList)
                {
                    if (dd.baseImageName == "CenterStartButton")
                        dd.endFrame = 9;
                    else if (dd.baseImageName == "scanRightTrigger")
                        dd.isDisplayed = true;

                }
            }



        }

        /// <summary>
        /// Handles face buttons on the scan screen: id 1 queues a quick search, 2 a full search,
        /// and 3 cancels. Clearing displayText removes the hint or any earlier warning. The open
        /// bubble comes from scanSelectionList, and with none open a queue request is ignored apart
        /// from a blip.
        /// </summary>
        void selectSearch(int id)
        {
            displayText.Clear();
            int currentId = -1;
            //get current selection
            foreach (scanSelectionData ss in scanSelectionList)
            {
                if (ss.isSelected)
                {
                    currentId = ss.id;
                    break;
                }
            }

            bool runPlaySimpleSFXList = false;
            //Kyler is limited to just social quick
            if (currentSelectedCharacter == "Kyler" & id != 3)
            {
                // With the default character "Kyler" only a quick search on bubble 106 is
                // accepted. Any other quick or full request shows a warning text. Cancel skips
                // this branch.
                if (currentId == 106 & id == 1)
                {
                    pendingScanAction.Add(currentSelectedCharacter + "ScanQ" + getIdStringForScan(currentId));
                    runPlaySimpleSFXList = true;
                    playVoiceList.Add("TVO3");
                }
                else
                {
                    playVoiceList.Add("TVO212");
                    DisplayText dt = new DisplayText();
                    dt.addTextRaw(DisplayText.GroupTextType.TextBoxSpecial, "Sorry - You need to select Social Databases - Quick Search", Color.Yellow, new Vector2(300, 50), true, myCoreDisplayElements.myPDAFontRegular, 700);
                    dt.isDisplayed = true;
                    displayText.Add(dt);
                }
            }
            else
            {
                if (currentId != -1)
                {
                    // A search is queued only if its key is not yet saved as done. Re-queuing a
                    // finished search is refused silently, apart from the blip.
                    if (id == 1)
                    {
                        if (saveData.checkForVariable(currentSelectedCharacter + "ScanQ" + getIdStringForScan(currentId)) == false)
                        {
                            pendingScanAction.Add(currentSelectedCharacter + "ScanQ" + getIdStringForScan(currentId));
                            runPlaySimpleSFXList = true;
                        }
                    }
                    else if (id == 2)
                    {
                        if (saveData.checkForVariable(currentSelectedCharacter + "ScanF" + getIdStringForScan(currentId)) == false)
                        {
                            pendingScanAction.Add(currentSelectedCharacter + "ScanF" + getIdStringForScan(currentId));
                            runPlaySimpleSFXList = true;
                        }
                    }
                    else if (id == 3)
                    {
                        // Cancel drops both searches of the open bubble from the queue, then hides
                        // and closes it.
                        List<string> scanList = new List<string>();
                        foreach (string ss2 in pendingScanAction)
                        {
                            if (ss2 != currentSelectedCharacter + "ScanQ" + getIdStringForScan(currentId) & ss2 != currentSelectedCharacter + "ScanF" + getIdStringForScan(currentId))
                                scanList.Add(ss2);
                        }
                        pendingScanAction = scanList;
                        runPlaySimpleSFXList = false;
                        deactivateSelection(currentId);
                        foreach (scanSelectionData ss in scanSelectionList)
                        {
                            if (ss.isSelected)
                            {
                                ss.isAnimted = true;
                                ss.isReleased = true;
                                ss.isSelected = false;
                                break;
                            }
                        }
                    }
                }
            }

            // A queued search closes the bubble and refreshes markers and load. Id 3 always ends
            // here with exitToCaseManager, whether or not a bubble was open, so B leaves the scan
            // screen.
            if (runPlaySimpleSFXList)
            {
                playSimpleSFX.Add("Arcade Action 05");
                //head back with updated selection
                foreach (scanSelectionData ss in scanSelectionList)
                {
                    if (ss.isSelected)
                    {
                        ss.isAnimted = true;
                        ss.isReleased = true;
                        ss.isSelected = false;
                        break;
                    }
                }
                updatePendingSelections();
            }
            else if (id == 3)
            {
                playSimpleSFX.Add("blip1");
                transitionType = transitionTypeEnum.exitToCaseManager;
            }
            else
            {
                playSimpleSFX.Add("blip1");
            }
        }

        /// <summary>
        /// Processing version of updateColorRings, run every tick. It uses the renamed
        /// ScanCircleProcessing sprites and scanAdjusted, which adds extraCPU. A ring is shown once
        /// its threshold is passed and is not hidden again. For example, a load of 70 plus 35 at
        /// trigger level 0.7 gives 105, which shows all seven rings and counts a warning.
        /// </summary>
        void updateColorRingsProcessing()
        {
            scanAdjusted = scanCPULevel + extraCPU;
            if (scanAdjusted > 99)
            {
                if (warningCount == 0)
                    playSimpleSFX.Add("Dark hit echo");
                warningCount++;
            }


            if (scanAdjusted > 0)
            {
                foreach (DisplayData dd in displayList)
                {

                    if (dd.baseImageName == "ScanCircle")
                        dd.isDisplayed = false;

                    if (dd.baseImageName == "ScanCircleProcessing" & dd.objectId == 1 & scanAdjusted > 0)
                    {
                        dd.isDisplayed = true;
                        addToColorLoop(ref dd.myColor, 2, 255);

                    }
                    else if (dd.baseImageName == "ScanCircleProcessing" & dd.objectId == 2 & scanAdjusted > 15)
                    {
                        dd.isDisplayed = true;
                        addToColorLoop(ref dd.myColor, 2, 255);
                    }
                    else if (dd.baseImageName == "ScanCircleProcessing" & dd.objectId == 3 & scanAdjusted > 30)
                    {
                        dd.isDisplayed = true;
                        addToColorLoop(ref dd.myColor, 2, 255);
                    }
                    else if (dd.baseImageName == "ScanCircleProcessing" & dd.objectId == 4 & scanAdjusted > 50)
                    {
                        dd.isDisplayed = true;
                        addToColorLoop(ref dd.myColor, 2, 255);
                    }
                    else if (dd.baseImageName == "ScanCircleProcessing" & dd.objectId == 5 & scanAdjusted > 65)
                    {
                        dd.isDisplayed = true;
                        addToColorLoop(ref dd.myColor, 2, 255);
                    }
                    else if (dd.baseImageName == "ScanCircleProcessing" & dd.objectId == 6 & scanAdjusted > 80)
                    {
                        dd.isDisplayed = true;
                        addToColorLoop(ref dd.myColor, 2, 155);
                    }
                    else if (dd.baseImageName == "ScanCircleProcessing" & dd.objectId == 7 & scanAdjusted > 90)
                    {
                        dd.isDisplayed = true;
                        addToColorLoop(ref dd.myColor, 2, 55);
                    }

                }
            }
        }

        /// <summary>
        /// Shows ring n only while scanCPULevel passes its threshold: above 0, 15, 30, 50, 65, 80
        /// and 90 for rings 1 to 7. It is run every frame in waitingScan, so the shown rings pulse
        /// through addToColorLoop, and rings 6 and 7 turn red. For example, a level of 45 shows
        /// rings 1 to 3.
        /// </summary>
        void updateColorRings()
        {
            if (scanCPULevel > 0)
            {
                foreach (DisplayData dd in displayList)
                {

                    if (dd.baseImageName == "ScanCircle")
                        dd.isDisplayed = false;
                    if (dd.baseImageName == "ScanCircle" & dd.objectId == 1 & scanCPULevel > 0)
                    {
                        dd.isDisplayed = true;
                        addToColorLoop(ref dd.myColor, 2, 255);

                    }
                    else if (dd.baseImageName == "ScanCircle" & dd.objectId == 2 & scanCPULevel > 15)
                    {
                        dd.isDisplayed = true;
                        addToColorLoop(ref dd.myColor, 2, 255);
                    }
                    else if (dd.baseImageName == "ScanCircle" & dd.objectId == 3 & scanCPULevel > 30)
                    {
                        dd.isDisplayed = true;
                        addToColorLoop(ref dd.myColor, 2, 255);
                    }
                    else if (dd.baseImageName == "ScanCircle" & dd.objectId == 4 & scanCPULevel > 50)
                    {
                        dd.isDisplayed = true;
                        addToColorLoop(ref dd.myColor, 2, 255);
                    }
                    else if (dd.baseImageName == "ScanCircle" & dd.objectId == 5 & scanCPULevel > 65)
                    {
                        dd.isDisplayed = true;
                        addToColorLoop(ref dd.myColor, 2, 255);
                    }
                    else if (dd.baseImageName == "ScanCircle" & dd.objectId == 6 & scanCPULevel > 80)
                    {
                        dd.isDisplayed = true;
                        addToColorLoop(ref dd.myColor, 2, 155);
                    }
                    else if (dd.baseImageName == "ScanCircle" & dd.objectId == 7 & scanCPULevel > 90)
                    {
                        dd.isDisplayed = true;
                        addToColorLoop(ref dd.myColor, 2, 55);
                    }
                }
            }
        }

        public void submitJob()
        {
            // Switches the scan screen to its submitted look. It must run after
            // generateNewJobNumber, because the "Submitting..." text reads
            // mySearchResults.jobNumber.
            rightTriggerProcessStart.isDisplayed = false;
            //give tag
            processText = new DisplayText();
            processText.addTextRaw(DisplayText.GroupTextType.TextBoxSpecial, "Submitting..." + mySearchResults.jobNumber, Color.White, new Vector2(515, 170), true, myCoreDisplayElements.myPDAFontRegular, 700);
            processText.isDisplayed = true;
            displayText.Add(processText);

            foreach (scanSelectionData sd in scanSelectionList)
                if (sd.isSelected)
                    sd.isSelected = false;

            DisplayData d = new DisplayData();
            //show timer
            d = addDisplayStaticObject("TimerLine", new Vector2(253 + 220, 150), 0.72f, 1f, 1, "pScanXbox");
            // The timer line is drawn through overRidRectable, so its width follows scaleWidth.
            d.isDisplayed = true;
            displayList.Add(d);

            d = addDisplayStaticObject("TimerTextPlate", new Vector2(253 + 220, 150), 0.71f, 1f, 1, "pScanXbox");
            d.isDisplayed = true;
            displayList.Add(d);

            // The needle pivots on 64,64 at screen centre and starts at rotationMin. The caller
            // shows it after submitJob returns.
            scanGauge = addDisplayStaticObject("scanGuage", new Vector2(640, 360), 0.651f, 1.17f, 1, "pScanXbox");
            scanGauge.origin = new Vector2(64, 64);
            scanGauge.rotation = rotationMin;
            scanGauge.isDisplayed = false;
            displayList.Add(scanGauge);

            playSimpleSFX.Add("FAX MACHINE TONES");


            float ringRotation = 0;
            // Renaming the rings takes them out of updateColorRings and deactivateSelection, and
            // only processing code touches them from then on. Each ring in list order starts a
            // quarter of π further round (0, π/4, ... 3π/2), so they spin out of step.
            foreach (DisplayData dd in displayList)
            {
                if (dd.baseImageName == "QuickComplete" | dd.baseImageName == "FullComplete")
                    dd.isDisplayed = false;
                if (dd.baseImageName == "ScanCircle")
                {
                    dd.baseImageName = "ScanCircleProcessing";
                    dd.rotation = ringRotation;
                    ringRotation += ((float)Math.PI / 4);
                }
            }
        }

        /// <summary>
        /// Formats the ETA for the current queue as scanCPULevel × 5 × reduction minutes, and
        /// stores the truncated minutes in lastMinutes. For example, a level of 50 with reduction
        /// 0.4 gives 100 minutes, "1 hour 40 minutes". A level of 130 with reduction 1 gives 650
        /// minutes, "10 hours 50 min.", because 10 or more hours uses the short form.
        /// </summary>
        string getTime(float reduction)
        {
            double minutesProcess = scanCPULevel * 5;

            minutesProcess = minutesProcess * reduction;

            // The cast applies before the division, so this is whole-hour integer division.
            int hourCount = (int)minutesProcess / 60;
            int addedMinutes = (int)minutesProcess - (hourCount * 60);
            lastMinutes = addedMinutes + (hourCount * 60);
            if (hourCount == 0)
                return addedMinutes.ToString() + " minutes";
            else if (addedMinutes == 0)
            {
                if (hourCount == 1)
                    return hourCount.ToString() + " hour";
                else
                    return hourCount.ToString() + " hours";
            }
            else
            {
                if (hourCount == 1)
                    return hourCount.ToString() + " hour " + addedMinutes.ToString() + " minutes";
                else
                    if (hourCount > 9)
                    return hourCount.ToString() + " hours " + addedMinutes.ToString() + " min.";
                else
                    return hourCount.ToString() + " hours " + addedMinutes.ToString() + " minutes";
            }
        }

        /// <summary>
        /// Formats lastMinutes. Unlike getTime, it always uses the plural "hours".
        /// </summary>
        string getTimeComplete()
        {
            // For example, 100 minutes gives "1 hours 40 minutes" and 120 minutes gives "2 hours".
            int hourCount = lastMinutes / 60;
            int addedMinutes = lastMinutes - (hourCount * 60);
            if (hourCount == 0)
                return addedMinutes.ToString() + " minutes";
            else if (addedMinutes == 0)
                return hourCount.ToString() + " hours";
            else
                return hourCount.ToString() + " hours " + addedMinutes.ToString() + " minutes";
        }

        /// <summary>
        /// Projects the average trigger level for the whole run: recorded samples, plus the current
        /// level for every tick not yet recorded, divided by 150. For example, 50 samples of 0.2
        /// (sum 10) with the trigger now at 0.6 give (10 + 100 × 0.6) / 150 ≈ 0.47, so the ETA
        /// shows about 53% of the full time.
        /// </summary>
        void updateCPUCostTime()
        {
            cpuOffest = 0;
            foreach (processData pd in processDataList)
            {
                cpuOffest += pd.addCpu;
            }

            cpuOffest += (maxProgressCount - processDataList.Count) * rotationProgress;
            cpuOffest = cpuOffest / maxProgressCount;


            extraCPU = (int)Math.Round(rotationProgress * 50);

            processText.updateText("ETA = " + getTime(1 - cpuOffest));
        }

        void updateProcessing()
        {
            // Runs once per processing tick. It records the current trigger level as a sample, and
            // recomputes the ETA only when the level changed since the last tick.
            processDataTemp = new processData();
            processDataTemp.counterid = processCounter;
            processDataTemp.addCpu = rotationProgress;
            processDataList.Add(processDataTemp);

            if (lastRotationValue != rotationProgress)
            {
                updateCPUCostTime();
            }

            //slowly rotate
            float spinStep = 0.2f;
            // The rings spin 0.2 radians per tick, plus 0.25 above level 0.1, 0.5 above 0.5 and 1
            // above 0.9.
            if (rotationProgress > 0.9f)
                spinStep += 1f;
            else if (rotationProgress > 0.5f)
                spinStep += 0.5f;
            else if (rotationProgress > 0.1f)
                spinStep += 0.25f;

            // At tick 20 the ETA is replaced by the unreduced time, which also resets lastMinutes
            // to the full figure until the trigger level next changes.
            if (processCounter == 20)
            {
                playSimpleSFX.Add("whoosh-fluttered-2");
                processText.updateText("ETA = " + getTime(1));
            }
            else if (processCounter == 40)
                playSimpleSFX.Add("whoosh-fluttered-2");

            foreach (DisplayData dd in displayList)
                if (dd.baseImageName == "ScanCircleProcessing" & dd.isDisplayed == true)
                {
                    dd.rotation += spinStep;
                }

            lastRotationValue = rotationProgress;
        }

        #endregion

        #region Update and Draw
        /// <summary>
        /// Runs the intro steps, then the overlay fade, then one step of the state machine. Because
        /// the fade is stepped before the switch, a state that starts a fade sees its first step
        /// only on the next frame.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            if (isActive)
            {
                trainingUpdates(gameTime);
                //Fade-in and out control
                if (isTransition)
                {
                    if (transition == 1)
                    {
                        // Revealing takes 60 frames from opaque (see subtractColor). An evidence
                        // browser that has just loaded with no page yet then slides page 1 in
                        // automatically.
                        subtractColor(ref Colori, 4);
                        if (Colori.A < 6)
                        {
                            Colori = new Color(0, 0, 0, 0);
                            isTransition = false;
                            if (transitionType == transitionTypeEnum.evidenceMenu && currentEvidenceOrder == 0)
                                transitionType = transitionTypeEnum.evidenceMoveLeft;
                        }
                    }
                    else if (transition == 2)
                    {
                        // Covering takes 64 frames. When the evidence browser was requested, it is
                        // built only once the screen is fully covered.
                        addToColor(ref Colori, 4);

                        if (Colori.A > 253)
                        {
                            Colori = new Color(255, 255, 255, 255);
                            isTransition = false;
                            if (transitionType == transitionTypeEnum.fadeOutEvidence)
                                transitionType = transitionTypeEnum.evidenceFadeIn;
                        }
                    }
                }

                //state machine
                switch (transitionType)
                {
                    #region Evidence Control
                    // Builds the browser while the screen is covered, then reveals it. The fade-in
                    // handler then starts the first slide.
                    case transitionTypeEnum.evidenceFadeIn:
                        loadEvidence();
                        transitionType = transitionTypeEnum.evidenceMenu;
                        transition = 1;
                        isTransition = true;
                        break;

                    // The overlay is already clear here, so this fade ends on the next frame and
                    // only clears isTransition.
                    case transitionTypeEnum.evidenceMoveRight:
                        evidenceMoveControl(false);
                        transitionType = transitionTypeEnum.evidenceMoving;
                        progressB = 0;
                        transition = 1;
                        isTransition = true;
                        break;

                    case transitionTypeEnum.evidenceMoveLeft:
                        evidenceMoveControl(true);
                        transitionType = transitionTypeEnum.evidenceMoving;
                        progressB = 0;
                        transition = 1;
                        isTransition = true;
                        break;

                    // Slides every prepared element over one second, then hands control back to
                    // evidenceMenu.
                    case transitionTypeEnum.evidenceMoving:
                        progressB += gameTime.ElapsedGameTime.TotalMilliseconds / messageTimeSlower.TotalMilliseconds;
                        foreach (MoveObjectData m in moveObjectList)
                        {
                            if (m.isGraphic)
                                m.d.position = Vector2.SmoothStep(m.currentPosition, m.targetPosition, (float)progressB);
                            else
                                m.t.position = Vector2.SmoothStep(m.currentPosition, m.targetPosition, (float)progressB);

                            if (m.fadeOut & m.isGraphic)
                                subtractColor(ref m.d.myColor, 7);
                            else if (m.fadeIn & m.isGraphic)
                                addToColor(ref m.d.myColor, 3);
                        }

                        if (progressB > 1)
                            transitionType = transitionTypeEnum.evidenceMenu;
                        break;

                    case transitionTypeEnum.evidenceMenu:
                        // Right and left change pages within 1..maxOrderId, A starts a page's
                        // conversation if it has one, and B returns to the hub.
                        if (myGamePad.anyDirection == GamePadControl.direction.E)
                        {
                            if (currentEvidenceOrder < maxOrderId)
                            {
                                transitionType = transitionTypeEnum.evidenceMoveRight;
                            }
                        }
                        else if (myGamePad.anyDirection == GamePadControl.direction.W)
                        {
                            if (currentEvidenceOrder > 1)
                            {
                                transitionType = transitionTypeEnum.evidenceMoveLeft;
                            }
                        }
                        else if (myGamePad.padAPressed)
                        {
                            if (checkValidUnlock())
                            {
                                isTransition = true;
                                transition = 2;
                                transitionType = transitionTypeEnum.evidenceToConversation;
                            }
                        }
                        else if (myGamePad.padBPressed)
                        {
                            transitionType = transitionTypeEnum.evidenceFadeToCase;
                        }
                        break;
                    #endregion

                    #region Map startup and evidence startup
                    // Starts covering the screen, and the startUp state rebuilds the hub with
                    // startCaseManager.
                    case transitionTypeEnum.evidenceFadeToCase:
                        isTransition = true;
                        transition = 2;
                        transitionType = transitionTypeEnum.startUp;
                        break;
                    // startCaseManager switches the state to waiting or fadeOutStopWork, so it
                    // runs once.
                    case transitionTypeEnum.startUp:
                        startCaseManager();
                        break;

                    case transitionTypeEnum.startupScan:
                        startScan();
                        transition = 1;
                        isTransition = true;
                        transitionType = transitionTypeEnum.waitingScan;
                        break;

                    // Stays here raising isConversationExit until the owner changes screens or
                    // calls startCaseManager.
                    case transitionTypeEnum.evidenceToConversation:
                        isConversationExit = true;
                        break;
                    #endregion

                    #region idle state case management
                    // Hub input. With the cursor shown, the cursor moves and hotspots are
                    // hit-tested. A on an open target stores the person and then either fades into
                    // the scan screen or raises isInterviewExit, depending on the chosen option. Y
                    // raises isLocationExit once travel is shown. X with the evidence button shown
                    // fades to the browser. B with stop-work shown leads to the stop-work exit.
                    case transitionTypeEnum.waiting:
                        if (cursor.isDisplayed)
                        {
                            cursorMove(myGamePad);
                            checkScreenLocation();
                            if (myGamePad.padAPressed & currentTargetSelected != targetSelectEnum.None)
                            {
                                //targetA, targetB, targetC
                                if (currentTargetSelected == targetSelectEnum.TargetA)
                                    currentPerson = "Moore";
                                else if (currentTargetSelected == targetSelectEnum.TargetB)
                                    currentPerson = "Williams";
                                else
                                    currentPerson = "Holly";

                                if (searchTypeSelected == searchTypeSelectedEnum.search)
                                {

                                    isTransition = true;
                                    transition = 2;
                                    transitionType = transitionTypeEnum.startupScan;
                                }
                                else if (searchTypeSelected == searchTypeSelectedEnum.interview)
                                {
                                    isInterviewExit = true;
                                }
                            }
                            else if (myGamePad.padYPressed & travelDisplay.isDisplayed)
                            {
                                isLocationExit = true;
                            }
                        }

                        // Animation frames advance once per 50 ms tick, independent of frame rate.
                        progressA += gameTime.ElapsedGameTime.TotalMilliseconds / messageTimeSpan.TotalMilliseconds;

                        if (progressA > 1)
                        {
                            progressA = 0;
                            updateAnimationCounters();
                        }



                        if (evidenceButton.isDisplayed & myGamePad.padXPressed)
                        {
                            isTransition = true;
                            transition = 2;
                            transitionType = transitionTypeEnum.fadeOutEvidence;
                        }
                        else if (stopWorkButton.isDisplayed & myGamePad.padBPressed)
                        {
                            // Queues the "Blank" voice name before leaving.
                            playVoiceList.Add("Blank");
                            isTransition = true;
                            transition = 1;
                            transitionType = transitionTypeEnum.fadeOutStopWork;
                        }

                        break;
                    #endregion

                    #region scan Machine



                    // Scan selection, run every frame: pulse the rings, update the open bubble,
                    // then read one action in priority order. A queues quick, Y queues full and B
                    // cancels and leaves. A right trigger above 0.2 with a non-empty queue submits
                    // the job.
                    case transitionTypeEnum.waitingScan:
                        progressA += gameTime.ElapsedGameTime.TotalMilliseconds / messageTimeSpan.TotalMilliseconds;

                        if (progressA > 1)
                        {
                            progressA = 0;
                            updateAnimationCounters();
                        }

                        updateColorRings();
                        //check for selected bubble on joystick
                        checkScanSelection(gameTime);
                        //if character selected = kyler - only allow social quick search
                        if(myGamePad.padAPressed)
                            selectSearch(1);
                        else if(myGamePad.padYPressed)
                            selectSearch(2);
                        else if(myGamePad.padBPressed)
                            selectSearch(3);
                        else if (myGamePad.rightTrigger > 0.2f & pendingScanAction.Count > 0)
                        {
                            // The voice prompt plays only in the reduced layout.
                            if (!saveData.checkForVariable("MooreActive"))
                                playVoiceList.Add("TVO31");

                            playSimpleSFX.Add("Arcade Beep 04");
                            transitionType = transitionTypeEnum.scanSubmitJob;
                            // A new job number must exist before submitJob builds the
                            // "Submitting..." text.
                            mySearchResults.generateNewJobNumber();


                            submitJob();
                            // The timer line restarts from zero width, and the needle becomes
                            // visible.
                            scaleWidth = 0;
                            scanGauge.isDisplayed = true;
                        }
                        break;

                    case transitionTypeEnum.scanSubmitJob:
                        // Grows the timer line by 1.2 pixels per frame while dimming the
                        // processing rings. After 250 frames the width passes 300 and processing
                        // starts with fresh counters and the FasterCPU prompt.
                        scaleWidth += 1.2f;
                        progressA += gameTime.ElapsedGameTime.TotalMilliseconds / messageTimeSpan.TotalMilliseconds;
                        foreach (DisplayData dd in displayList)
                            if (dd.baseImageName == "ScanCircleProcessing" & dd.isDisplayed == true)
                                subtractColor(ref dd.myColor, 5);

                        if (progressA > 1)
                        {
                            progressA = 0;
                            updateAnimationCounters();

                        }
                        if (scaleWidth > 300)
                        {
                            warningCount = 0;
                            processCounter = 0;
                            progressA = 0;
                            playSimpleSFX.Add("Arcade Action 05");
                            playSimpleSFX.Add("whoosh-swirling-maelstrom");
                            processText.updateText("Estimating time....");
                            transitionType = transitionTypeEnum.scanProcessing;
                            //addCpuIconDraw
                            DisplayData d = addDisplayStaticObject("FasterCPU", new Vector2(550, 550), 0.68f, 1, 1, "pScanXbox");
                            d.isDisplayed = true;
                            displayList.Add(d);
                        }
                        break;
                    case transitionTypeEnum.scanProcessing:

                        // After more than 15 overloaded ticks, the scan is abandoned for the help
                        // conversation and 240 is passed to saveData.addTime.
                        if (warningCount > 15)
                        {
                            saveData.newMusic = "Blank";
                            isConversationExit = true;
                            conversationName = "HelpDeskNew";
                            conversationId = 1;
                            saveData.addTime(240);
                        }

                        // Trigger depth sets how fast the push builds: +0.001 per frame below
                        // 0.25, +0.0025 below 0.55, +0.005 below 0.85 and +0.01 otherwise. At full
                        // trigger the level reaches 1 in 100 frames. The vibration follows the
                        // level. Releasing the trigger lowers it by 0.01 per frame.
                        if (myGamePad.rightTrigger > 0)
                        {
                            if (myGamePad.rightTrigger < 0.25)
                                rotationProgress += 0.001f;
                            else if (myGamePad.rightTrigger < 0.55)
                                rotationProgress += 0.0025f;
                            else if (myGamePad.rightTrigger < 0.85)
                                rotationProgress += 0.005f;
                            else
                                rotationProgress += 0.01f;

                            if (rotationProgress > 1)
                                rotationProgress = 1;


                            myGamePad.turnOnVibrate();
                            myGamePad.vibrateA = rotationProgress;
                        }
                        else
                        {
                            rotationProgress -= 0.01f;
                            if (rotationProgress < 0)
                                rotationProgress = 0;

                        }

                        // The needle follows the push level across its half-turn range.
                        scanGauge.rotation = MathHelper.SmoothStep(rotationMin, rotationMax, rotationProgress);

                        progressA += gameTime.ElapsedGameTime.TotalMilliseconds / messageTimeSpan.TotalMilliseconds;
                        // Each 50 ms tick advances the scan by one count and refreshes the
                        // samples, the ETA, the ring spin and the ring display.
                        if (progressA > 1)
                        {
                            processCounter++;
                            progressA = 0;
                            updateAnimationCounters();
                            updateProcessing();
                            updateColorRingsProcessing();
                        }

                        // After 151 ticks the minutes in lastMinutes are added to the save time
                        // and the first result is shown.
                        if (processCounter > maxProgressCount)
                        {
                            playSimpleSFX.Add("Arcade Action 05");
                            processText.updateText("Complete");
                            transitionType = transitionTypeEnum.scanFinished;
                            pendingPlayVideoId = 247;
                            saveData.addTime(lastMinutes);
                            addNextScanResults();
                        }

                        break;

                    case transitionTypeEnum.scanFinished:

                        // ScanNext appears and A moves to the next result only after the main text
                        // has finished drawing.
                        if (isTextFinished)
                        {
                            pressNextDisplay.isDisplayed = true;
                        }

                        if (isTextFinished)
                        {
                            if (myGamePad.padAPressed)
                            {                              
                                addNextScanResults();
                            }
                        }

                        break;
                    #endregion

                    #region back exit
                    // Covers the screen and hands over to startUp, which rebuilds the hub.
                    case transitionTypeEnum.exitToCaseManager:
                        isTransition = true;
                        transition = 2;
                        transitionType = transitionTypeEnum.startUp;
                        break;

                    // Stays here raising the exit to the "gameLoop" conversation until the owner
                    // responds.
                    case transitionTypeEnum.fadeOutStopWork:
                        isConversationExit = true;
                        conversationName = "gameLoop";
                        conversationId = 1;
                        break;
                        #endregion
                }
            }
            base.Update(gameTime);
        }

        /// <summary>
        /// Returns the sprite's source rectangle cut to scaleWidth, so TimerLine shows its left
        /// scaleWidth pixels. The clamp changes the field for later frames, not the rectangle
        /// already built.
        /// </summary>
        Rectangle overRidRectable(string textureName, string baseName, int currentFrame)
        {
            Rectangle r = myCoreDisplayElements.spriteRDM.getSpriteRectangle(textureName, baseName, currentFrame);
            r.Width = (int)scaleWidth;

            if (scaleWidth > 335)
                scaleWidth = 334;
            return r;
        }

        public override void Draw(GameTime gameTime)
        {
            if (isActive)
            {
                // With FrontToBack sorting, larger depths draw later and so appear on top. The
                // overlay at 0.99 therefore covers the text (about 0.90) and the frame (0.95).
                spriteBatch.Begin(SpriteSortMode.FrontToBack,BlendState.AlphaBlend);
                spriteBatch.Draw(dummyTexture, dummyRectangle, dummyRectangle, Colori, 0.0f, Vector2.Zero, SpriteEffects.None, 0.99f);

                foreach (DisplayData d in displayList)
                {
                    if (d.isDisplayed)
                    {
                        if (d.baseImageName == "TimerLine")
                            spriteBatch.Draw(myCoreDisplayElements.getTexture(d.textureName),
                            d.position,
                            overRidRectable(d.textureName, d.baseImageName, d.currentFrame),
                            d.myColor,
                            d.rotation,
                            d.origin,
                            d.scale,
                            d.spriteEffect,
                            d.depth);
                        else
                            spriteBatch.Draw(myCoreDisplayElements.getTexture(d.textureName),
                                d.position,
                                myCoreDisplayElements.spriteRDM.getSpriteRectangle(d.textureName, d.baseImageName, d.currentFrame),
                                d.myColor,
                                d.rotation,
                                d.origin,
                                d.scale,
                                d.spriteEffect,
                                d.depth);
                    }
                }


                // Each text is drawn in its colour at depth 0.904, with a black copy 2 pixels down
                // and right at 0.902 beneath it as a shadow. The loop stops at the first text that
                // has not finished drawing, so texts reveal in list order. Finishing the text with
                // id 2 sets isTextFinished.
                foreach (DisplayText dt in displayText)
                {
                    if (dt.isDisplayed)
                    {
                        tempPosition = dt.position;
                        spriteBatch.DrawString(dt.myFont, dt.getText(), dt.position, dt.color, 0.0f, Vector2.Zero, 1.0f, SpriteEffects.None, 0.904f);
                        tempPosition.X += 2;
                        tempPosition.Y += 2;
                        spriteBatch.DrawString(dt.myFont, dt.getText(), tempPosition, Color.Black, 0.0f, Vector2.Zero, 1.0f, SpriteEffects.None, 0.902f);
                        tempPosition.X -= 3;
                        tempPosition.Y -= 3;
                        if (!dt.isFinishedDrawing)
                        {
                            break;
                        }
                        else if (dt.isFinishedDrawing & dt.id == 2)
                            isTextFinished = true;
                    }
                }

                spriteBatch.End();
            }
            base.Draw(gameTime);
        }
        #endregion
    }
}
