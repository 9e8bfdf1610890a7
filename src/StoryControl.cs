/*
 * Runs a branching story one frame at a time. updateStory reads the gamepad, video status and
 * voice state and moves the current scene on according to its sceneType, and drawText renders the
 * scene's text and up to five choices. Scenes come from chapter files that loadNewChapter loads
 * through FileIO and loadNextStory searches by sceneId; some chapter names start the driving,
 * navigation, case-manager, maze or to-do components instead. While a component runs, updateStory
 * polls its isActive flag each frame and picks the next chapter when it drops. Story flags, clock
 * and location live in saveData, which choices write and conditions read; sounds, voices and the
 * next video are left in public fields for the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Bureau.Helpers;
using Bureau.Data;

namespace Bureau
{
    /// <summary>
    /// Runs the story as a per-frame state machine. It keeps the current chapter and scene, the
    /// on-screen dialogue and up to five answer choices. It hands off to the driving, navigation,
    /// case-manager, interview, to-do and maze components and takes control back when their
    /// isActive flag drops.
    /// Sound, voice and video requests are queued in public fields for the caller to play.
    /// </summary>
    public class StoryControl
    {
        #region Fields

        /// <summary>
        /// The loaded chapter whose myStoryList loadNextStory searches by sceneId. Each loadData
        /// call in loadNewChapter replaces it, and updateLoadText and updateDialogueText edit its
        /// scene 2 choices in place, so those edits last only until the next chapter loads.
        /// </summary>
        private SampleData currentChapter = new SampleData();
        
        /// <summary>
        /// The scene being played. updateStory checks its chapter first and its sceneType second.
        /// Component branches of loadNewChapter rewrite only its chapter string so updateStory
        /// knows which isActive flag to poll, and the start menu rewrites only its sceneId to move
        /// between menu states without loading scenes.
        /// </summary>
        public StoryData currentStory = new StoryData();
        /// <summary>
        /// Names of sound effects queued by this class for the caller to play; entries are only
        /// ever added here, never removed.
        /// </summary>
        public List<string> playSimpleSFX = new List<string>();
        /// <summary>
        /// Voice cue keys queued by addText, each made of the chapter name followed by the scene
        /// id, so scene 12 of a chapter named "Intro" would queue "Intro12".
        /// </summary>
        public List<string> playVoiceList = new List<string>();

        /// <summary>
        /// Loads a chapter by name into the SampleData that becomes currentChapter.
        /// </summary>
        private FileIO myFileIO = new FileIO();

        /// <summary>
        /// State of the maze mini-game. loadNewChapter starts one of four layouts and sets
        /// isActive, then updateStory routes input through mazeControl until isActive drops;
        /// loadNextStory also reads its current mazeId, and drawText shows its message text.
        /// </summary>
        public MazeData mazeData = new MazeData();
        //[TimeSpan Measure]
        private DateTime startTime = new DateTime();
        /// <summary>
        /// Elapsed time since startTime, used only while timerText is set.
        /// </summary>
        private TimeSpan ts = new TimeSpan();
        /// <summary>
        /// Whole seconds elapsed, floored, so timeTextDisplay is rebuilt only when the whole number
        /// changes. addText also prints this value into two corn maze result scenes.
        /// </summary>
        private double seconds = 0f;
        private string timeTextDisplay = "";

        /// <summary>
        /// Read by the caller to allow pausing. loadNewChapter sets it back to true on every call,
        /// and every branch that hands control to a component or the to-do app clears it again.
        /// </summary>
        public bool canPause = true;

        /// <summary>
        /// Body text of the current scene, revealed gradually by advanceDisplayBuilderText as it is
        /// drawn. Its isFinishedDrawing flag gates the first choice in drawText and the A-button
        /// advance in checkTextIsComplete.
        /// </summary>
        private DisplayText myDisplayText = new DisplayText();
        /// <summary>
        /// One text builder per choice slot, ids 1 to 5. addQuestionText replaces all five with new
        /// objects on each call, so text from an earlier scene's choices cannot carry over.
        /// </summary>
        private DisplayText myDisplayQuestion1 = new DisplayText();
        private DisplayText myDisplayQuestion2 = new DisplayText();
        private DisplayText myDisplayQuestion3 = new DisplayText();
        private DisplayText myDisplayQuestion4 = new DisplayText();
        private DisplayText myDisplayQuestion5 = new DisplayText();

        /// <summary>
        /// Top-left of each choice. addQuestionText stacks them at X 290 below the body text, 27
        /// pixels per line, and updateTextPosition then slides the selected one toward X 250 and
        /// the rest back toward 290.
        /// </summary>
        private Vector2 QuestionPosition1 = Vector2.Zero;
        private Vector2 QuestionPosition2 = Vector2.Zero;
        private Vector2 QuestionPosition3 = Vector2.Zero;
        private Vector2 QuestionPosition4 = Vector2.Zero;
        private Vector2 QuestionPosition5 = Vector2.Zero;

        /// <summary>
        /// All white except the highlighted choice, which updateQuestionSelected sets to
        /// questionSelectColor on every dialogue frame.
        /// </summary>
        private Color question1Color = Color.White;
        private Color question2Color = Color.White;
        private Color question3Color = Color.White;
        private Color question4Color = Color.White;
        private Color question5Color = Color.White;

        /// <summary>
        /// True when the choice with that id passed its flag condition in addQuestionText; drawText
        /// skips any slot whose flag is false.
        /// </summary>
        private bool isQuestion1 = false;
        private bool isQuestion2 = false;
        private bool isQuestion3 = false;
        private bool isQuestion4 = false;
        private bool isQuestion5 = false;

        /// <summary>
        /// When set, drawText shows the seconds counter at the top right and updateStory keeps it
        /// current.
        /// </summary>
        private bool timerText = false;

        /// <summary>
        /// Count of visible choices, the upper clamp for currentSelection. It is -1 until
        /// addQuestionText first runs.
        /// </summary>
        private int totalQuestions = -1;
        private int mainTextLines = 0;

        /// <summary>
        /// Gate what drawText shows. addText sets them for each new scene, and updateStory raises
        /// showDisplayText again every frame for scene types that display text.
        /// </summary>
        private bool showDisplayText = false;
        private bool showQuestionText = false;
        /// <summary>
        /// 1-based id of the highlighted choice, matched against QuestionData.id. The stick code
        /// keeps it between 1 and totalQuestions, and it goes back to 1 after a choice is confirmed
        /// and on most chapter loads.
        /// </summary>
        private int currentSelection = 1;
        /// <summary>
        /// Minutes of story time waiting to be applied. addTimeDelayed adds to it and the next
        /// updateStory passes the whole sum to saveData.addTime and zeroes it.
        /// </summary>
        private int timeDelayed = 0;
        private int timeDelayedCounter = 10;

        /// <summary>
        /// Top-left of the body text; drawText also draws a black copy offset by (2, 2) as a drop
        /// shadow.
        /// </summary>
        private Vector2 textPosition = new Vector2(250f, 500f);

        /// <summary>
        /// Supplies the fonts that every DrawString call and text builder in this class uses.
        /// </summary>
        public CoreDisplayElements myCoreDisplayElements = new CoreDisplayElements();

        /// <summary>
        /// Not created here, so it must be assigned before any branch that starts a drive or reads
        /// its isActive, nextChapter or saveData.
        /// </summary>
        public DrivingGameComponent DriveGC;

        public ToDoApp myToDoApp = new ToDoApp();
        /// <summary>
        /// Also assigned from outside. Its isActive, exit flags and pendingPlayVideoId are polled
        /// each frame while the chapter is "caseManager".
        /// </summary>
        public CaseManagerGameComponent caseManagergc;
        public NavDataClasses.NavDataControl myNavDataControl = new NavDataClasses.NavDataControl();

        /// <summary>
        /// Latches the one-time setup of the to-do app so updateTaskList and turnOn run only on the
        /// first frame of a PDA scene; it is cleared when the app switches itself off.
        /// </summary>
        public bool startPDA = false;

        /// <summary>
        /// Repeat delay for stick navigation. Each frame adds elapsed milliseconds divided by 170,
        /// and a move is taken only once the sum passes 1, after which it drops to 0. At 60 frames
        /// per second about 16.7 ms is added as 0.098 per frame, so a held stick steps roughly
        /// every 11 frames. Starting at 1 lets the first push count after one frame.
        /// </summary>
        private Color questionSelectColor = Color.Yellow;
        private double joyProgress = 1f;
        private TimeSpan joyTimeSpan = TimeSpan.FromMilliseconds(170f);
        /// <summary>
        /// Interview selection component, assigned from outside; the case-manager branch of
        /// updateStory starts it and checks its isActive.
        /// </summary>
        public interviewSelectGC interviewSGC;

        /// <summary>
        /// Flags, clock, location, music request and save position of the current run; nearly every
        /// branching decision here reads or writes it.
        /// </summary>
        public SaveData saveData = new SaveData();
        /// <summary>
        /// Enables the autosave in loadNewChapter and doSave and the save-load flow of menu scene
        /// 2.
        /// </summary>
        public bool canSaveData = false;

        /// <summary>
        /// Save slot to load, copied from saveDataMaster.lastSavedId in menu scene 2. The later
        /// branches of scene 2 only act once it reads -1.
        /// </summary>
        public int pendingLoadLevel = -1;
        /// <summary>
        /// Video the caller should play next, or -1 for none. Several start-menu steps wait for it
        /// to read -1 again before moving on, and 999 and 45 are set before components start.
        /// </summary>
        public int pendingPlayVideoId = -1;

        /// <summary>
        /// lookForPlayer asks the caller to find the controlling player and foundPlayer carries the
        /// answer; menu scene 1 waits for foundPlayer together with checkedForTrialMode.
        /// </summary>
        public PlayerIndex myPlayer;
        public bool foundPlayer = false;
        public bool lookForPlayer = false;

        /// <summary>
        /// Starts true. In trial mode one chapter loads a trial variant, the story stops at the
        /// post-hotel chapter by returning to the start menu, and menu scene 2 routes to the trial
        /// menu.
        /// </summary>
        public bool isTrialMode = true;
        public bool checkedForTrialMode = false;

        /// <summary>
        /// Raised once a player is found, either in menu scene 1 or on a later specialConditions
        /// call.
        /// </summary>
        public bool useStorage = false;
        public bool saveMasterLoaded = false;

        /// <summary>
        /// Holds the save slot list, the last used slot and the vibration, skip-animation and
        /// fast-text options.
        /// </summary>
        public SaveDataMaster saveDataMaster = new SaveDataMaster();
        /// <summary>
        /// Requests for the caller: load saved data, quit, buy the game and return to the start
        /// menu. loadStartMenu is cleared at the top of the next updateStory, so it is raised for
        /// only the gap between two updates.
        /// </summary>
        public bool pendingDataLoad = false;
        public bool dataLoaded = false;
        public bool quitGame = false;
        public bool purchaseGame = false;
        public bool wasInTrialMode = false;
        public bool loadStartMenu = false;

        public bool isGameOver = false;

        /// <summary>
        /// Scene id of the most recent confirmed choice or chapter jump.
        /// </summary>
        private int currentLocationId = -1;
        /// <summary>
        /// Set by addResumeData so the next loadNewChapter skips its autosave once and clears the
        /// flag.
        /// </summary>
        private bool isResumeData = false;

        /// <summary>
        /// Whether the last loadNextStory found the requested scene; a miss sends it to the
        /// chapter's pass-through scene.
        /// </summary>
        private bool findStory = false;
        /// <summary>
        /// Choices whose flag condition failed in the last addQuestionText call; subtracted from
        /// the list size to get totalQuestions.
        /// </summary>
        private int hiddenQuestions = 0;

        /// <summary>
        /// Target scene chosen by checkCondition; 0 when no conditional choice passes.
        /// </summary>
        int sceneId = -1;
        /// <summary>
        /// Target scene found by the video checks and the id of the choice that matched, kept so
        /// that choice's flags are added before the jump.
        /// </summary>
        int videoControlReturnId = -1;
        int videoControlQuestionId = -1;
        /// <summary>
        /// Makes menu scene 2 request the saved-slot load only once; later frames of scene 2 go
        /// straight to picking the next menu state. Nothing in this class sets it back.
        /// </summary>
        private bool doItOnce = false;

        /// <summary>
        /// Supplies the list of map destinations that the current flags unlock, through getMapData.
        /// </summary>
        private interviewDataCollection interviewData = new interviewDataCollection();
        #endregion

        #region Methods

        /// <summary>
        /// Stick direction captured in the corn maze pass-through scenes once their video passes a
        /// threshold; NotSet in every other scene.
        /// </summary>
        private GamePadControl.direction overRideDirection;

        /// <summary>
        /// Defers the minutes instead of adding them now; updateStory applies the total at the
        /// start of its next call. Calls add up: 40 and then 30 in one frame put 70 minutes on the
        /// clock next frame.
        /// </summary>
        void addTimeDelayed(int minutes)
        {
            timeDelayed += minutes;
            
            timeDelayedCounter = 2;
        }

        /// <summary>
        /// Points the current story at a saved chapter and scene before a resume, so the autosave
        /// in the following loadNewChapter is skipped once.
        /// </summary>
        public void addResumeData(string previousChapterName, int previousChapterid)
        {
            currentStory.chapter = previousChapterName;
            currentStory.sceneId = previousChapterid;
            isResumeData = true;
        }

        /// <summary>
        /// Central chapter switch. The name "gameLoop" means carry on from wherever the story is,
        /// so that branch is chosen by currentStory.chapter, the chapter being left, not by the
        /// argument. Other names either start a component directly or load that chapter file and
        /// jump to startId. Component branches change only currentStory.chapter, which is what
        /// updateStory checks to know which isActive flag to wait on.
        /// </summary>
        public void loadNewChapter(string chapterName, int startId)
        {
            // Default for every call; each branch that hands control to a component clears it
            // again.
            canPause = true;
            
            // The autosave stores the scene being left and the chapter and start id being entered:
            // leaving scene 7 of chapter A for chapter B at 1 calls doSave(A, 7, B, 1).
            if (canSaveData && !isResumeData)
            {
                //This is a new chapter, so doSave to the new chapter name
                //DO NOT DO THIS IF RESUMING GAME OR SAVED DATA
                doSave(currentStory.chapter, currentStory.sceneId, chapterName, startId);
            }
            else if (isResumeData)
            {
                // A resume loads the saved position itself, so here the flag is only consumed.
                isResumeData = false;
            }

            //THIS IS THE START OF THE TRIAL MODE
            //IT HAS TO BE SET UP TO SKIP CERTAIN AREAS
            //SO WILL NEED TO DO A FEW NEW LOADS HERE
            //USE THIS AS THE ENTRY POINT

            if (chapterName == "SR6-RameshCaseSolved" && isTrialMode)
            {
                // The trial variant is loaded under its own file name but entered at the same
                // startId.
                chapterName = "SR6-RameshCaseSolvedTrialMode";
                currentChapter = myFileIO.loadData(chapterName);
                loadNextStory(startId);

                currentSelection = 1;
            }
            else if (chapterName == "gameLoop")
            {
                // Leaving the morning-call chapter starts training; flags are cleared first so
                // earlier choices cannot change training outcomes.
                if (currentStory.chapter == "RameshMorningCall")
                {
                    saveData.clearVars();
                    //This is the start of Training with Ramesh
                    currentChapter = myFileIO.loadData("TrainingConversation");

                    currentSelection = 1;

                    loadNextStory(startId);
                }
                else if (currentStory.chapter == "TrainingConversation")
                {
                    // Hands control to the "training" navigation scene. updateStory waits for
                    // myNavDataControl.isActive to drop under the ShootingRange chapter and then
                    // loads TrainingFinish.
                    canPause = false;
                    saveData.newMusic = "Bureau2_ActionLoop";
                    
                    currentStory.chapter = "ShootingRange";
                    myNavDataControl.startNavScene("training");
                    pendingPlayVideoId = -1;
                }
                else if (currentStory.chapter == "caseManager")
                {
                    // After the case manager, a pending "KylerCMError" flag takes priority over
                    // both sleep and end of day; otherwise mustSleep picks between the sleep
                    // chapters, chosen by location, and the end-of-day chapter.
                    if (saveData.mustSleep())
                    {
                        if (saveData.checkForVariable("KylerCMError"))
                        {
                            currentChapter = myFileIO.loadData("KylerGotoHollyCall");
                        }
                        else if (saveData.currentLocation == "Kendall")
                        {
                            currentChapter = myFileIO.loadData("SleepKendallHome");

                            currentSelection = 1;
                        }
                        else
                        {
                            currentChapter = myFileIO.loadData("SleepKendallOffice");

                            currentSelection = 1;
                        }
                    }
                    else
                    {
                        if (saveData.checkForVariable("KylerCMError"))
                        {
                            currentChapter = myFileIO.loadData("KylerGotoHollyCall");
                        }
                        else
                        {
                            currentChapter = myFileIO.loadData("endOfDayA");
                        }
                    }

                    // Shared by all four loads above, so the selection resets and the chapter is
                    // entered at startId whichever was chosen.
                    currentSelection = 1;
                    loadNextStory(startId);
                }
                else if (currentStory.chapter == "endOfDayA" && !saveData.checkForVariable("MooreActive"))
                {
                    // Only while "MooreActive" is unset; once it is set, leaving endOfDayA falls
                    // through to the later branch shared with the sleep chapters.
                    saveData.newMusic = "MysteryTone_Pt1";
                    currentChapter = myFileIO.loadData("KylerFieldMeetingB");

                    currentSelection = 1;
                    loadNextStory(startId);
                }
                else if (currentStory.chapter == "KylerFieldMeetingB")
                {
                    canPause = false;
                    saveData.newMusic = "Bureau2_ActionLoop";

                    // Navigation scene; when it ends, updateStory loads WallyConfrontA.
                    currentStory.chapter = "hotel";
                    myNavDataControl.startNavScene("hotel");
                    pendingPlayVideoId = -1;
                }
                else if (currentStory.chapter == "WallyConfrontA")
                {
                    canPause = false;
                    saveData.newMusic = "Bureau2_Theme";

                    currentStory.chapter = "hotelBarrel";
                    myNavDataControl.startNavScene("hotelBarrel");
                    pendingPlayVideoId = -1;
                }
                else if (currentStory.chapter == "hotel")
                {
                    //This is just in case we want to loop story back
                    saveData.newMusic = "MysteryTone_Pt1";
                    currentChapter = myFileIO.loadData("KylerFieldMeetingB");

                    currentSelection = 1;
                    loadNextStory(startId);
                }
                else if (currentStory.chapter == "KendallAfterHotel")
                {
                    // Failing the barrel sequence replays it. Passing continues to the next case,
                    // except in trial mode, where the run ends by raising loadStartMenu.
                    if (saveData.checkForVariable("FailedBarrels"))
                    {
                        canPause = false;

                        currentStory.chapter = "hotelBarrel";
                        myNavDataControl.startNavScene("hotelBarrel");
                        pendingPlayVideoId = -1;
                    }
                    else
                    {
                        if (isTrialMode)
                        {
                            loadStartMenu = true;
                        }
                        else
                        {
                            saveData.newMusic = "MysteryTone_Pt1";
                            currentChapter = myFileIO.loadData("NewCaseCoffeeShop");

                            currentSelection = 1;
                            loadNextStory(startId);
                        }
                    }
                }
                else if (currentStory.chapter == "TrainingFinish")
                {
                    // The "TrainPassed" and "TrainFailBook" flags both start the same drive, with
                    // the clock at day 4, 8:00, and updateStory then waits under drivingLoop for
                    // the drive to end. Any other outcome repeats the training.
                    if (saveData.checkForVariable("TrainPassed"))
                    {
                        canPause = false;
                        currentStory.chapter = "drivingLoop";
                        saveData.currentDay = 4;
                        saveData.hour = 8;
                        saveData.minute = 0;
                        // The drive component is given the current saveData before each drive
                        // starts.
                        DriveGC.saveData = saveData;
                        DriveGC.doADrive("Traveling to meeting with Agent Kyler...", 90);
                        pendingPlayVideoId = 999;
                    }
                    else if (saveData.checkForVariable("TrainFailBook"))
                    {
                        canPause = false;
                        currentStory.chapter = "drivingLoop";
                        saveData.currentDay = 4;
                        saveData.hour = 8;
                        saveData.minute = 0;
                        DriveGC.saveData = saveData;
                        DriveGC.doADrive("Traveling to meeting with Agent Kyler...", 90);
                        pendingPlayVideoId = 999;
                    }
                    else
                    {
                        // Training result flags are removed so the retry starts with none of the
                        // previous attempt's results.
                        saveData.removeVariable("AllTargetFail");
                        saveData.removeVariable("HeadShotFail");
                        saveData.removeVariable("TrainInvest1");
                        saveData.removeVariable("TrainInvest2");
                        saveData.removeVariable("TrainInvest3");
                        saveData.removeVariable("TrainInvest4");
                        saveData.removeVariable("TrainInvest5");
                        saveData.removeVariable("TrainInvest6");

                        //This is if you failed the training
                        currentChapter = myFileIO.loadData("TrainingConversation");
                        // The retry always starts from scene 10, whatever startId was.
                        loadNextStory(10);
                    }
                }
                else if (currentStory.chapter == "KylerFieldMeetingA")
                {
                    saveData.newMusic = "MysteryTone_Pt1";
                    currentChapter = myFileIO.loadData("KendallHomeAssignmentA");

                    currentSelection = 1;
                    loadNextStory(startId);
                }
                else if (currentStory.chapter == "KendallHomeAssignmentA")
                {
                    canPause = false;
                    currentStory.chapter = "caseManager";
                    // From here updateStory's case-manager branch takes over, restarting the
                    // manager whenever it goes idle.
                    caseManagergc.startCaseManager();
                    pendingPlayVideoId = 999;
                }
                else if (currentStory.chapter == "KendallHomeAssignmentB")
                {
                    canPause = false;
                    // The flag is added before the manager starts so the manager sees it on its
                    // first frame.
                    saveData.addVariables("KylerPhotoPublished");
                    currentStory.chapter = "caseManager";
                    caseManagergc.startCaseManager();
                    pendingPlayVideoId = 999;
                }
                else if (currentStory.chapter == "NewCaseCoffeeShop")
                {
                    // The clock is set to day 1, 9:35 before the first map drive. updateStory
                    // waits on DriveGC under DrivingWarehouseExam and then loads MooreWarehouse.
                    canPause = false;
                    DriveGC.saveData = saveData;

                    //load driving
                    saveData.newMusic = "Bureau2_Theme";
                    saveData.currentDay = 1;
                    saveData.hour = 9;
                    saveData.minute = 35;            
           
                    currentStory.chapter = "DrivingWarehouseExam";

                    DriveGC.doMap1();
                    pendingPlayVideoId = 45;
                }
                else if (currentStory.chapter == "PostWarehouseInvestigate")
                {
                    canPause = false;
                    DriveGC.saveData = saveData;

                    // Two destinations are offered; the second argument of doMap2 is the starting
                    // location, as showMapFinal passes saveData.currentLocation there.
                    List<string> driveList = new List<string>();
                    currentStory.chapter = "MapMooreCase";

                    driveList.Add("Kendall");
                    driveList.Add("FBI");

                    DriveGC.doMap2(driveList, "Warehouse");
                    pendingPlayVideoId = 45;
                }
                else if (currentStory.chapter == "HelpDeskNew")
                {
                    canPause = false;
                    saveData.newMusic = "Bureau2_Theme";
                    // Set before the sleep check so the flag holds on every path below.
                    saveData.addVariables("MooreActive");

                    // Unlike the case-manager branch, the sleep and error chapters are entered at
                    // scene 1 here, not at startId.
                    if (saveData.mustSleep())
                    {
                        if (saveData.checkForVariable("KylerCMError"))
                        {
                            currentChapter = myFileIO.loadData("KylerGotoHollyCall");

                            currentSelection = 1;
                            loadNextStory(1);
                        }
                        else if (saveData.currentLocation == "Kendall")
                        {
                            currentChapter = myFileIO.loadData("SleepKendallHome");

                            currentSelection = 1;
                            loadNextStory(1);
                        }
                        else
                        {
                            currentChapter = myFileIO.loadData("SleepKendallOffice");

                            currentSelection = 1;
                            loadNextStory(1);
                        }
                    }
                    else
                    {
                        currentStory.chapter = "caseManager";
                        caseManagergc.startCaseManager();
                        pendingPlayVideoId = 999;
                    }
                }
                else if (currentStory.chapter == "AtHomeDay")
                {
                    canPause = false;
                    saveData.newMusic = "Bureau2_Theme";
                    // The ten minutes reach the clock on the next frame, after the case manager
                    // has already started.
                    addTimeDelayed(10);
                    saveData.addVariables("MooreActive");
                    currentStory.chapter = "caseManager";
                    caseManagergc.startCaseManager();
                    pendingPlayVideoId = 999;
                }
                else if (currentStory.chapter == "AtFBIDay")
                {
                    canPause = false;
                    saveData.newMusic = "Bureau2_Theme";
                    addTimeDelayed(10);
                    saveData.addVariables("MooreActive");
                    currentStory.chapter = "caseManager";
                    caseManagergc.startCaseManager();
                    pendingPlayVideoId = 999;
                }
                else if (currentStory.chapter == "WilliamsConversation")
                {
                    currentChapter = myFileIO.loadData("PostWilliamsKylerCall");

                    currentSelection = 1;
                    loadNextStory(startId);
                }
                else if (currentStory.chapter == "PostWilliamsKylerCall")
                {
                    // Unlocks the clinic destination and opens the map, which lists destinations
                    // based on flags.
                    canPause = false;

                    addTimeDelayed(10);
                    saveData.addVariables("HAClinicActive");

                    showMapFinal();
                }
                else if (currentStory.chapter == "MooreConversation")
                {
                    // Forty minutes always pass. Rapport and insurance results become follow-up
                    // flags before branching. Both good-friend flags end the day in the romp
                    // chapter and are consumed; the single flag gives a warning that
                    // "KylerRompScold" limits to once; the repeat flag moves the player home;
                    // otherwise the map opens.
                    addTimeDelayed(40);
                    saveData.addVariables("MooresApartmentLocked");

                    if (saveData.checkForVariable("MooreRapportBikeComplete"))
                        saveData.addVariables("MooreFriends");

                    if (saveData.checkForVariable("MooreQuestionInsuranceComplete"))
                        saveData.addVariables("MooreInsuranceB");

                    if (saveData.checkForVariable("HollyGoodFriend") && saveData.checkForVariable("MooreGoodFriends"))
                    {
                        saveData.incrementDay();

                        saveData.removeVariable("HollyGoodFriend");
                        saveData.removeVariable("MooreGoodFriends");
                        currentChapter = myFileIO.loadData("KylerRomp");

                        currentSelection = 1;
                        loadNextStory(startId);
                    }
                    else if (saveData.checkForVariable("MooreGoodFriends") && !saveData.checkForVariable("KylerRompScold"))
                    {
                        // The warning path adds 30 more minutes to the 40 above, so 70 reach the
                        // clock next frame, after incrementDay has already run here.
                        addTimeDelayed(30);
                        saveData.incrementDay();
                        currentChapter = myFileIO.loadData("KylerHollyWarning");

                        currentSelection = 1;
                        loadNextStory(startId);
                    }
                    else if (saveData.checkForVariable("MooreGoodFriendsRepeat"))
                    {
                        canPause = false;
                        saveData.removeVariable("MooreGoodFriendsRepeat");
                        saveData.currentLocation = "Kendall";
                        showMapFinal();

                    }
                    else
                    {
                        canPause = false;
                        showMapFinal();
                    }
                }
                else if (currentStory.chapter == "KylerRomp")
                {
                    canPause = false;
                    saveData.incrementDay();
                    saveData.currentLocation = "Kendall";
                    showMapFinal();
                }
                else if (currentStory.chapter == "KylerHollyWarning")
                {
                    // Setting the scold flag stops the warning branches in both conversations from
                    // matching again; the map then starts from the "FBI" location.
                    saveData.addVariables("KylerRompScold");
                    saveData.currentLocation = "FBI";
                    showMapFinal();
                }
                else if (currentStory.chapter == "MooreHollyConversation")
                {
                    saveData.addVariables("MooreQuestion1Complete");
                    saveData.addVariables("MooreHollyVisitComplete");

                    // addTime applies these 40 minutes at once, unlike addTimeDelayed.
                    saveData.addTime(40);
                    showMapFinal();
                }
                else if (currentStory.chapter == "HollyConversation")
                {
                    // Mirrors the conversation branch above, with the good-friend checks reading
                    // this conversation's own flag.
                    saveData.addVariables("HollyHouse");
                    saveData.addVariables("MooreQuestionHollyIncome");

                    if (saveData.checkForVariable("HollyGoodFriend") && saveData.checkForVariable("MooreGoodFriends"))
                    {
                        saveData.incrementDay();
                        saveData.removeVariable("HollyGoodFriend");
                        saveData.removeVariable("MooreGoodFriends");
                        currentChapter = myFileIO.loadData("KylerRomp");

                        currentSelection = 1;
                        loadNextStory(startId);
                    }
                    else if (saveData.checkForVariable("HollyGoodFriend") && !saveData.checkForVariable("KylerRompScold"))
                    {
                        saveData.incrementDay();
                        currentChapter = myFileIO.loadData("KylerHollyWarning");

                        currentSelection = 1;
                        loadNextStory(startId);
                    }
                    else if (saveData.checkForVariable("HollyGoodFriendRepeat"))
                    {
                        saveData.removeVariable("HollyGoodFriendRepeat");
                        saveData.currentLocation = "Kendall";
                        showMapFinal();
                    }
                    else
                        showMapFinal();
                }
                else if (currentStory.chapter == "CallJonathanScotch")
                {
                    // Thirty minutes are deferred, two case flags are set, and the case manager
                    // resumes with no video queued.
                    canPause = false;
                    addTimeDelayed(30);
                    saveData.addVariables("MooreQuestionSupplier");
                    saveData.addVariables("MooreInsuranceC");
                    currentStory.chapter = "caseManager";
                    caseManagergc.startCaseManager();
                    pendingPlayVideoId = -1;
                }
                else if (currentStory.chapter == "KylerCallWilliamsFree")
                {
                    // specialCaseAtHomeFBI picks a concrete chapter and calls loadNewChapter again
                    // with it.
                    specialCaseAtHomeFBI();
                }
                else if (currentStory.chapter == "AtHomeDay")
                {
                    saveData.newMusic = "Bureau2_Theme";
                    currentStory.chapter = "caseManager";
                    caseManagergc.startCaseManager();
                    pendingPlayVideoId = 999;
                }
                else if (currentStory.chapter == "KylerGotoHollyCall")
                {
                    // The night navigation scene follows the call; when it ends, updateStory loads
                    // MooreDead.
                    currentStory.chapter = "HollyNight";
                    myNavDataControl.startNavScene("HollyNight");
                    pendingPlayVideoId = -1;
                }
                else if (currentStory.chapter == "KylerNoEricCM")
                {
                    saveData.addVariables("KylerCMError");
                    specialCaseAtHomeFBI();
                }
                else if (currentStory.chapter == "SleepKendallHome" || currentStory.chapter == "SleepKendallOffice"
                    || currentStory.chapter == "endOfDayA")
                {
                    // All three chapters that end a night lead into the same morning chapter.
                    currentChapter = myFileIO.loadData("KylerMorningHelp");

                    currentSelection = 1;
                    loadNextStory(startId);
                }
                else if (currentStory.chapter == "KylerMorningHelp")
                {
                    // A "WilliamsFailed" flag clears every flag and restarts the case from the
                    // coffee shop chapter; otherwise a new day starts at the case manager.
                    if (saveData.checkForVariable("WilliamsFailed"))
                    {
                        //Have to restart game
                        //Clear all variables
                        saveData.clearVars();
                        saveData.newMusic = "MysteryTone_Pt1";
                        currentChapter = myFileIO.loadData("NewCaseCoffeeShop");

                        currentSelection = 1;
                        loadNextStory(startId);
                    }
                    else
                    {
                        canPause = false;
                        saveData.incrementDay();
                        saveData.addVariables("MooreActive");
                        currentStory.chapter = "caseManager";
                        caseManagergc.startCaseManager();
                        pendingPlayVideoId = 999;
                    }
                }
                else if (currentStory.chapter == "HAClinicWilliams")
                {
                    canPause = false;
                    saveData.addVariables("HAClinicComplete");

                    showMapFinal();
                }
                else if (currentStory.chapter == "MooreDead")
                {
                    saveData.newMusic = "Bureau2_Theme";
                    currentChapter = myFileIO.loadData("WallyShower");

                    currentSelection = 1;
                    loadNextStory(startId);
                }
                else if (currentStory.chapter == "WallyShower")
                {
                    currentChapter = myFileIO.loadData("WarehouseEricIntro");

                    currentSelection = 1;
                    loadNextStory(startId);
                }
                else if (currentStory.chapter == "WarehouseEricIntro")
                {
                    canPause = false;
                    saveData.newMusic = "Bureau2_Theme";

                    currentStory.chapter = "ShootWally";
                    myNavDataControl.startNavScene("ShootWally");
                    pendingPlayVideoId = -1;
                }
                else if (currentStory.chapter == "WarehouseHollyKilled" || currentStory.chapter == "WarehouseHollyLives")
                {
                    canPause = false;
                    saveData.newMusic = "Bureau2_ActionLoop";
                    currentStory.chapter = "WallyWarehouse";
                    myNavDataControl.startNavScene("WallyWarehouse");
                    pendingPlayVideoId = -1;
                }
                else if (currentStory.chapter == "ShootGoon")
                {
                    canPause = false;
                    currentStory.chapter = "ShootGoonBarrel";
                    myNavDataControl.startNavScene("ShootGoonBarrel");
                    pendingPlayVideoId = -1;
                }
                else if (currentStory.chapter == "KendallShootsBarrel")
                {
                    currentChapter = myFileIO.loadData("ShootGoon");

                    currentSelection = 1;
                    loadNextStory(startId);
                }
                else if (currentStory.chapter == "ForkLiftRunIn")
                {
                    saveData.newMusic = "MysteryTone_Pt1";
                    // The wrap-up start scene depends on "HollyLives": scene 1 when set, scene 46
                    // when not. currentSelection carries that id into loadNextStory and is then
                    // restored to 1.
                    currentChapter = myFileIO.loadData("WrapUp");

                    if (saveData.checkForVariable("HollyLives"))
                        currentSelection = 1;
                    else
                        currentSelection = 46;

                    loadNextStory(currentSelection);   
                    currentSelection = 1;
                }
                else if (currentStory.chapter == "WrapUp")
                {
                    saveData.newMusic = "Bureau2_Theme";
                    // Finishing the wrap-up clears the run and raises loadStartMenu for the
                    // caller.
                    resetCurrentGame();
                    loadStartMenu = true;
                }
            }
            else if (chapterName == "drivingLoop")
            {
                // Opens a map with three destinations from the "Moore" location. This branch
                // leaves currentStory.chapter unchanged.
                canPause = false;
                List<string> driveList = new List<string>();
                driveList.Add("FBI");
                driveList.Add("Kendall");
                driveList.Add("Jail");
                DriveGC.doMap2(driveList, "Moore");
                //This is a special event
                //Run a game component to simulate driving to location
            }
            else if (chapterName == "caseManager")
            {
                canPause = false;

                // Starts the case manager directly; updateStory's case-manager branch handles its
                // exits.
                currentStory.chapter = "caseManager";
                caseManagergc.startCaseManager();
                pendingPlayVideoId = 999;
            }
            else if (chapterName == "MooreWarehouse")
            {
                canPause = false;

                currentStory.chapter = "MooreWarehouse";
                myNavDataControl.startNavScene("MooreWarehouse");
                pendingPlayVideoId = -1;
                
            }
            else if (chapterName == "HollyNight")
            {
                canPause = false;

                currentStory.chapter = "HollyNight";
                myNavDataControl.startNavScene("HollyNight");
                pendingPlayVideoId = -1;

            }
            else if (chapterName == "ShootingRange")
            {
                canPause = false;

                currentStory.chapter = "ShootingRange";
                myNavDataControl.startNavScene("training");
                pendingPlayVideoId = -1;
            }
            else if (chapterName == "hotelBarrel")
            {
                canPause = false;

                currentStory.chapter = "hotelBarrel";
                myNavDataControl.startNavScene("hotelBarrel");
                pendingPlayVideoId = -1;
            }
            else if (chapterName == "MazeHannah" || chapterName == "MazeCarson" || chapterName == "CornFieldNight" || chapterName == "MotelNightA")
            {
                // All four maze chapters share this setup; the chapter name picks the layout, and
                // updateStory routes every frame through mazeData.mazeControl until the maze turns
                // itself off.
                canPause = false;

                currentStory.chapter = chapterName;
                if (chapterName == "MazeHannah") mazeData.initializeHannah();
                else if (chapterName == "MazeCarson") mazeData.initializeCarson();
                else if (chapterName == "CornFieldNight") mazeData.initializeCornFieldNight();
                else mazeData.initializeMotelNightA();
                mazeData.isActive = true;
                pendingPlayVideoId = -1;
            }
            else if (chapterName == "drivingLoop" && !DriveGC.isActive)
            {
                //This is leaving the driver.
                canPause = false;
                //get chapter
                currentStory.chapter = DriveGC.nextChapter;
                //get id reference
                startId=DriveGC.nextChapterId;
                //load it
                currentChapter = myFileIO.loadData(chapterName);

                loadNextStory(startId);
                
                currentSelection = 1;
            }
            else
            {
                //This is the regular driver
                currentChapter = myFileIO.loadData(chapterName);

                // Any other name is read as a chapter file, entered at startId. If that id is
                // missing, loadNextStory falls back to the file's pass-through scene.
                loadNextStory(startId);

                currentSelection = 1;
            }
        }

        /// <summary>
        /// Searches the current chapter in list order for nextStoryId. The first match becomes
        /// currentStory, gets its text and choices built by addText, and chooses the next video.
        /// Condition and PathSpecial scenes queue no video. On a miss it recurses with the first
        /// PassThruToNewScene scene's own id, which is found, so it goes at most one level deep;
        /// with no such scene, currentStory stays as it was.
        /// </summary>
        public void loadNextStory(int nextStoryId)
        {
            findStory = false;

            foreach (StoryData incoming in currentChapter.myStoryList)
            {
                if (incoming.sceneId == nextStoryId)
                {
                    findStory = true;

                    currentStory = incoming;

                    // addText reads currentStory, so the assignment has to come first.
                    addText();

                    if (currentStory.sceneType == "Condition")
                        pendingPlayVideoId = -1;
                    else if(currentStory.sceneType == "PathSpecial")
                    {
                        pendingPlayVideoId = -1;
                    }
                    else
                    {
                        // Every other scene type queues the scene's displayStateId as the next
                        // video.
                        pendingPlayVideoId = incoming.displayStateId;
                        //Special case for the Corn Maze: when spawned into a segment it
                        //will fail, so this has to be interrupted
                        if (pendingPlayVideoId == 354 && mazeData.currentMazeData.mazeId == 4)
                            pendingPlayVideoId = 355;
                    }
                    // Only the first scene with a matching id is ever used.
                    break;
                }
            }

            if (!findStory)
            {
                //Check for passthru...
                foreach (StoryData singleData in currentChapter.myStoryList)
                {
                    if (singleData.sceneType == "PassThruToNewScene")
                    {
                        loadNextStory(singleData.sceneId);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Builds what drawText shows for currentStory. Continue and dialogue scenes queue a voice
        /// cue and load the body text; PDA scenes show header and body only when the body is not
        /// empty; every other type hides both. Dialogue scenes then lay out their choices, except
        /// in the corn maze.
        /// </summary>
        public void addText()
        {
            if (currentStory.sceneType == "BasicContinue" || currentStory.sceneType == "BasicDialogue")
            {
                //Auto play voice list
                playVoiceList.Add(currentStory.chapter + currentStory.sceneId.ToString());

                //Check for maze sceneId's 31, 45 for times
                if (currentStory.chapter == "CornMazeA")
                {
                    // Two corn maze scenes replace their body text with the timer reading, so 37
                    // seconds becomes "(You ran the maze in 37 seconds.)", and ring a bell.
                    if (currentStory.sceneId == 31)
                    {
                        playSimpleSFX.Add("FightBellThree");
                        currentStory.bodyText = "(You ran the maze in " + seconds.ToString() + " seconds.)";
                    }
                    else if (currentStory.sceneId == 45)
                    {
                        playSimpleSFX.Add("FightBellThree");
                        currentStory.bodyText = "(You ran the maze in " + seconds.ToString() + " seconds.)";
                    }
                }
                //Add text data
                myDisplayText.addTextRawForBuilder(currentStory.bodyText, myCoreDisplayElements.MainFontRegular, 800);
                showDisplayText = true;
                showQuestionText = false;
            }
            else if (currentStory.sceneType == "BasicContinueToPDAHome" || currentStory.sceneType == "BasicContinueToPDA")
            {
                // A PDA scene without body text resets the builder to an empty string so earlier
                // text cannot show through.
                if (currentStory.bodyText != "")
                {
                    myDisplayText.addTextRawForBuilder(currentStory.headerText + " " + currentStory.bodyText, myCoreDisplayElements.MainFontRegular, 800);
                    showDisplayText = true;
                    showQuestionText = false;
                }
                else
                {
                    myDisplayText.addTextRawForBuilder("", myCoreDisplayElements.MainFontRegular, 800);
                    showDisplayText = false;
                    showQuestionText = false;
                }
            }
            else
            {
                showDisplayText = false;
                showQuestionText = false;
            }

            // Choice layout runs after the body text is loaded, because addQuestionText positions
            // the choices from the body's line count.
            if (currentStory.sceneType == "BasicDialogue")
            {
                //HACK TO DO QUESTIONS< Then show BLank space on CornMaze
                if (currentStory.chapter == "LoadGame" || currentStory.chapter == "OverrightGame"
                    || currentStory.chapter == "OptionsGame")
                {
                    // Menu chapters lay out choices from Y 200, but showQuestionText stays false
                    // as set in the branch above.
                    addQuestionText(1, currentStory.questions, 200);
                }
                else if (currentStory.chapter == "CornMazeA" && currentStory.sceneId != 2)
                {
                    //No display, this is a freespace
                    showDisplayText = false;
                    showQuestionText = false;
                }
                else if (currentStory.chapter == "CornMazeA")
                {
                    //Special directional input for needing to have XBox controller menu control
                    showQuestionText = false;
                }
                else
                {
                    // Regular dialogue starts the choices at Y 505 (550 minus 45) plus 27 pixels
                    // per body line, and shows them.
                    addQuestionText(1, currentStory.questions, 550 - 45);
                    showQuestionText = true;
                }
            }
        }

        /// <summary>
        /// Rewrites every choice of the current scene to the shape getNextChapterStoryId reads: the
        /// chapter name in questionText and the start scene in sceneId.
        /// </summary>
        private void addNewPassThru(string chapterName, int sceneId)
        {
            foreach (QuestionData singleQuestion in currentStory.questions)
            {
                singleQuestion.questionText = chapterName;
                singleQuestion.sceneId = sceneId;
            }
        }

        /// <summary>
        /// Runs every dialogue frame: resets all five colours, highlights one, and moves every
        /// choice one 5-pixel step. A selection outside 1 to 5 leaves every choice white and every
        /// position where it is.
        /// </summary>
        private void updateQuestionSelected(int selection)
        {
            question1Color = Color.White;
            question2Color = Color.White;
            question3Color = Color.White;
            question4Color = Color.White;
            question5Color = Color.White;

            switch (selection)
            {
                case 1:
                    question1Color = questionSelectColor;
                    updateTextPositionAll(1);

                    break;
                case 2:
                    question2Color = questionSelectColor;
                    updateTextPositionAll(2);
                    break;
                case 3:
                    question3Color = questionSelectColor;
                    updateTextPositionAll(3);
                    break;
                case 4:
                    question4Color = questionSelectColor;
                    updateTextPositionAll(4);
                    break;
                case 5:
                    question5Color = questionSelectColor;
                    updateTextPositionAll(5);
                    break;
            }
        }

        private void updateTextPositionAll(int selection)
        {
            QuestionPosition1 = updateTextPosition(QuestionPosition1, 1, selection);
            QuestionPosition2 = updateTextPosition(QuestionPosition2, 2, selection);
            QuestionPosition3 = updateTextPosition(QuestionPosition3, 3, selection);
            QuestionPosition4 = updateTextPosition(QuestionPosition4, 4, selection);
            QuestionPosition5 = updateTextPosition(QuestionPosition5, 5, selection);
        }

        /// <summary>
        /// Moves X by 5 per call, toward 250 for the selected choice and toward 290 for the rest,
        /// leaving Y alone. A newly selected choice goes from 290 to 250 in 8 frames (40 pixels at
        /// 5 per frame), and the one it replaces slides back at the same pace.
        /// </summary>
        private Vector2 updateTextPosition(Vector2 questionPosition, int questionid, int selectId)
        {
            bool isSelected = false;
            if (questionid == selectId) isSelected = true;

            if (isSelected)
            {
                if (questionPosition.X > 250)
                    questionPosition.X = questionPosition.X - 5;
            }
            else
            {
                if (questionPosition.X < 290)
                    questionPosition.X = questionPosition.X + 5;
            }

            return questionPosition;
        }

        /// <summary>
        /// Rebuilds all five choice texts. Each choice whose flag condition passes goes into the
        /// slot matching its id; failing ones are counted as hidden. Ids outside 1 to 5 are neither
        /// shown nor counted as hidden, so they still count toward totalQuestions.
        /// </summary>
        private void addQuestionText(int selection, List<QuestionData> questions, int startY)
        {
            myDisplayQuestion1 = new DisplayText();
            myDisplayQuestion2 = new DisplayText();
            myDisplayQuestion3 = new DisplayText();
            myDisplayQuestion4 = new DisplayText();
            myDisplayQuestion5 = new DisplayText();

            isQuestion1 = false;
            isQuestion2 = false;
            isQuestion3 = false;
            isQuestion4 = false;
            isQuestion5 = false;

            hiddenQuestions = 0;

            foreach (QuestionData singleQuestion in questions)
            {
                //Check if condition required for the questions...
                if (saveData.checkVariablesForQuestionCondition(singleQuestion))
                {
                    switch (singleQuestion.id)
                    {
                        case 1:
                            addQuestionText(singleQuestion.questionText, myDisplayQuestion1);
                            isQuestion1 = true;
                            break;
                        case 2:
                            addQuestionText(singleQuestion.questionText, myDisplayQuestion2);
                            isQuestion2 = true;
                            break;
                        case 3:
                            addQuestionText(singleQuestion.questionText, myDisplayQuestion3);
                            isQuestion3 = true;
                            break;
                        case 4:
                            addQuestionText(singleQuestion.questionText, myDisplayQuestion4);
                            isQuestion4 = true;
                            break;
                        case 5:
                            addQuestionText(singleQuestion.questionText, myDisplayQuestion5);
                            isQuestion5 = true;
                            break;
                    }
                }
                else
                    hiddenQuestions++;
            }

            // Each slot sits below the previous slot's lines at 27 pixels per line, and the first
            // below the body text. With startY 505 and a 3-line body, slot 1 lands at Y 586; if
            // slot 1 takes 2 lines, slot 2 lands at 640.
            QuestionPosition1 = new Vector2(290, startY + (myDisplayText.returnLines * 27));
            QuestionPosition2 = new Vector2(290, QuestionPosition1.Y + (27 * myDisplayQuestion1.returnLines));
            QuestionPosition3 = new Vector2(290, QuestionPosition2.Y + (27 * myDisplayQuestion2.returnLines));
            QuestionPosition4 = new Vector2(290, QuestionPosition3.Y + (27 * myDisplayQuestion3.returnLines));
            QuestionPosition5 = new Vector2(290, QuestionPosition4.Y + (27 * myDisplayQuestion4.returnLines));

            //Update totalQuestions to reduce selection when questions not used at this point in narrative
            totalQuestions = questions.Count() - hiddenQuestions;
        }
        /// <summary>
        /// Loads one choice into its builder with the same font and 800 width as the body text.
        /// </summary>
        public void addQuestionText(string text, DisplayText currentQuestionText)
        {
            currentQuestionText.addTextRawForBuilder(text, myCoreDisplayElements.MainFontRegular, 800);
        }
        /// <summary>
        /// Hides body and choices without touching their builders, so the same text reappears if
        /// the flags are raised again.
        /// </summary>
        public void shutOffDisplayMenuReset()
        {
            showDisplayText = false;
            showQuestionText = false;
        }

        /// <summary>
        /// Called once per frame. It also advances each builder by one step, so text is revealed
        /// only while it is being drawn. Each string is drawn twice: in its colour at depth 0.995
        /// and in black offset by (2, 2) at 0.994 as a shadow. The timer, maze message and to-do
        /// app are drawn after the story text.
        /// </summary>
        public void drawText(SpriteBatch spriteBatch)
        {
            if (showDisplayText)
            {
                // Advancing happens inside the draw call, so the reveal speed follows the draw
                // rate.
                myDisplayText.advanceDisplayBuilderText();

                spriteBatch.DrawString(myCoreDisplayElements.MainFontRegular,
                                       myDisplayText.getDisplayBuilderText(),
                                       textPosition,
                                       Color.White,
                                       0, Vector2.Zero, 1.0f, SpriteEffects.None,
                                       0.995f);

                // Same text one depth step lower and offset by two pixels to form the shadow.
                spriteBatch.DrawString(myCoreDisplayElements.MainFontRegular,
                                       myDisplayText.getDisplayBuilderText(),
                                       textPosition + new Vector2(2, 2),
                                       Color.Black,
                                       0, Vector2.Zero, 1.0f, SpriteEffects.None,
                                       0.994f);
            }

            if (showQuestionText)
            {
                // Choice 1 waits for the body to finish; each later choice waits for the one
                // before it, so the choices appear one after another.
                if (myDisplayText.isFinishedDrawing && isQuestion1)
                {
                    myDisplayQuestion1.advanceDisplayBuilderText();

                    spriteBatch.DrawString(myCoreDisplayElements.MainFontRegular,
                                           myDisplayQuestion1.getDisplayBuilderText(),
                                           QuestionPosition1,
                                           question1Color,
                                           0, Vector2.Zero, 1.0f, SpriteEffects.None,
                                           0.995f);

                    spriteBatch.DrawString(myCoreDisplayElements.MainFontRegular,
                                           myDisplayQuestion1.getDisplayBuilderText(),
                                           QuestionPosition1 + new Vector2(2, 2),
                                           Color.Black,
                                           0, Vector2.Zero, 1.0f, SpriteEffects.None,
                                           0.994f);
                }
                if (myDisplayQuestion1.isFinishedDrawing && isQuestion2)
                {
                    myDisplayQuestion2.advanceDisplayBuilderText();

                    spriteBatch.DrawString(myCoreDisplayElements.MainFontRegular,
                                           myDisplayQuestion2.getDisplayBuilderText(),
                                           QuestionPosition2,
                                           question2Color,
                                           0, Vector2.Zero, 1.0f, SpriteEffects.None,
                                           0.995f);

                    spriteBatch.DrawString(myCoreDisplayElements.MainFontRegular,
                                           myDisplayQuestion2.getDisplayBuilderText(),
                                           QuestionPosition2 + new Vector2(2, 2),
                                           Color.Black,
                                           0, Vector2.Zero, 1.0f, SpriteEffects.None,
                                           0.994f);
                }
                if (myDisplayQuestion2.isFinishedDrawing && isQuestion3)
                {
                    myDisplayQuestion3.advanceDisplayBuilderText();

                    spriteBatch.DrawString(myCoreDisplayElements.MainFontRegular,
                                           myDisplayQuestion3.getDisplayBuilderText(),
                                           QuestionPosition3,
                                           question3Color,
                                           0, Vector2.Zero, 1.0f, SpriteEffects.None,
                                           0.995f);

                    spriteBatch.DrawString(myCoreDisplayElements.MainFontRegular,
                                           myDisplayQuestion3.getDisplayBuilderText(),
                                           QuestionPosition3 + new Vector2(2, 2),
                                           Color.Black,
                                           0, Vector2.Zero, 1.0f, SpriteEffects.None,
                                           0.994f);
                }
                if (myDisplayQuestion3.isFinishedDrawing && isQuestion4)
                {
                    myDisplayQuestion4.advanceDisplayBuilderText();

                    spriteBatch.DrawString(myCoreDisplayElements.MainFontRegular,
                                           myDisplayQuestion4.getDisplayBuilderText(),
                                           QuestionPosition4,
                                           question4Color,
                                           0, Vector2.Zero, 1.0f, SpriteEffects.None,
                                           0.995f);

                    spriteBatch.DrawString(myCoreDisplayElements.MainFontRegular,
                                           myDisplayQuestion4.getDisplayBuilderText(),
                                           QuestionPosition4 + new Vector2(2, 2),
                                           Color.Black,
                                           0, Vector2.Zero, 1.0f, SpriteEffects.None,
                                           0.994f);
                }
                if (myDisplayQuestion4.isFinishedDrawing && isQuestion5)
                {
                    myDisplayQuestion5.advanceDisplayBuilderText();

                    spriteBatch.DrawString(myCoreDisplayElements.MainFontRegular,
                                           myDisplayQuestion5.getDisplayBuilderText(),
                                           QuestionPosition5,
                                           question5Color,
                                           0, Vector2.Zero, 1.0f, SpriteEffects.None,
                                           0.995f);

                    spriteBatch.DrawString(myCoreDisplayElements.MainFontRegular,
                                           myDisplayQuestion5.getDisplayBuilderText(),
                                           QuestionPosition5 + new Vector2(2, 2),
                                           Color.Black,
                                           0, Vector2.Zero, 1.0f, SpriteEffects.None,
                                           0.994f);
                }
            }

            // Timer in the header font at (940, 100), with its shadow at (942, 102).
            if (timerText)
            {
                spriteBatch.DrawString(myCoreDisplayElements.myPDAFontHeader,
                                           timeTextDisplay,
                                           new Vector2(940, 100),
                                           Color.White,
                                           0, Vector2.Zero, 1.0f, SpriteEffects.None,
                                           0.995f);

                spriteBatch.DrawString(myCoreDisplayElements.myPDAFontHeader,
                                               timeTextDisplay,
                                               new Vector2(942, 102),
                                               Color.Black,
                                               0, Vector2.Zero, 1.0f, SpriteEffects.None,
                                               0.994f);
            }

            // The maze's own message is drawn at the position the maze chooses, with the same
            // shadow offset.
            if (mazeData.displayTextMessage)
            {
                spriteBatch.DrawString(myCoreDisplayElements.MainFontRegular,
                                       mazeData.messageText,
                                       mazeData.textPosition,
                                       Color.White,
                                       0, Vector2.Zero, 1.0f, SpriteEffects.None,
                                       0.995f);

                spriteBatch.DrawString(myCoreDisplayElements.MainFontRegular,
                                       mazeData.messageText,
                                       mazeData.textPosition + new Vector2(2, 2),
                                       Color.Black,
                                       0, Vector2.Zero, 1.0f, SpriteEffects.None,
                                       0.994f);
            }

            // The to-do app is drawn every frame with the current saveData, whatever the scene
            // type.
            myToDoApp.draw(spriteBatch, saveData);
        }

        /// <summary>
        /// Target scene of the choice with this id, or -1 if none matches; loadNextStory treats -1
        /// as a missing scene and falls back to the pass-through scene if the chapter has one.
        /// </summary>
        public int getNextStoryId(int questionId)
        {
            foreach (QuestionData singleQuestion in currentStory.questions)
            {
                if (singleQuestion.id == questionId)
                {
                    return singleQuestion.sceneId;
                }
            }

            return -1;
        }

        /// <summary>
        /// For chapter jumps, a choice's questionText holds the chapter name and its sceneId the
        /// start scene. Every choice with the matching id triggers a load, not just the first.
        /// </summary>
        public void getNextChapterStoryId(int questionId)
        {
            foreach (QuestionData singleQuestion in currentStory.questions)
            {
                if (singleQuestion.id == questionId)
                {
                    loadNewChapter(singleQuestion.questionText, singleQuestion.sceneId);

                    // Recorded after the chapter has loaded.
                    currentLocationId = singleQuestion.sceneId;
                }
            }
        }

        /// <summary>
        /// Tries choice ids 1 to 10 in order and jumps to the target of the first choice whose flag
        /// condition holds. With no match it jumps to scene 0, the default, or to the pass-through
        /// fallback if scene 0 is missing. If choices 2 and 3 both pass, choice 2 wins; ids above
        /// 10 are never tried.
        /// </summary>
        private void checkCondition()
        {
            sceneId = 0;

            //field position 0 is the default Scene Id if all else fails.  Start at 1
            for (int i = 1; i < 11; i++)
            {
                //Go thru all questions
                foreach (QuestionData singleQuestion in currentStory.questions)
                    //if condition is met
                    if (singleQuestion.id == i)
                    {
                        //Check condition here... sort of a hack just for story editor version
                        if (saveData.checkVariablesForQuestionCondition(singleQuestion))
                        {
                            //update sceneId... this is one possible spot for change
                            sceneId = singleQuestion.sceneId;
                            //set i to 11 to over ride any loop
                            i = 11;
                            // Setting i to 11 together with this break ends both loops.
                            break;
                        }
                    }
            }

            //This is the end
            loadNextStory(sceneId);
        }

        /// <summary>
        /// When the video has stopped, the first choice whose start and end frames are equal is the
        /// default exit. Its id is kept so updateStory adds that choice's flags.
        /// </summary>
        private int checkForVideoOverAction()
        {
            foreach (QuestionData singleQuestion in currentStory.questions)
            {
                if (singleQuestion.startFrame == singleQuestion.endFrame)
                {
                    videoControlQuestionId = singleQuestion.id;
                    return singleQuestion.sceneId;
                }
            }

            return -1;
        }

        /// <summary>
        /// Trigger choices have different start and end frames. One fires when its triggerType
        /// matches the type passed in (1 for the right trigger, 2 for the left, as updateStory
        /// calls it) and the video time is within startTime to endTime, both ends included. A type
        /// 1 choice with a 2000 to 3500 window fires at 2500 but not at 3600.
        /// </summary>
        private int checkForVideoControlAction(int type, double time)
        {
            foreach (QuestionData singleQuestion in currentStory.questions)
            {
                if (singleQuestion.startFrame != singleQuestion.endFrame)
                {
                    if (singleQuestion.triggerType == type && time >= singleQuestion.startTime && time <= singleQuestion.endTime)
                    {
                        videoControlQuestionId = singleQuestion.id;
                        return singleQuestion.sceneId;
                    }
                }
            }

            return -1;
        }

        /// <summary>
        /// Adds the flags a choice grants. Entries marked isNot or isRequired are conditions, not
        /// grants, and are skipped; "SFXRumble" queues a sound instead of becoming a flag. An id
        /// that matches no choice adds nothing.
        /// </summary>
        private void addDialogueVariables(int questionId)
        {
            foreach (QuestionData singleQuestion in currentStory.questions)
            {
                if (singleQuestion.id == questionId)
                {
                    foreach (VariableData myData in singleQuestion.variableAdded)
                    {
                        if (!myData.isNot && !myData.isRequired)
                        {
                            if (!checkForSFX(myData.variableName))
                                saveData.addVariables(myData.variableName);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns true when the name is a sound cue, so the caller does not store it as a flag.
        /// </summary>
        private bool checkForSFX(string name)
        {
            if (name == "SFXRumble")
            {
                playSimpleSFX.Add("RumbleDebris");
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Returns the target scene of the first choice whose text equals d, or -1.
        /// </summary>
        public int checkJoyDirectionDialogue(GamePadControl.direction direction, string d)
        {
            foreach (QuestionData singleQuestion in currentStory.questions)
            {
                
                if (singleQuestion.questionText == d)
                    return singleQuestion.sceneId;
            }

            return -1;
        }


        

        /// <summary>
        /// State machine for the start menu, keyed on currentStory.sceneId, which it rewrites
        /// directly rather than loading scenes. Most steps queue a menu video and then wait for it
        /// to stop and for pendingPlayVideoId to read -1 before reading buttons. Scene 1 waits for
        /// a player, 2 loads the save and picks a menu, 3, 4 and 12 are menus, 5 and 6 toggle skip
        /// options, 7 and 8 enter the game, 9 to 11 wipe the run, 14 and 15 confirm a new game, 20
        /// quits and 50 handles game over.
        /// </summary>
        public void specialConditionsStartGame(GamePadControl myGamePad, VideoData.VideoControl.VideoStatus currentVideoStatus, double currentVideoTime)
        {
            if (currentStory.sceneId == 1)
            {
                // Both flags are set from outside; until then each call only makes sure
                // lookForPlayer is raised.
                if (foundPlayer && checkedForTrialMode)
                {
                    playSimpleSFX.Add("Arcade Beep 04");
                    loadNextStory(2);
                    useStorage = true;
                }
                else if (!lookForPlayer)
                {
                    lookForPlayer = true;
                }
            }
            else if (currentStory.sceneId == 2)
            {
                if (canSaveData)
                {
                    if (!doItOnce)
                    {
                        // On the first visit, asks the caller to load the last saved slot. The
                        // branches below wait until pendingLoadLevel reads -1 again.
                        pendingLoadLevel = saveDataMaster.lastSavedId;
                        pendingDataLoad = true;
                        dataLoaded = false;
                        doItOnce = true;
                    }
                    else
                    {
                        // Trial mode goes to the trial menu, scene 12, and marks a game as in
                        // progress. Otherwise a run in progress leads to menu 4, which can
                        // continue or wipe it, and no run leads to menu 3.
                        if (isTrialMode && pendingLoadLevel == -1)
                        {
                            //When buying game, this returns the user to the last old game
                            saveData.gameInProgress = true;
                            pendingPlayVideoId = 679;
                            currentStory.sceneId = 12;
                        }
                        else if (pendingLoadLevel == -1 && !saveData.gameInProgress)
                        {
                            pendingPlayVideoId = 676;
                            currentStory.sceneId = 3;
                        }
                        else if (pendingLoadLevel == -1)
                        {
                            //This is if you want to play a new game, but already have a current game
                            pendingPlayVideoId = 674;
                            currentStory.sceneId = 4; 
                        }
                    }
                }
            }
            else if (currentStory.sceneId == 3)
            {
                // A starts a new run: the save position is pointed at the opening chapter, scene
                // 1, which scene 8 then loads through loadNewChapter.
                if (myGamePad.padAPressed)
                {
                    playSimpleSFX.Add("Arcade Beep 02");
                    pendingPlayVideoId = 677;
                    currentStory.sceneId = 7;

                    saveData.musicPlayingOnSave = "Blank";
                    saveData.currentScene = "Opening";
                    saveData.currentSceneId = 1;
                    saveData.gameInProgress = true;
                }
                else if (myGamePad.padYPressed)
                {
                    pendingPlayVideoId = 677;
                    playSimpleSFX.Add("Arcade Beep 02");
                    currentStory.sceneId = 5;
                }
                else if (myGamePad.padXPressed)
                {
                    pendingPlayVideoId = 677;
                    playSimpleSFX.Add("Arcade Beep 02");
                    currentStory.sceneId = 20;
                }
            }
            else if (currentStory.sceneId == 4 && currentVideoStatus == VideoData.VideoControl.VideoStatus.Stopped)
            {
                // Menu 4 reads buttons only after its video has stopped: A continues the saved
                // run, Y opens the options, B asks to wipe the run and X quits.
                if (myGamePad.padAPressed)
                {
                    playSimpleSFX.Add("Arcade Beep 02");
                    pendingPlayVideoId = 675;
                    currentStory.sceneId = 7;
                }
                else if (myGamePad.padYPressed)
                {
                    playSimpleSFX.Add("Arcade Beep 02");
                    pendingPlayVideoId = 675;
                    currentStory.sceneId = 5;
                }
                else if (myGamePad.padBPressed)
                {
                    playSimpleSFX.Add("Arcade Beep 02");
                    pendingPlayVideoId = 675;
                    currentStory.sceneId = 9;
                }
                else if (myGamePad.padXPressed)
                {
                    playSimpleSFX.Add("Arcade Beep 02");
                    pendingPlayVideoId = 675;
                    currentStory.sceneId = 20;
                }
            }
            else if (currentStory.sceneId == 5)
            {
                if (currentVideoStatus == VideoData.VideoControl.VideoStatus.Stopped && pendingPlayVideoId == -1)
                {
                    pendingPlayVideoId = 670;
                    currentStory.sceneId = 6;
                }
            }
            else if (currentStory.sceneId == 6)
            {
                if (currentVideoStatus == VideoData.VideoControl.VideoStatus.Stopped && pendingPlayVideoId == -1)
                {
                    // A returns to scene 2. Outside trial mode, X with the left shoulder held
                    // toggles fast text and skip animation together, with a different sound for
                    // off and on.
                    if (myGamePad.padAPressed)
                    {
                        playSimpleSFX.Add("ScrollE");
                        currentStory.sceneId = 2;

                    }
                    else if (!isTrialMode && myGamePad.padXPressed)
                    {
                        
                        //Skip Function
                        if (myGamePad.shoulderPadLeft)
                        {
                            if (saveDataMaster.fastTextSkip)
                            {
                                playSimpleSFX.Add("Game Over 01");
                                saveDataMaster.fastTextSkip = false;
                                saveDataMaster.skipAnimation = false;
                            }
                            else
                            {
                                playSimpleSFX.Add("FightBellThree");
                                saveDataMaster.fastTextSkip = true;
                                saveDataMaster.skipAnimation = true;
                            }
                        }
                    }
                }
            }
            else if (currentStory.sceneId == 7)
            {
                if (currentVideoStatus == VideoData.VideoControl.VideoStatus.Stopped && pendingPlayVideoId == -1)
                {
                    pendingPlayVideoId = 671;
                    currentStory.sceneId = 8;
                }
            }
            else if (currentStory.sceneId == 8)
            {
                if (currentVideoStatus == VideoData.VideoControl.VideoStatus.Stopped && pendingPlayVideoId == -1)
                {
                    // Restores the music stored with the save and enters the saved chapter. A
                    // saved scene id of -1 falls back to the opening chapter at scene 1, and
                    // loadNewChapter autosaves unless resume data was set.
                    saveData.newMusic = saveData.musicPlayingOnSave;

                    if (saveData.currentSceneId == -1)
                    {
                        saveData.currentScene = "Opening";
                        saveData.currentSceneId = 1;
                    }

                    loadNewChapter(saveData.currentScene, saveData.currentSceneId);
                }
            }
            else if (currentStory.sceneId == 9)
            {
                if (currentVideoStatus == VideoData.VideoControl.VideoStatus.Stopped && pendingPlayVideoId == -1)
                {
                    pendingPlayVideoId = 673;
                    currentStory.sceneId = 10;

                }
            }
            else if (currentStory.sceneId == 10)
            {
                if (currentVideoStatus == VideoData.VideoControl.VideoStatus.Stopped && pendingPlayVideoId == -1)
                {
                    // A wipes the run through resetCurrentGame and plays a closing video before
                    // returning to scene 2; B returns to scene 2 without wiping anything.
                    if (myGamePad.padAPressed)
                    {
                        playSimpleSFX.Add("Game Over 01");
                        pendingPlayVideoId = 672;
                        currentStory.sceneId = 11;
                        resetCurrentGame();
                    }
                    else if (myGamePad.padBPressed)
                    {
                        playSimpleSFX.Add("ScrollE");
                        currentStory.sceneId = 2;
                    }
                }
            }
            else if (currentStory.sceneId == 11)
            {
                if (currentVideoStatus == VideoData.VideoControl.VideoStatus.Stopped && pendingPlayVideoId == -1)
                {
                    currentStory.sceneId = 2;
                }
            }
            else if (currentStory.sceneId == 12 && currentVideoStatus == VideoData.VideoControl.VideoStatus.Stopped)
            {
                // A always ends at scene 14; when no game is in progress it first points the save
                // position at the opening scene and marks a game as started.
                if (myGamePad.padAPressed)
                {
                    playSimpleSFX.Add("Arcade Beep 02");
                    pendingPlayVideoId = 680;

                    if (!saveData.gameInProgress)
                    {
                        currentStory.sceneId = 7;
                        saveData.musicPlayingOnSave = "Blank";
                        saveData.currentScene = "Opening";
                        saveData.currentSceneId = 1;
                        saveData.gameInProgress = true;
                    }


                    currentStory.sceneId = 14;
                }
                else if (myGamePad.padYPressed)
                {
                    playSimpleSFX.Add("Arcade Beep 02");
                    pendingPlayVideoId = 680;
                    currentStory.sceneId = 5;
                }
                else if (myGamePad.padBPressed)
                {
                    playSimpleSFX.Add("Arcade Beep 02");
                    pendingPlayVideoId = 680;
                    currentStory.sceneId = 13;
                    // Raises the purchase request for the caller; scene 13 then waits until
                    // purchaseGame is cleared and returns to scene 2.
                    purchaseGame = true;
                }
                else if (myGamePad.padXPressed)
                {
                    playSimpleSFX.Add("Arcade Beep 02");
                    pendingPlayVideoId = 680;
                    currentStory.sceneId = 20;
                }
            }
            else if (currentStory.sceneId == 13 && currentVideoStatus == VideoData.VideoControl.VideoStatus.Stopped)
            {
                if (!purchaseGame)
                    currentStory.sceneId = 2;
            }
            else if (currentStory.sceneId == 14)
            {
                if (currentVideoStatus == VideoData.VideoControl.VideoStatus.Stopped && pendingPlayVideoId == -1)
                {
                    pendingPlayVideoId = 678;
                    currentStory.sceneId = 15;

                }
            }
            else if (currentStory.sceneId == 15)
            {
                if (currentVideoStatus == VideoData.VideoControl.VideoStatus.Stopped && pendingPlayVideoId == -1)
                {
                    if (myGamePad.padAPressed)
                    {
                        // Confirming wipes the run and then enters the opening chapter through
                        // scenes 7 and 8.
                        resetCurrentGame();
                        currentStory.sceneId = 7;
                        saveData.musicPlayingOnSave = "Blank";
                        saveData.currentScene = "Opening";
                        saveData.currentSceneId = 1;
                        saveData.gameInProgress = true;
                    }
                    else if (myGamePad.padBPressed)
                    {
                        playSimpleSFX.Add("ScrollE");
                        currentStory.sceneId = 2;
                    }
                }
            }
            else if (currentStory.sceneId == 20)
            {
                if (currentVideoStatus == VideoData.VideoControl.VideoStatus.Stopped && pendingPlayVideoId == -1)
                {
                    // Raised only after the exit video has played.
                    quitGame = true;
                }
            }
            else if (currentStory.sceneId == 50)  //This is Game Over Message otherwise
            {
                // Game over: once its video has stopped, it wipes the run, writes the opening
                // position to slot 1 and returns to scene 2.
                if (currentVideoStatus == VideoData.VideoControl.VideoStatus.Stopped && pendingPlayVideoId == -1)
                {
                    currentStory.sceneId = 2;
                    resetCurrentGame();
                    saveData.pendingDataSave = true;
                    saveData.musicPlayingOnSave = "Blank";
                    saveData.currentScene = "Opening";
                    saveData.gameInProgress = false;
                    saveData.currentSceneId = 1;
                    saveDataMaster.saveData(1);
                }
            }
        }

        /// <summary>
        /// Clears all flags and sets day and time back to 1; the save position fields are left for
        /// the caller to set.
        /// </summary>
        public void resetCurrentGame()
        {
            saveData.currentDay = 1;
            saveData.time = 1;
            saveData.activeVariables.Clear();
            saveData.gameInProgress = false;
        }
        
        /// <summary>
        /// The first call raises lookForPlayer; later calls switch storage on once a player is
        /// found. Every call also stops each mini-game component and hides the text, so nothing
        /// keeps running after game over.
        /// </summary>
        public void specialConditions(GamePadControl myGamePad)
        {
            if (!lookForPlayer)
                lookForPlayer = true;
            else
            {
                if (foundPlayer && !useStorage)
                    useStorage = true;
            }

            //Ensure that no games are possible to play after game over
            if (DriveGC.isActive)
                DriveGC.isActive = false;

            if (myNavDataControl.isActive)
                myNavDataControl.isActive = false;

            if (caseManagergc.isActive)
                caseManagergc.isActive = false;

            if (interviewSGC.isActive)
                interviewSGC.isActive = false;

            if (showDisplayText)
                shutOffDisplayMenuReset();
        }

        /// <summary>
        /// Finds the lowest slot id from 1 to 4 that no entry in saveList uses and stores it in
        /// lastSavedId. With slots 1 and 2 taken it picks 3. With all four taken it returns false
        /// and leaves lastSavedId unchanged.
        /// </summary>
        private bool getNextSlot()
        {
            int i = 1;
            bool canUse = false;
            //For worse case scenario search 4 times
            for (; i < 5; i++)
            {
                canUse = false;
                //Check for slot
                foreach (SaveDataMaster.saveDataShell myShell in saveDataMaster.saveList)
                {
                    if (myShell.id == i)
                    {
                        canUse = true;
                        break;
                    }
                }

                if (!canUse)
                {
                    //We found a slot;
                    break;
                }
            }

            //There is a slot available
            if (i < 5)
            {
                saveDataMaster.lastSavedId = i;
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// In the three branching scenes of the corn maze, stores any stick direction other than
        /// north once the video time passes a threshold: 1500 in scene 3, 2000 in scene 10 and 3500
        /// in scene 20. Every other scene clears it.
        /// </summary>
        private void specialCornMazeCheck(GamePadControl myGamePad, double currentVideoTime)
        {
            if (currentStory.sceneId == 3)
            {
                if ((myGamePad.anyDirection != GamePadControl.direction.NotSet) && (myGamePad.anyDirection != GamePadControl.direction.N)
                     && currentVideoTime > 1500)
                {
                    overRideDirection = myGamePad.anyDirection;
                }
            }
            else if (currentStory.sceneId == 10)
            {
                if ((myGamePad.anyDirection != GamePadControl.direction.NotSet) && (myGamePad.anyDirection != GamePadControl.direction.N)
                     && currentVideoTime > 2000)
                {
                    overRideDirection = myGamePad.anyDirection;
                }
            }
            else if (currentStory.sceneId == 20)
            {
                if ((myGamePad.anyDirection != GamePadControl.direction.NotSet) && (myGamePad.anyDirection != GamePadControl.direction.N)
                     && currentVideoTime > 3500)
                {
                    overRideDirection = myGamePad.anyDirection;
                }
            }
            else
                overRideDirection = GamePadControl.direction.NotSet; 

            
        }

        /// <summary>
        /// West or east on the stick jumps to the choice labelled "W" or "E"; other directions do
        /// nothing.
        /// </summary>
        private void checkMazeA(GamePadControl myGamePad)
        {
            if (myGamePad.anyDirection==GamePadControl.direction.W)
            {
                foreach (QuestionData singleQuestion in currentStory.questions)
                {
                    if (singleQuestion.questionText == "W")
                    {
                        loadNextStory(singleQuestion.sceneId);
                        break;
                    }
                }
            }
            else if (myGamePad.anyDirection == GamePadControl.direction.E)
            {
                foreach (QuestionData singleQuestion in currentStory.questions)
                {
                    if (singleQuestion.questionText == "E")
                    {
                        loadNextStory(singleQuestion.sceneId);
                        break;
                    }
                }
            }
        }


        /// <summary>
        /// Rebuilds the choices of scene 2, the load screen, from the save list. Each slot becomes
        /// the next choice id, in list order, leading to scene 10 + slot id. A final "Back to Main
        /// Menu" choice gets the id after them and leads to scene 3. Example: slots 1 and 3 give
        /// choices 1 and 2 (scenes 11 and 13) and Back as choice 3.
        /// </summary>
        public void updateLoadText()
        {
            // maxId also serves as the running choice id, so the Back choice always takes the id
            // after the last slot.
            int maxId = 0;
            QuestionData q = new QuestionData();

            //Push hardcoded text to the interface
            foreach (StoryData myData in currentChapter.myStoryList)
            {
                if (myData.sceneId == 2)
                {
                    //sceneId 2 is where all the load information is displayed
                    myData.questions.Clear();
                    //Cycle thru list of items... will update to the page
                    foreach (SaveDataMaster.saveDataShell myShell in saveDataMaster.saveList)
                    {
                        q = new QuestionData();

                        q.id = ++maxId;

                        // The label shows the slot id and the save time converted to local time.
                        q.questionText = myShell.id + ": Last Saved On - " + myShell.saveDateTime.ToLocalTime().ToString();
                        q.sceneId = 10 + myShell.id;

                        myData.questions.Add(q);
                    }

                    q = new QuestionData();

                    q.id = maxId + 1;
                    q.questionText = "Back to Main Menu";

                    q.sceneId = 3;

                    myData.questions.Add(q);

                    break;
                }
            }
        }

        /// <summary>
        /// Relabels choices 1 to 3 of scene 2 with the current vibration, skip-animation and
        /// fast-text settings; other ids keep their text. Unlike updateLoadText, it updates every
        /// scene with id 2 in the list, not only the first.
        /// </summary>
        public void updateDialogueText()
        {
            foreach (StoryData myData in currentChapter.myStoryList)
            {
                if (myData.sceneId == 2)
                {
                    foreach (QuestionData singleQuestion in myData.questions)
                    {
                        if (singleQuestion.id == 1)
                        {
                            //Vibration
                            if (saveDataMaster.vibrationOn)
                                singleQuestion.questionText = "Vibration = On";
                            else
                                singleQuestion.questionText = "Vibration = Off";
                        }
                        else if (singleQuestion.id == 2)
                        {
                            if (saveDataMaster.skipAnimation)
                                singleQuestion.questionText = "Cutscene Fast Skip = On";
                            else
                                singleQuestion.questionText = "Cutscene Fast Skip = Off";
                        }
                        else if (singleQuestion.id == 3)
                        {
                            if (saveDataMaster.fastTextSkip)
                                singleQuestion.questionText = "Fast Text Skip = On";
                            else
                                singleQuestion.questionText = "Fast Text Skip = Off";
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Writes the position to slot 1 when saving is enabled, except when the scene being left
        /// is StartGame. Both the scene left and the chapter and start id entered are stored, and
        /// pendingDataSave is raised for the caller.
        /// </summary>
        public void doSave(string sceneName, int sceneId, string chapterName, int startId)
        {
            if (canSaveData)
            {
                //This is only for non named scenes
                if (sceneName != "StartGame")
                {
                    //doesnt save memory... automatically saved to the last space
                    saveData.pendingDataSave = true;
                    saveData.currentScene = sceneName;
                    saveData.currentSceneId = sceneId;
                    saveData.chapterName = chapterName;
                    saveData.startId = startId;

                    saveDataMaster.saveData(1);
                }
            }
        }

        /// <summary>
        /// With fast text skip on, the text counts as finished straight away, so A can advance
        /// before the reveal ends.
        /// </summary>
        private bool checkTextIsComplete()
        {
            if (saveDataMaster.fastTextSkip)
                return true;
            else if (myDisplayText.isFinishedDrawing)
                return true;
            else
                return false;
        }
        /// <summary>
        /// Opens the map with the destinations interviewData unlocks for the current flags,
        /// starting from saveData.currentLocation. The chapter becomes MapMooreCase, so updateStory
        /// chooses the destination chapter once driving ends.
        /// </summary>
        private void showMapFinal()
        {
            canPause = false;
            pendingPlayVideoId = 999;
            DriveGC.saveData = saveData;
            currentStory.chapter = "MapMooreCase";
            DriveGC.doMap2(interviewData.getMapData(saveData), saveData.currentLocation);
        }

        /// <summary>
        /// Chooses the chapter for arriving home or at the office: a pending call first, then the
        /// error call, then sleep, then the day chapter for the location. A location other than
        /// "Kendall" or "FBI" in the last branch loads nothing.
        /// </summary>
        private void specialCaseAtHomeFBI()
        {
            if (saveData.checkForVariable("MooreHollyVisitComplete"))
                saveData.addVariables("HollyActive");

            if (saveData.checkForVariable("WilliamsFreeA") && !saveData.checkForVariable("WilliamsFreeAComplete"))
            {
                loadNewChapter("KylerCallWilliamsFree", 2);
            }
            else if (saveData.checkForVariable("MooreQuestionSupplierComplete") &&
                !saveData.checkForVariable("KylerCMError"))
            {
                loadNewChapter("KylerNoEricCM", 1);
            }
            else if (saveData.mustSleep())
            {
                if (saveData.currentLocation == "Kendall")
                {
                    loadNewChapter("SleepKendallHome", 1);
                }
                else
                {
                    loadNewChapter("SleepKendallOffice", 1);
                }
            }
            else
            {
                if (saveData.currentLocation == "Kendall")
                    loadNewChapter("AtHomeDay", 1);
                else if (saveData.currentLocation == "FBI")
                    loadNewChapter("AtFBIDay", 1);
            }
        }

        /// <summary>
        /// Advances the story by one frame. It first applies deferred minutes and the timer, then,
        /// for chapters run by a component, checks whether that component has finished and which
        /// chapter comes next; only ordinary chapters advance by sceneType. Exactly one chapter
        /// branch runs per call.
        /// </summary>
        public void updateStory(GamePadControl myGamePad, VideoData.VideoControl.VideoStatus currentVideoStatus, double currentVideoTime, GameTime gameTime, bool voiceCompleted)
        {
            // Vibration goes off every frame; VideoControl scenes turn it back on while they run.
            myGamePad.turnOffVibrate();
            
            //Check for delayed events
            if (timeDelayed > 0)
            {
                // Minutes deferred during the last frame are applied here, so chapters chosen in
                // that frame saw the earlier time.
                saveData.addTime(timeDelayed);
                timeDelayed = 0;
            }

            //[TimeSpan Measure]
            //Assumign only one display at a time..
            if (timerText)
            {
                // Uses wall-clock time, so the counter includes any time the game spent paused.
                ts = DateTime.Now.Subtract(startTime);
                
                if (Math.Floor(ts.TotalSeconds) != seconds)
                {
                    seconds = Math.Floor(ts.TotalSeconds);
                    timeTextDisplay = seconds.ToString() + " Seconds";
                }
            }

            // The start menu request uses up this whole update, and nothing else runs this frame.
            if (loadStartMenu)
            {
                loadStartMenu = false;
            }
            else if (currentStory.chapter == "ShootingRange")
            {
                if (!myNavDataControl.isActive)
                {
                    loadNewChapter("TrainingFinish", 1);
                }
            }
            else if (currentStory.chapter == "hotelBarrel")
            {
                if (!myNavDataControl.isActive)
                {
                    // A failed barrel run returns to the post-hotel chapter at scene 27 and a
                    // success at scene 26 with mystery music; leaving that chapter later checks
                    // the same flag again.
                    if (saveData.checkForVariable("FailedBarrels"))
                        loadNewChapter("KendallAfterHotel", 27);
                    else
                    {
                        saveData.newMusic = "MysteryTone_Pt1";
                        loadNewChapter("KendallAfterHotel", 26);
                    }
                }
            }
            else if (currentStory.chapter == "drivingLoop")
            {
                //This is leaving driver.
                //check next chapter, and load
                if (!DriveGC.isActive)
                {
                    // The drive after training always leads to the field meeting chapter at scene
                    // 1.
                    saveData.newMusic = "MysteryTone_Pt1";
                    loadNewChapter("KylerFieldMeetingA", 1);
                }
            } 
            else if (currentStory.chapter == "DrivingWarehouseExam")
            {
                if (!DriveGC.isActive)
                {
                    loadNewChapter("MooreWarehouse", 1);
                }
            }
            else if (currentStory.chapter == "hotel")
            {
                if (!myNavDataControl.isActive)
                {
                    loadNewChapter("WallyConfrontA", 1);
                }
            }
            else if (currentStory.chapter == "MooreWarehouse")
            {
                if (!myNavDataControl.isActive)
                {
                    // Once the case is active, the warehouse returns to the map; the first visit
                    // adds 60 minutes and continues to the post-warehouse chapter.
                    if (saveData.checkForVariable("MooreActive"))
                        showMapFinal();
                    else
                    {
                        addTimeDelayed(60);
                        loadNewChapter("PostWarehouseInvestigate", 1);
                    }
                }
            }
            else if (currentStory.chapter == "HollyNight")
            {
                if (!myNavDataControl.isActive)
                {
                    loadNewChapter("MooreDead", 1);
                }
            }
            else if (currentStory.chapter == "ShootWally")
            {
                if (!myNavDataControl.isActive)
                {
                    // The killed outcome enters its chapter at scene 4; otherwise "HollyLives" is
                    // set, which the wrap-up later uses to choose its start scene.
                    if (saveData.checkForVariable("HollyDead"))
                        loadNewChapter("WarehouseHollyKilled", 4);
                    else
                    {
                        saveData.addVariables("HollyLives");
                        loadNewChapter("WarehouseHollyLives", 1);
                    }
                }
            }
            else if (currentStory.chapter == "WallyWarehouse")
            {
                if (!myNavDataControl.isActive)
                {
                    loadNewChapter("ShootGoon", 1);
                }
            }
            else if (currentStory.chapter == "ShootGoonBarrel")
            {
                if (!myNavDataControl.isActive)
                {
                    // The flag is removed so a later barrel scene starts without it.
                    if (saveData.checkForVariable("ShotFuelBarrel"))
                    {
                        saveData.removeVariable("ShotFuelBarrel");
                        loadNewChapter("KendallShootsBarrel", 1);

                    }
                    else
                        loadNewChapter("ForkLiftRunIn", 21);
                }
            }
            else if (currentStory.chapter == "MazeHannah" || currentStory.chapter == "MazeCarson" || currentStory.chapter == "CornFieldNight" || currentStory.chapter == "MotelNightA")
            {
                // The maze turns itself off on the move that plays its last video, so the story
                // goes on once that video has stopped.
                if (mazeData.isActive)
                    pendingPlayVideoId = mazeData.mazeControl(myGamePad, currentVideoStatus);
                else if (currentVideoStatus == VideoData.VideoControl.VideoStatus.Stopped)
                {
                    // Each maze has its own follow-up chapter, entered at scene 3; MazeHannah and
                    // MazeCarson share one.
                    if (currentStory.chapter == "CornFieldNight") loadNewChapter("DorothyStealKey", 3);
                    else if (currentStory.chapter == "MotelNightA") loadNewChapter("ZangConfrontation", 3);
                    else loadNewChapter("InterviewJoe", 3);
                }
            }
            else if (currentStory.chapter == "caseManager")
            {
                // The checks are ordered: restart an idle manager unless an interview is running,
                // then handle a conversation, interview or location exit. The manager's queued
                // video is passed on after the checks, on every frame.
                if (!caseManagergc.isActive && !interviewSGC.isActive)
                {
                    //Start case manager
                    caseManagergc.startCaseManager();
                }
                else if (caseManagergc.isConversationExit)
                {
                    caseManagergc.isActive = false;
                    caseManagergc.isConversationExit = false;
                    loadNewChapter(caseManagergc.conversationName, caseManagergc.conversationId);
                }
                else if (caseManagergc.isInterviewExit && !interviewSGC.isActive)
                {
                    // The interview starts with the selected person; switching the manager off
                    // hands input to the interview, and once the interview ends the first check
                    // restarts the manager.
                    interviewSGC.startInterviewSelect(caseManagergc.currentPerson, saveData);
                    caseManagergc.isActive = false;
                }
                else if (caseManagergc.isLocationExit)
                {
                    caseManagergc.isActive = false;
                    showMapFinal();   
                }

                // Moves the manager's video request into this class's field and clears it there,
                // so each request is passed on once.
                if (caseManagergc.pendingPlayVideoId != -1)
                {
                    pendingPlayVideoId = caseManagergc.pendingPlayVideoId;
                    caseManagergc.pendingPlayVideoId = -1;
                }
            }
            else if (currentStory.chapter == "MapMooreCase")
            {
                if (!DriveGC.isActive)
                {
                    //This is leaving driver.
                    //check next chapter, and load
                    //Add music variable
                    saveData.newMusic = "MysteryTone_Pt1";

                    // The destination chooses the chapter and the travel time: home and office go
                    // through specialCaseAtHomeFBI, the other places defer a fixed number of
                    // minutes first. The jail adds 60, reaching the clock on the next frame. An
                    // unrecognised location loads nothing, so this branch runs again on the next
                    // frame.
                    if (saveData.currentLocation == "Kendall" || saveData.currentLocation == "FBI")
                    {
                        specialCaseAtHomeFBI();
                    }
                    else if (saveData.currentLocation == "Jail")
                    {
                        addTimeDelayed(60);
                        loadNewChapter("WilliamsConversation", 1);
                    }
                    else if (saveData.currentLocation == "Moore")
                    {
                        addTimeDelayed(55);
                        if (saveData.checkForVariable("HollyActive"))
                            loadNewChapter("MooreConversation", 1);
                        else
                            loadNewChapter("MooreHollyConversation", 1);
                    }
                    else if (saveData.currentLocation == "Holly")
                    {
                        addTimeDelayed(50);
                        loadNewChapter("HollyConversation", 1);
                    }
                    else if (saveData.currentLocation == "Clinic")
                    {
                        addTimeDelayed(45);
                        loadNewChapter("HAClinicWilliams", 1);
                    }
                    else if (saveData.currentLocation == "Warehouse")  //Wally intereview without driving there
                    {
                        addTimeDelayed(30);
                        loadNewChapter("MooreWarehouse", 1);
                    }
                }
            }
            else
            {
                //THIS IS THE SELECTION SWITCH FOR THE NEW SCENE TYPES
                switch (currentStory.sceneType)
                {
                    // Plays its video and continues through choice 1 when the video stops, or
                    // sooner on Start if skip animation is on. In the corn maze it also captures
                    // the stick direction.
                    case "PassThru":
                        if (currentStory.chapter == "CornMazeA")
                            specialCornMazeCheck(myGamePad, currentVideoTime);

                        if (currentVideoStatus == VideoData.VideoControl.VideoStatus.Stopped)
                        {
                            addDialogueVariables(1);
                            loadNextStory(getNextStoryId(1));
                        }
                        else if (myGamePad.pressStart && saveDataMaster.skipAnimation)
                        {
                            addDialogueVariables(1);
                            loadNextStory(getNextStoryId(1));
                        }
                        break;
                    // Moves on by itself once both the text and the voice are done, or on A once
                    // the text is done. PathSpecial and BLANK behave the same way.
                    case "BasicContinue":
                        showDisplayText = true;

                        if (checkTextIsComplete() && voiceCompleted)
                        {
                            addDialogueVariables(1);
                            loadNextStory(getNextStoryId(1));
                        }
                        else if (myGamePad.padAPressed && checkTextIsComplete())
                        {
                            addDialogueVariables(1);
                            loadNextStory(getNextStoryId(1));
                        }
                        break;
                    case "PathSpecial":
                        showDisplayText = true;

                        if (checkTextIsComplete() && voiceCompleted)
                        {
                            addDialogueVariables(1);
                            loadNextStory(getNextStoryId(1));
                        }
                        else if (myGamePad.padAPressed && checkTextIsComplete())
                        {
                            addDialogueVariables(1);
                            loadNextStory(getNextStoryId(1));
                        }
                        break;
                    // The stick moves the highlight north or south with the repeat delay; A
                    // confirms once the text is done, adding that choice's flags, jumping to its
                    // scene and resetting the highlight to 1.
                    case "BasicDialogue":
                        joyProgress += gameTime.ElapsedGameTime.TotalMilliseconds / joyTimeSpan.TotalMilliseconds;

                        if (joyProgress > 1)
                        {
                            if (myGamePad.anyDirection == GamePadControl.direction.S)
                            {
                                currentSelection++;

                                // With 3 visible choices and choice 3 highlighted, south gives 4,
                                // which is clamped back to 3 without restarting the delay.
                                if (currentSelection > totalQuestions)
                                    currentSelection = totalQuestions;
                                else
                                    joyProgress = 0;
                            }
                            else
                            {
                                if (myGamePad.anyDirection == GamePadControl.direction.N)
                                {
                                    currentSelection--;

                                    if (currentSelection < 1)
                                        currentSelection = 1;
                                    else
                                        joyProgress = 0;
                                }
                            }
                        }

                        updateQuestionSelected(currentSelection);

                        showDisplayText = true;


                        if (myGamePad.padAPressed && checkTextIsComplete())
                        {
                            addDialogueVariables(currentSelection);

                            currentLocationId = getNextStoryId(currentSelection);

                            loadNextStory(currentLocationId);

                            //Reset currentMenu Selection back to 1
                            currentSelection = 1;
                        }

                        break;
                    // Same as BasicDialogue, except that A is accepted before the text has
                    // finished.
                    case "BasicDialogueLoad":
                        joyProgress += gameTime.ElapsedGameTime.TotalMilliseconds / joyTimeSpan.TotalMilliseconds;

                        if (joyProgress > 1)
                        {
                            if (myGamePad.anyDirection == GamePadControl.direction.S)
                            {
                                currentSelection++;

                                if (currentSelection > totalQuestions)
                                    currentSelection = totalQuestions;
                                else
                                    joyProgress = 0;
                            }
                            else
                            {
                                if (myGamePad.anyDirection == GamePadControl.direction.N)
                                {
                                    currentSelection--;

                                    if (currentSelection < 1)
                                        currentSelection = 1;
                                    else
                                        joyProgress = 0;
                                }
                            }
                        }

                        updateQuestionSelected(currentSelection);

                        showDisplayText = true;


                        if (myGamePad.padAPressed)
                        {
                            addDialogueVariables(currentSelection);

                            currentLocationId = getNextStoryId(currentSelection);

                            loadNextStory(currentLocationId);

                            //Reset currentMenu Selection back to 1
                            currentSelection = 1;
                        }

                        break;

                    // When the video stops, the default exit is used; while it plays, a trigger
                    // held past 0.1 checks the trigger windows, with the right trigger taking
                    // precedence. A match adds the matching choice's flags and jumps.
                    case "VideoControl":
                        myGamePad.turnOnVibrate();

                        if (currentVideoStatus == VideoData.VideoControl.VideoStatus.Stopped)
                        {
                            //change to next scene item
                            videoControlReturnId = checkForVideoOverAction();
                        }
                        else if (myGamePad.rightTrigger > 0.1f)
                        {
                            videoControlReturnId = checkForVideoControlAction(1, currentVideoTime);
                        }
                        else if (myGamePad.leftTrigger > 0.1f)
                        {
                            videoControlReturnId = checkForVideoControlAction(2, currentVideoTime);
                        }


                        if (videoControlReturnId != -1)
                        {
                            // The choice that matched picks which variables a video-controlled
                            // jump adds.
                            addDialogueVariables(videoControlQuestionId);

                            myGamePad.turnOffVibrate();
                            loadNextStory(videoControlReturnId);
                            videoControlReturnId = -1;
                        }
                        break;
                    // Once the video stops, choice 1 supplies the chapter name and start scene for
                    // the jump.
                    case "PassThruToNewScene":
                        if (currentVideoStatus == VideoData.VideoControl.VideoStatus.Stopped)
                        {
                            //change to next chapter
                            addDialogueVariables(1);
                            getNextChapterStoryId(1);
                        }
                        break;
                    // After the video, the highlighted choice's flags are added first, so the
                    // condition check can take them into account.
                    case "Condition":

                        if (currentVideoStatus == VideoData.VideoControl.VideoStatus.Stopped)
                        {
                            addDialogueVariables(currentSelection);
                            checkCondition();
                        }
                        break;

                    case "BLANK":
                        showDisplayText = true;

                        if (checkTextIsComplete() && voiceCompleted)
                        {
                            addDialogueVariables(1);
                            loadNextStory(getNextStoryId(1));
                        }
                        else if (myGamePad.padAPressed && checkTextIsComplete())
                        {
                            addDialogueVariables(1);
                            loadNextStory(getNextStoryId(1));
                        }
                        break;
                    case "BasicContinueToPDA":
                    case "BasicContinueToPDAHome":
                        // The scene opens the to-do app with the tasks the flags unlock. When the
                        // app turns itself off, its result picks the next chapter.
                        if (!startPDA)
                        {
                            canPause = false;
                            startPDA = true;
                            // The task list is built from saveData before the app turns on, so it
                            // reflects flags set in earlier scenes.
                            myToDoApp.updateTaskList(saveData);
                            myToDoApp.turnOn();
                        }
                        myToDoApp.update(myGamePad, gameTime, saveData);
                        if (!myToDoApp.isActive)
                        {
                            startPDA = false;
                            // The flags the app collected are added before the next chapter loads,
                            // so that chapter's branches see them.
                            foreach (string v in myToDoApp.addVariables) saveData.addVariables(v);
                            loadNewChapter(myToDoApp.loadChapter, myToDoApp.sceneId);
                        }
                        break;
                }
            }

        }
        #endregion
    }
}
