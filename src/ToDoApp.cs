/*
 * Runs a to-do screen in which the player picks tasks from a catalog and assigns them to Carson,
 * Hannah or both, then reports which chapter to load. The call order is initialize (builds the
 * catalog and takes the caller's sound list), then updateTaskList (turns unlocked, unfinished
 * tasks into display frames), then turnOn, then update and draw on every tick until isActive goes
 * false. The update method is a state machine. It fades the screen in, slides up to four frames
 * into slots, and lets the stick scroll a cursor or shift the whole list. Pressing A opens one
 * task for assignment. Once an assignment is complete it fades to black, writes loadChapter,
 * sceneId and addVariables, and adds atmosphere and music names to the save data. The frame under
 * the cursor is always the one whose positionId equals currentSelection + startFrameOffset.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Bureau
{
    public class ToDoApp
    {
        /// <summary>
        /// Supplies the textures, sprite rectangles, fonts and text wrapping that draw and
        /// drawSelectText use; this class creates its own instance.
        /// </summary>
        public CoreDisplayElements myCoreDisplayElements = new CoreDisplayElements();

        /// <summary>
        /// Gates both update and draw. turnOn sets it, and the last Shutdown step clears it after
        /// the outputs are written, so a caller can poll it to learn that the screen has finished.
        /// </summary>
        public bool isActive = false;

        /// <summary>
        /// These three are the outputs, filled in the final Shutdown step. turnOn does not clear
        /// them, so they keep the previous run's values until the next Shutdown.
        /// </summary>
        public string loadChapter ="";
        public int sceneId = -1;
        public List<string> addVariables = new List<string>();

        //rendering data
        private List<displayFrameData> frames = new List<displayFrameData>();
        /// <summary>
        /// The fixed catalog built by initialize. The frames list above holds only the tasks
        /// currently offered and is rebuilt by updateTaskList; the two are linked by taskId through
        /// getTaskData.
        /// </summary>
        private List<rawTaskData> rawTaskDataList = new List<rawTaskData>();
        
        /// <summary>
        /// initialize replaces this with the caller's list, so every sound name appended here lands
        /// directly in the caller's list; this class only appends.
        /// </summary>
        private List<string> playSimpleSFX = new List<string>();

        /// <summary>
        /// myBaseState is the top-level phase and currentMiniState the step within it; turnOn
        /// overwrites both starting values.
        /// </summary>
        private baseState myBaseState = baseState.Startup;
        private miniState currentMiniState = miniState.Waiting;
        
        /// <summary>
        /// All colors start fully transparent. Each one is rebuilt from its level below, with the
        /// gray level equal to the alpha, so a sprite brightens and turns opaque together.
        /// </summary>
        private Color baseColor = new Color(0, 0, 0, 0);
        private Color baseColorBG = new Color(0, 0, 0, 0);
        private Color baseColorCycle = new Color(0, 0, 0, 0);
        private Color selectColor = new Color(0, 0, 0, 0);
        private Color blackColor = new Color(0, 0, 0, 0);

        /// <summary>
        /// Byte levels for the fades; every step that raises or lowers them is guarded so the byte
        /// cannot wrap.
        /// </summary>
        private byte baseLevel = 0;
        private byte bgLevel = 0;
        private byte cycleLevel = 0;
        private byte selectLevel = 0;
        private byte blackLevel = 0;

        /// <summary>
        /// Duration of every frame slide. Each update adds elapsed milliseconds / 1000 to a frame's
        /// delta, so with 20 ms updates a slide takes 50 updates.
        /// </summary>
        private TimeSpan moveTimeSpanA = TimeSpan.FromMilliseconds(1000);

        /// <summary>
        /// startFrameOffset counts list positions scrolled above the top slot, and currentSelection
        /// is the slot, from 1 to 4. Offset 2 with slot 3 puts the cursor on positionId 5.
        /// </summary>
        private int startFrameOffset = 0;
        private int currentSelection = 1;
        /// <summary>
        /// Sprite frame index for the animated FrameSelected highlight, stepped in the MainDisplay
        /// waiting step.
        /// </summary>
        private int frameSelectCount = 0;

        /// <summary>
        /// Timing counters for the highlight animation: the animation only runs while pauseCount is
        /// above 100.
        /// </summary>
        private int pauseCount = 100;
        private int pauseMini = 0;

        //joystick constants used in main list
        private double joyProgress = 1;
        /// <summary>
        /// Repeat interval for a held stick direction; joyProgress above measures elapsed time as a
        /// fraction of it.
        /// </summary>
        private TimeSpan joyTimeSpan = TimeSpan.FromMilliseconds(170);

        /// <summary>
        /// Whether draw shows the more-above and more-below arrows. displayMoreArrows sets them,
        /// and they are cleared while frames move or a task is open.
        /// </summary>
        public bool displayMoreUp = false;
        public bool displayMoreDown = false;

        /// <summary>
        /// Which assign buttons are drawn, and which of the Y, X and A presses take effect, while a
        /// task is open. moveAllFramesSelect sets them when the selection slide ends, and each new
        /// selection starts with all three false.
        /// </summary>
        private bool isAssignCarson = false;
        private bool isAssignHannah = false;
        private bool isAssignBoth = false;

        /// <summary>
        /// Scratch values reused inside updateFramesTargets and the move methods; they carry
        /// nothing between calls.
        /// </summary>
        private int adjuster = 0;
        private bool didSomething = false;
        /// <summary>
        /// isDisplayText latches the selection text so drawSelectText builds it only once per
        /// opening. isAssignButtons switches draw between the assign buttons and the single Select
        /// button.
        /// </summary>
        private bool isDisplayText = false;
        private bool isAssignButtons = false;

        //active selected data
        private string mySelectText = "";
        /// <summary>
        /// Id of the task whose chapter loads at Shutdown. It is set only when the player's own
        /// character is assigned or when a Both task is chosen, and it returns to -1 after
        /// Shutdown.
        /// </summary>
        private int taskIdForLoad = -1;

        /// <summary>
        /// Screen positions in pixels; frame slots use x 225 and y values computed in the frame
        /// methods.
        /// </summary>
        private Vector2 bgPosition = new Vector2(197, 144);
        private Vector2 toDoTextPosition = new Vector2(220, 97);
        private Vector2 versionTextPosition = new Vector2(235, 535);

        //main cycle arrows
        private Vector2 moreDownPosition = new Vector2(1010, 531);
        private Vector2 moreUpPosition = new Vector2(1010, 140);

        //task select buttons
        private Vector2 selectButtonPosition = new Vector2(540, 550);
        private Vector2 bothPosition = new Vector2(560, 522);
        private Vector2 hannahPosition = new Vector2(430, 522);
        private Vector2 carsonPosition = new Vector2(680, 522);
        private Vector2 backPosition = new Vector2(940, 580);
        
        /// <summary>
        /// Top-left of the selection text; draw adds a black copy one pixel down and right as a
        /// shadow.
        /// </summary>
        private Vector2 textPosition = new Vector2(300, 275);

        /// <summary>
        /// Set by updateTaskList from the save variable named Hannah. It decides which assignment
        /// sets taskIdForLoad and which chapter names specialCheck swaps.
        /// </summary>
        public bool isPlayerHannah = false;

        /// <summary>
        /// Scratch frame reused by updateTaskList, which assigns a fresh object before each add, so
        /// list entries never share an instance. The foreach loops elsewhere declare their own
        /// local d, which hides this field.
        /// </summary>
        private displayFrameData d = new displayFrameData();
        private bool goForIt = false;
        /// <summary>
        /// isCarsonA and isHannahA are recomputed on every checkFrameComplete call; count is the
        /// number of frames animated in the current startUpFrames call.
        /// </summary>
        private bool isCarsonA = false;
        private bool isHannahA = false;
        private int count = 0;

        /// <summary>
        /// Rebuilds the frames list from the catalog and the save data, so it must run after
        /// initialize and before the screen is shown. The new frames start hidden at the default
        /// position and carry no assignment.
        /// </summary>
        public void updateTaskList(SaveData saveData)
        {
           
            if(saveData.checkForVariable("Hannah"))
            {
                isPlayerHannah = true;
            }
            else
            {
                isPlayerHannah = false;
            }
            // Clearing drops the old frames together with any assignments made on them.
            frames.Clear();
            int i = 1;
            foreach (rawTaskData myTD in rawTaskDataList)
            {
                // A task is offered only when its unlock variable is present and its resulting
                // variable is not, so a finished task leaves the list. The non-short-circuit &
                // still runs both lookups.
                if (saveData.checkForVariable(myTD.unlockVariable) & !saveData.checkForVariable(myTD.resultingVariable))
                {
                    d = new displayFrameData();
                    d.taskId = myTD.id;
                    // positionId counts only offered tasks, in catalog order, so positions stay
                    // consecutive from 1 even when catalog ids are skipped.
                    d.positionId = i;
                    // Slot y values step by 90 from 163: i = 1 gives 163, i = 4 gives 433 and i =
                    // 5 gives 523. Frames from 5 on keep their target but stay off until a shift
                    // brings them in.
                    d.targetPosition = new Vector2(225, 163 + 90 * (i - 1));
                    // startPosition is the default (225, 600), so each frame slides up from there
                    // once startUpFrames turns it on.
                    d.startPosition = d.position;
                    d.isBoth = myTD.isBoth;
                    frames.Add(d);
                    i++;
                }
            }


        }
        
        /// <summary>
        /// Resets fades, scroll, cursor, timers and state to Startup so the screen fades in again.
        /// It leaves frames, assignments and the outputs as they were, so updateTaskList decides
        /// what is shown.
        /// </summary>
        public void turnOn()
        {
            baseColor = new Color(0, 0, 0, 0);
            baseColorBG = new Color(0, 0, 0, 0);
            baseColorCycle = new Color(0, 0, 0, 0);
            selectColor = new Color(0, 0, 0, 0);
            blackColor = new Color(0, 0, 0, 0);

            baseLevel = 0;
            bgLevel = 0;
            cycleLevel = 0;
            selectLevel = 0;
            blackLevel = 0;

            isActive = true;

            startFrameOffset = 0;
            startFrameOffset = 0;
            currentSelection = 1;
            frameSelectCount = 0;

            // Starting pauseCount at 100 lets the highlight animation begin a couple of updates
            // after the list settles.
            pauseCount = 100;
            pauseMini = 0;

            // A value of 1 means the first stick press is handled on the very next update, without
            // waiting out joyTimeSpan.
            joyProgress = 1;

            myBaseState = baseState.Startup;
            currentMiniState = miniState.Starting;

            baseLevel = 0;
            currentSelection = 1;


        }
        /// <summary>
        /// Linear search by id. A missing id, such as -1, yields a fresh default object with an
        /// empty chapterLoad, isBoth false, the default atmosphere and music and empty variable
        /// lists. Callers chain field reads on the result without null checks.
        /// </summary>
        private rawTaskData getTaskData(int id)
        {
            foreach (rawTaskData rawTD in rawTaskDataList)
            {
                if (rawTD.id == id) return rawTD;
            }
            return new rawTaskData();
        }
        public void turnOff()
        {

        }
        /// <summary>
        /// Advances one tick of the state machine; nothing happens while isActive is false. Each
        /// branch handles one phase, and most phases use Starting for one-time setup, Start while
        /// frames animate and Waiting while taking input.
        /// </summary>
        public void update(GamePadControl gamePad, GameTime gameTime, SaveData saveData)
        {
            if(isActive)
            {
                // Fades in the foreground and the background. The background fade is the longer
                // one, and its end hands over to the list display.
                if (myBaseState == baseState.Startup)
                {
                    // baseLevel steps by 4 and stops at 248. The < 245 guard keeps the byte from
                    // wrapping past 255.
                    if (baseLevel < 245)
                    {
                        baseLevel += 4;
                        baseColor = new Color((int)baseLevel, (int)baseLevel, (int)baseLevel, 255);
                    }
                    else
                    {
                        baseColor = Color.White;
                    }
                    // bgLevel steps by 2 and ends the fade-in at 246. It takes about 123 updates,
                    // twice as long as baseLevel.
                    if (bgLevel < 245)
                    {
                        bgLevel += 2;
                        baseColorBG = new Color(bgLevel, bgLevel, bgLevel, bgLevel);
                    }
                    else
                    {
                        baseColorBG = Color.White;
                        // Entering MainDisplay in Starting makes startUpFrames run on the next
                        // update. The arrows are computed from the current offset, and the sound
                        // plays on every pass, including a return from a task.
                        myBaseState = baseState.MainDisplay;
                        currentMiniState = miniState.Starting;
                        displayMoreArrows();
                        playSimpleSFX.Add("Arcade Action 04");
                    }
                }
                else if (myBaseState == baseState.MainDisplay)
                {
                    // Starting slides the visible frames in while the Select button fades out;
                    // startUpFrames itself switches to Waiting once nothing is moving.
                    if (currentMiniState == miniState.Starting)
                    {
                        fadeSelectColor(true);
                        startUpFrames(gameTime);
                    }
                    else if (currentMiniState == miniState.Waiting)
                    {
                        // Clearing isAssignButtons here makes draw show the Select button again
                        // after returning from an open task.
                        isAssignButtons = false;
                        fadeSelectColor(false);
                        // Once pauseCount passes 100, frameSelectCount steps every third update.
                        // After step 15 it wraps to 0 and pauseCount restarts at 0, so 16
                        // highlight frames play over about 48 updates, followed by a rest of about
                        // 101 updates.
                        if (pauseCount > 100)
                        {
                            pauseMini++;
                            if (pauseMini > 2)
                            {
                                pauseMini = 0;
                                frameSelectCount++;
                            }
                        }
                        pauseCount++;
                        if (frameSelectCount > 15)
                        {
                            frameSelectCount = 0;
                            pauseCount = 0;
                        }
                        //resolve select color and blink
                        cycleLevel +=3;
                        // Blink for the scroll arrows: cycleLevel runs 0, 3, … 249 and then wraps
                        // to 0, an 84-update cycle. The arrow ramps up for levels up to 150 and
                        // shows fully white for the 33 levels above 150.
                        if(cycleLevel>250)
                        {
                            cycleLevel = 0;
                        }
                        if (cycleLevel > 150)
                        {
                            baseColorCycle = Color.White;
                        }
                        else
                        {
                            baseColorCycle = new Color(cycleLevel, cycleLevel, cycleLevel, cycleLevel);
                        }

                        //resolve joystick
                        joyProgress += gameTime.ElapsedGameTime.TotalMilliseconds / joyTimeSpan.TotalMilliseconds;
                    // While a direction is held, a move happens and the timer restarts at 0, so
                    // moves repeat about every 170 ms. Releasing the stick parks the timer at 1,
                    // so the next press acts on the next update.
                    if (joyProgress > 1)
                    {
                        if (gamePad.anyDirection == GamePadControl.direction.S)
                        {
                            tryMove(GamePadControl.direction.S);
                            joyProgress = 0;
                        }
                        else if (gamePad.anyDirection == GamePadControl.direction.N)
                        {
                            tryMove(GamePadControl.direction.N);
                            joyProgress = 0;
                        }
                        else
                        {
                            joyProgress = 1;
                        }

                    }


                    //resolve button pressed
                    if (gamePad.padAPressed)
                    {
                        // Pressing A opens the task under the cursor. SelectTask's Starting step
                        // runs next update, and the scroll arrows are hidden at once.
                        playSimpleSFX.Add("Arcade Action 05");
                        currentMiniState = miniState.Starting;
                        myBaseState = baseState.SelectTask;
                        fadeSelectColor(true);
                        displayMoreDown = false;
                        displayMoreUp = false;
                    }
                    }

                }
                else if (myBaseState == baseState.ShiftFramesUp)
                {
                    // The Select button fades out on every update of the shift.
                    fadeSelectColor(true);
                    if (currentMiniState == miniState.Starting)
                    {
                        //turn down color descriptions
                        displayMoreDown = false;
                        displayMoreUp = false;
                        // The one-time step gives the six frames around the view targets one slot
                        // higher. Start then animates them, and moveAllFrames ends the shift
                        // through updateDisplayArrowLogic, which returns to MainDisplay Waiting.
                        updateFramesTargets(false);
                        currentMiniState = miniState.Start;                                               
                    }
                    else if (currentMiniState == miniState.Start)
                    {
                        moveAllFrames(gameTime);
                    }
                }
                else if (myBaseState == baseState.ShiftFramesDown)
                {
                    //turn down color descriptions
                    fadeSelectColor(true);
                    if (currentMiniState == miniState.Starting)
                    {
                        //turn down color descriptions
                        displayMoreDown = false;
                        displayMoreUp = false;
                        // Mirror of the upward shift: the targets move one slot lower, and the
                        // same completion path runs.
                        updateFramesTargets(true);
                        currentMiniState = miniState.Start;
                    }
                    else if (currentMiniState == miniState.Start)
                    {
                        moveAllFrames(gameTime);
                    }
                }
                else if (myBaseState == baseState.SelectTask)
                {
                    if (currentMiniState == miniState.Starting)
                    {
                        fadeSelectColor(true);
                        // The chosen frame heads for the top slot while the other visible frames
                        // move 300 pixels away. The assign flags are reset right after, so no
                        // button acts until the slide ends.
                        adjustFrameForTaskSelection();
                        currentMiniState = miniState.Start;
                        //adjust frames to be directly in the center, and move the rest off
                        //reset which assignments to carson and hannah are available


                        isAssignCarson = false;
                        isAssignHannah = false;
                        isAssignBoth = false;
                    }
                    else if(currentMiniState == miniState.Start)
                    {
                        fadeSelectColor(true);
                        // When the slide finishes, this call switches to Waiting and decides which
                        // assign buttons apply.
                        moveAllFramesSelect(gameTime);
                        //move the frames into position for task select

                    }
                    else if (currentMiniState == miniState.Waiting)
                    {
                        fadeSelectColor(false);
                        // Builds the text only on the first Waiting update of this opening; later
                        // calls do nothing until isDisplayText is cleared.
                        drawSelectText();
                        // Back returns to Startup. baseLevel and bgLevel are already at their tops,
                        // so Startup hands over to MainDisplay on the next update.
                        if(gamePad.padBPressed)
                        {
                            adjustFrameForTaskDisplay();
                            myBaseState = baseState.Startup;
                            isDisplayText = false;
                        
                        }
                        else if (gamePad.padYPressed)
                        {
                            // Y assigns Carson, but only when moveAllFramesSelect allowed it for
                            // this task.
                            if(isAssignCarson)
                            {
                                // taskIdForLoad follows only the player's own character: for a
                                // Carson player, Carson's task decides the chapter.
                                if (!isPlayerHannah) taskIdForLoad = getFrameData(currentSelection+startFrameOffset).taskId;

                                playSimpleSFX.Add("Arcade Beep 04");
                                getFrameData(currentSelection + startFrameOffset).currentAssigned = displayFrameData.assigned.Carson;
                                // checkInput either finishes the screen or sends the list back so
                                // the other character can be given a task.
                                checkInput();

                            }
                        }
                        else if (gamePad.padXPressed)
                        {
                            // X assigns Hannah under the same rule. Only checkInput's completion
                            // branch plays a sound on this path.
                            if (isAssignHannah)
                            {
                                if (isPlayerHannah) taskIdForLoad = getFrameData(currentSelection + startFrameOffset).taskId;
                                getFrameData(currentSelection + startFrameOffset).currentAssigned = displayFrameData.assigned.Hannah;
                                checkInput();
                            }
                        }
                        else if (gamePad.padAPressed)
                        {
                            // A assigns Both whenever the catalog marks the task isBoth; the
                            // isAssignBoth flag is not consulted here.
                            if(getTaskData(getFrameData(currentSelection + startFrameOffset).taskId).isBoth)
                            {
                                // Every earlier assignment is wiped first, so a Both replaces any
                                // single assignment and alone completes the screen.
                                clearAllOtherSelections();
                                taskIdForLoad = getFrameData(currentSelection + startFrameOffset).taskId;
                                getFrameData(currentSelection + startFrameOffset).currentAssigned = displayFrameData.assigned.Both;
                                checkInput();
                            }
                        }
                    }
                }
                else if (myBaseState == baseState.Shutdown)
                {
                    if (currentMiniState == miniState.Starting)
                    {
                        // blackLevel steps by 4 to 248 and is then pinned at 255 before moving on.
                        if (blackLevel < 247)
                        {
                            blackLevel += 4;
                        }
                        else
                        {
                            blackLevel = 255;
                            currentMiniState = miniState.Start;
                        }
                        blackColor = new Color(blackLevel, blackLevel, blackLevel, blackLevel);
                    }
                    else if (currentMiniState == miniState.Start)
                    {
                        // This step runs once, because isActive goes false at its end. loadChapter
                        // must be set before specialCheck, which reads it and may rewrite it.
                        loadChapter = getTaskData(taskIdForLoad).chapterLoad;
                        // Adds the task's atmosphere and then its music; tasks that set neither
                        // add the defaults from rawTaskData.
                        saveData.addVariables(getTaskData(taskIdForLoad).atmosphere);
                        saveData.addVariables(getTaskData(taskIdForLoad).music);
                        specialCheck();
                        // sceneId comes from the frame under the cursor, which is the last one
                        // assigned and can be a different task from taskIdForLoad.
                        sceneId = getTaskData(getFrameData(currentSelection + startFrameOffset).taskId).sceneId;
                        isActive = false;

                        // Resetting to -1 means a later run loads nothing specific unless a new
                        // assignment sets it again.
                        taskIdForLoad = -1;

                    }
                }
            }
        }
        /// <summary>
        /// Resets every frame's assignment, the current one included; the caller then sets the
        /// current frame to Both.
        /// </summary>
        private void clearAllOtherSelections()
        {
            //clear out other frames since there is a both that was selected
            foreach (displayFrameData d in frames)
            {
                    if (d.currentAssigned != displayFrameData.assigned.None) d.currentAssigned = displayFrameData.assigned.None;
            }
        }
        /// <summary>
        /// Called after each assignment. A complete set starts the fade to black. Otherwise the
        /// frames return to their slots and the screen re-enters Startup, which passes straight to
        /// MainDisplay because the fade levels are already at their tops. The cursor stays where it
        /// was.
        /// </summary>
        private void checkInput()
        {
            if (checkFrameComplete())
            {

                playSimpleSFX.Add("Arcade Beep 04");
                myBaseState = baseState.Shutdown;
                currentMiniState = miniState.Starting;
                isDisplayText = false;
            }
            else
            {
                adjustFrameForTaskDisplay();
                myBaseState = baseState.Startup;
                currentMiniState = miniState.Starting;
                isDisplayText = false;
            }
        }
        /// <summary>
        /// Returns true as soon as any frame holds Both, or once Carson and Hannah each appear on
        /// some frame. For example, Carson on frame 2 and Hannah on frame 5 completes the set,
        /// while Carson alone does not.
        /// </summary>
        public bool checkFrameComplete()
        {
            isCarsonA = false;
            isHannahA = false;
            foreach (displayFrameData d in frames)
            {
                if (d.currentAssigned == displayFrameData.assigned.Both) return true;
                if (d.currentAssigned != displayFrameData.assigned.None)
                {
                    if (d.currentAssigned == displayFrameData.assigned.Carson) isCarsonA = true;
                    else if (d.currentAssigned == displayFrameData.assigned.Hannah) isHannahA = true;
                    if (isCarsonA & isHannahA) return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Builds the hard-coded catalog with ids 1 to 20 in the order added, which is also the
        /// order offered on screen. Calling it again would append a second copy, and getTaskData
        /// would then return the first match for each id.
        /// </summary>
        public void initialize(List<string> playSimple)
        {
            playSimpleSFX = playSimple;
            int x = 1;
            rawTaskData workingTaskData = new rawTaskData();
            workingTaskData.id = x;
            workingTaskData.baseImageName = "ClinicRabies";
            workingTaskData.bodyText = "Doctor said it is critical Hannah get a rabies shot within 24 hours.";
            workingTaskData.requiredText = "Hannah only needs to go.";
            workingTaskData.isBoth = false;
            // isHannahOnly stops moveAllFramesSelect from offering the Carson button for this
            // task.
            workingTaskData.isHannahOnly = true;
            workingTaskData.unlockVariable = "HannahBit";
            workingTaskData.resultingVariable = "HannahBitShot";
            workingTaskData.chapterLoad = "ClinicRabiesShot";
            rawTaskDataList.Add(workingTaskData);
            x++;

            workingTaskData = new rawTaskData();
            workingTaskData.id = x;
            workingTaskData.baseImageName = "JoeInterviewA";
            workingTaskData.bodyText = "Joe is Dorothy's only child and in charge of the day-to-day operation of the Dinkley farm.  He should be able to shed some light on what's really going on.";
            workingTaskData.requiredText = "Best for both of us to go.";
            workingTaskData.isBoth = true;
            workingTaskData.unlockVariable = "InteviewJoe";
            workingTaskData.resultingVariable = "JoeInterviewed";
            workingTaskData.chapterLoad = "InterviewJoe";
            rawTaskDataList.Add(workingTaskData);
            x++;

            workingTaskData = new rawTaskData();
            workingTaskData.id = x;
            workingTaskData.baseImageName = "TeddyA";
            workingTaskData.bodyText = "Teddy is the main realator in this area.  He might know more about Dorothy selling the farm.";
            workingTaskData.requiredText = "Best for both of us to go.";
            workingTaskData.isBoth = true;
            workingTaskData.unlockVariable = "TeddyInterview";
            workingTaskData.resultingVariable = "TeddyInterviewed";
            workingTaskData.chapterLoad = "TeddyInterviewCH";
            rawTaskDataList.Add(workingTaskData);
            x++;

            workingTaskData = new rawTaskData();
            workingTaskData.id = x;
            workingTaskData.baseImageName = "ZangInterviewA";
            workingTaskData.bodyText = "Joe hinted that Zang Li might be the buyer of the farm.  She is new to this area and lives with her daughter and son-n-law.";
            workingTaskData.requiredText = "Best for both of us to go.";
            workingTaskData.isBoth = true;
            workingTaskData.unlockVariable = "ZangInterview";
            workingTaskData.resultingVariable = "ZangInterviewed";
            workingTaskData.chapterLoad = "ZangInterview";
            rawTaskDataList.Add(workingTaskData);
            x++;

            //2 routes
            workingTaskData = new rawTaskData();
            workingTaskData.id = x;
            workingTaskData.baseImageName = "LibraryA";
            workingTaskData.bodyText = "The library might be able to give us some local history or a good excuse for Carson to get distracted.";
            workingTaskData.requiredText = "Requires only one of us.";
            workingTaskData.isBoth = false;
            workingTaskData.unlockVariable = "LibraryVisit";
            workingTaskData.resultingVariable = "LibraryVisited";
            // Both characters share this chapter name; for a Carson player, specialCheck rewrites
            // it to LibraryCarson.
            workingTaskData.chapterLoad = "LibraryHannah";
            // specialCheck adds the variables from the list matching whoever is assigned, so the
            // same task leaves different traces for each character.
            workingTaskData.CarsonVariables.Add("LibraryCarson");
            workingTaskData.HannahVariables.Add("LibraryHannah");
            rawTaskDataList.Add(workingTaskData);
            x++;

            workingTaskData = new rawTaskData();
            workingTaskData.id = x;
            workingTaskData.baseImageName = "LibraryA";
            workingTaskData.bodyText = "Hannah has been banned from the library.  Carson thinks he can be more successful.";
            workingTaskData.requiredText = "Only Carson can go.";
            workingTaskData.isBoth = false;
            // This unlock name matches the Hannah variable of the previous task. Once it is in the
            // save data, this Carson-only follow-up appears.
            workingTaskData.unlockVariable = "LibraryHannah";
            workingTaskData.resultingVariable = "LibraryCarsonAttempt";
            workingTaskData.chapterLoad = "LibraryHannah";
            // isCarsonOnly hides the Hannah button for this task.
            workingTaskData.isCarsonOnly = true;
            rawTaskDataList.Add(workingTaskData);
            x++;

            //first visit
            workingTaskData = new rawTaskData();
            workingTaskData.id = x;
            workingTaskData.baseImageName = "CityHallA";
            workingTaskData.bodyText = "It might be good to know the legal ownership details and history of the Dinkley farm.  Carson seems too eager to do this task.";
            workingTaskData.requiredText = "Requires only one of us.";
            workingTaskData.isBoth = false;
            workingTaskData.unlockVariable = "CityHallVisit";
            workingTaskData.resultingVariable = "CityHallVisted";
            // For a Hannah player, specialCheck replaces this and the next two City Hall chapters
            // with CityHallHannah, so Hannah's visit is the same at every stage.
            workingTaskData.chapterLoad = "CityHallCarsonA";
            workingTaskData.CarsonVariables.Add("CityHallCarson");
            workingTaskData.HannahVariables.Add("CityHallHannah");
            rawTaskDataList.Add(workingTaskData);
            x++;
            //second visit

            workingTaskData = new rawTaskData();
            workingTaskData.id = x;
            workingTaskData.baseImageName = "CityHallA";
            workingTaskData.bodyText = "It might be good to know the legal ownership details and history of the Dinkley farm.  Carson has already tried and failed at this once.";
            workingTaskData.requiredText = "Requires only one of us.";
            workingTaskData.isBoth = false;
            workingTaskData.unlockVariable = "CityHallVisitB";
            workingTaskData.resultingVariable = "CityHallVistedB";
            workingTaskData.chapterLoad = "CityHallCarsonB";
            workingTaskData.CarsonVariables.Add("CityHallCarsonB");
            workingTaskData.HannahVariables.Add("CityHallHannah");
            rawTaskDataList.Add(workingTaskData);
            x++;

            //third attempt
            workingTaskData = new rawTaskData();
            workingTaskData.id = x;
            workingTaskData.baseImageName = "CityHallA";
            workingTaskData.bodyText = "It might be good to know the legal ownership details and history of the Dinkley farm.  Carson has yet to complete this task.";
            workingTaskData.requiredText = "Requires only one of us.";
            workingTaskData.isBoth = false;
            workingTaskData.unlockVariable = "CityHallVisitC";
            workingTaskData.resultingVariable = "CityHallVistedC";
            workingTaskData.chapterLoad = "CityHallCarsonC";
            workingTaskData.CarsonVariables.Add("CityHallCarsonC");
            workingTaskData.HannahVariables.Add("CityHallHannah");
            rawTaskDataList.Add(workingTaskData);
            x++;

            workingTaskData = new rawTaskData();
            workingTaskData.id = x;
            workingTaskData.baseImageName = "HistoricSocietyA";
            workingTaskData.bodyText = "The Historic Society may have some history on the farm.  Carson cannot go alone - it would be like a kid in a candy shop.";
            workingTaskData.requiredText = "Best for both of us to go.";
            workingTaskData.isBoth = true;
            workingTaskData.unlockVariable = "HistoricSocietyVisit";
            workingTaskData.resultingVariable = "HistoricSocietyVisited";
            workingTaskData.chapterLoad = "HistoricSocietyVisit";
            rawTaskDataList.Add(workingTaskData);
            x++;

            workingTaskData = new rawTaskData();
            workingTaskData.id = x;
            workingTaskData.baseImageName = "BackgroundCheckZang";
            workingTaskData.bodyText = "It would be good to get more info on Zang Li and her son-n-law.  *Hannah Note - Don't assign this to Carson!";
            workingTaskData.requiredText = "Solo job";
            // Solo tasks carry both variable lists, so whichever character takes the job records a
            // different outcome.
            workingTaskData.isBoth = false;
            workingTaskData.unlockVariable = "ZangBackgroundCheck";
            workingTaskData.resultingVariable = "ZangBackgroundChecked";
            workingTaskData.chapterLoad = "BackgroundResearch";
            workingTaskData.HannahVariables.Add("HannahBackgroundCheck");
            workingTaskData.CarsonVariables.Add("CarsonBackgroundCheck");
            rawTaskDataList.Add(workingTaskData);
            x++;
            
            workingTaskData = new rawTaskData();
            workingTaskData.id = x;
            workingTaskData.baseImageName = "BackgroundCheckZang";
            workingTaskData.bodyText = "Carson wants to re-check Hannah's findings on Zang.  He is concerned about the validity of her research.";
            workingTaskData.requiredText = "Carson only job";
            workingTaskData.isBoth = false;
            workingTaskData.isCarsonOnly = true;
            workingTaskData.unlockVariable = "CarsonReCheck";
            workingTaskData.resultingVariable = "CarsonReChecked";
            workingTaskData.chapterLoad = "BackgroundResearch";
            rawTaskDataList.Add(workingTaskData);
            x++;

            workingTaskData = new rawTaskData();
            workingTaskData.id = x;
            workingTaskData.baseImageName = "CrossExamineJoeA";
            workingTaskData.bodyText = "Check with Joe on the timetable for selling the farm.  Teddy says Dorothy was scared into selling.  Dorothy says she tried to sell it first and then the scarecrow shows up.";
            workingTaskData.requiredText = "Solo job";
            workingTaskData.isBoth = false;
            workingTaskData.unlockVariable = "JoeCrossExamine";
            workingTaskData.resultingVariable = "JoeCrossExamined";
            workingTaskData.HannahVariables.Add("HannahJoeCheck");
            workingTaskData.CarsonVariables.Add("CarsonJoeCheck");
            workingTaskData.chapterLoad = "JoeCrossExamine";
            rawTaskDataList.Add(workingTaskData);
            x++;
            
            workingTaskData = new rawTaskData();
            workingTaskData.id = x;
            workingTaskData.baseImageName = "CrossExamineZang";
            workingTaskData.bodyText = "We have more details about Zang and John...it might be enough to get them to talk.";
            workingTaskData.requiredText = "Solo job";
            workingTaskData.isBoth = false;
            workingTaskData.unlockVariable = "ZangCrossExamine";
            workingTaskData.resultingVariable = "ZangCrossExamined";
            workingTaskData.HannahVariables.Add("HannahZangCheck");
            workingTaskData.CarsonVariables.Add("CarsonZangCheck");
            workingTaskData.chapterLoad = "ZangCrossExamine";
            rawTaskDataList.Add(workingTaskData);
            x++;

            workingTaskData = new rawTaskData();
            workingTaskData.id = x;
            workingTaskData.baseImageName = "CrossExamineTeddyA";
            workingTaskData.bodyText = "Check timetable again with Teddy.  Teddy says Dorothy was scared into selling.  Dorothy says she tried to sell it first and then the scarecrow shows up.";
            workingTaskData.requiredText = "Solo job";
            workingTaskData.isBoth = false;
            workingTaskData.unlockVariable = "TeddyCrossExamine";
            workingTaskData.resultingVariable = "TeddyCrossExamined";
            workingTaskData.HannahVariables.Add("HannahTeddyCheck");
            workingTaskData.CarsonVariables.Add("CarsonTeddyCheck");
            workingTaskData.chapterLoad = "TeddyCrossExamine";
            rawTaskDataList.Add(workingTaskData);
            x++;

            workingTaskData = new rawTaskData();
            workingTaskData.id = x;
            workingTaskData.baseImageName = "CrossExamineDorothyA";
            workingTaskData.bodyText = "See if Dorothy will reveal the buyer for the farm.  Revalidate the timeline for selling the farm and first appearance of the scarecrow.";
            workingTaskData.requiredText = "Solo job";
            workingTaskData.isBoth = false;
            workingTaskData.unlockVariable = "DorothyCrossExamineA";
            workingTaskData.resultingVariable = "DorothyCrossExaminedA";
            workingTaskData.HannahVariables.Add("HannahVisitDorothy");
            workingTaskData.CarsonVariables.Add("CarsonVisitDorothy");
            workingTaskData.chapterLoad = "DorothyCrossExamine";
            rawTaskDataList.Add(workingTaskData);
            x++;



            //library break in to get key if not already done
            workingTaskData = new rawTaskData();
            workingTaskData.id = x;
            workingTaskData.baseImageName = "LibraryUnlockDoor";
            workingTaskData.bodyText = "We have the key to the historic section of the library.  This might crack the case wide open!";
            workingTaskData.requiredText = "Best for both of us to go.";
            workingTaskData.isBoth = true;
            workingTaskData.unlockVariable = "HasKey";
            workingTaskData.resultingVariable = "HasKeyC";
            workingTaskData.chapterLoad = "LibraryReturnKey";
            rawTaskDataList.Add(workingTaskData);
            x++;

            workingTaskData = new rawTaskData();
            workingTaskData.id = x;
            workingTaskData.baseImageName = "GetKeyDorothy";
            workingTaskData.bodyText = "We need the library key to see what Dorothy is hiding.  We both should go to make sure there isn't any more mistakes!";
            workingTaskData.requiredText = "Best for both of us to go.";
            workingTaskData.isBoth = true;
            workingTaskData.unlockVariable = "GetKey";
            workingTaskData.resultingVariable = "GetKeyC";
            workingTaskData.chapterLoad = "DorothyStealKey";
            rawTaskDataList.Add(workingTaskData);
            x++;

            //confront dorothy
            workingTaskData = new rawTaskData();
            workingTaskData.id = x;
            workingTaskData.baseImageName = "ConfrontDorothy";
            workingTaskData.bodyText = "Dorothy has been reluctant to talk about the buyer.  Knowing the dirty secret of Jacob Dinkley, we should be able to get her to talk.";
            workingTaskData.requiredText = "Best for both of us to go.";
            workingTaskData.isBoth = true;
            workingTaskData.unlockVariable = "DorothyConfront";
            workingTaskData.resultingVariable = "DorothyConfrontC";
            workingTaskData.chapterLoad = "DorothyConfrontation";
            // The only task that overrides the default music; at Shutdown this name goes into the
            // save data instead of the default.
            workingTaskData.music = "MusicTangleMellow";
            rawTaskDataList.Add(workingTaskData);
            x++;

            workingTaskData = new rawTaskData();
            workingTaskData.id = x;
            workingTaskData.baseImageName = "ConfrontZang";
            workingTaskData.bodyText = "Zang and John Li must know about Jacob Dinkley.  Using this information, we should be able to get them to talk.";
            workingTaskData.requiredText = "Best for both of us to go.";
            workingTaskData.isBoth = true;
            workingTaskData.unlockVariable = "ZangConfront";
            workingTaskData.resultingVariable = "ZangConfrontC";
            workingTaskData.chapterLoad = "ZangConfrontation";
            // The last entry adds no increment, so the ids end at 20.
            rawTaskDataList.Add(workingTaskData);

            
        }

        /// <summary>
        /// Top-level phases of the screen, switched only inside update and the helpers it calls.
        /// </summary>
        private enum baseState
        {
            Startup,
            MainDisplay,
            ShiftFramesUp,
            ShiftFramesDown,
            SelectTask,
            Shutdown
        }
        /// <summary>
        /// Steps within a phase. Starting is one-time setup, or the slide-in in MainDisplay. Start
        /// means frames are animating, and Waiting means input is read.
        /// </summary>
        private enum miniState
        {
            Starting,
            Start,
            Waiting,
            Ending,
            End

        }
        /// <summary>
        /// Adjusts loadChapter for the player's character and rebuilds addVariables from the
        /// current assignments. It must run after loadChapter is copied from the task.
        /// </summary>
        private void specialCheck()
        {
            if (isPlayerHannah)
            {
                if (loadChapter == "CityHallCarsonA")
                {
                    loadChapter = "CityHallHannah";
                }
                else if (loadChapter == "CityHallCarsonB")
                {
                    loadChapter = "CityHallHannah";
                }
                else if (loadChapter == "CityHallCarsonC")
                {
                    loadChapter = "CityHallHannah";
                }

            }
            else
            {
                if (loadChapter == "LibraryHannah")
                {
                    loadChapter = "LibraryCarson";
                }
            }

            //add the variables based on what is assigned for the given task
            addVariables.Clear();
            // Each assigned frame adds its task's resulting variable, so that task leaves the list
            // on the next updateTaskList. A Hannah or Carson assignment also adds that character's
            // variables, while Both adds none. For example, Carson on a solo task adds its
            // resulting variable and then its Carson entries.
            foreach (displayFrameData d in frames)
            {
                if (d.currentAssigned != displayFrameData.assigned.None)
                {
                    addVariables.Add(getTaskData(d.taskId).resultingVariable);
                    if (d.currentAssigned == displayFrameData.assigned.Hannah)
                    {
                        foreach (string k in getTaskData(d.taskId).HannahVariables)
                        {
                            addVariables.Add(k);
                        }
                    }
                    else if (d.currentAssigned == displayFrameData.assigned.Carson)
                    {
                        foreach (string k in getTaskData(d.taskId).CarsonVariables)
                        {
                            addVariables.Add(k);
                        }
                    }
                }
            }
            
        }
        
        /// <summary>
        /// Prepares the slide into selection for the four visible positions, offset + 1 to offset +
        /// 4; frames outside the view are left alone.
        /// </summary>
        private void adjustFrameForTaskSelection()
        {
            //we shouldn't adjust the data itself, just the position in relation to the selection
            foreach (displayFrameData d in frames)
            {
                if (d.positionId > startFrameOffset & d.positionId < startFrameOffset + 5)
                {
                    // With offset 0 and slot 3, frame 3 moves from 343 to 163, frame 1 from 163 to
                    // -137, frame 2 from 253 to -47 and frame 4 from 433 to 733.
                    if (d.positionId == currentSelection + startFrameOffset) d.targetPosition.Y = 163;
                    else if (d.positionId < currentSelection + startFrameOffset) d.targetPosition.Y = d.position.Y - 300;
                    else d.targetPosition.Y = d.position.Y + 300;
                    // Each slide restarts from wherever the frame is drawn now, with delta back at
                    // 0 and the highlight cleared.
                    d.startPosition = d.position;
                    d.delta = 0;
                    d.isAnimating = true;
                    d.isOn = true;
                    d.isSelected = false;
                }
            }
        }
        /// <summary>
        /// Undoes the selection layout by sending each visible frame back to its slot: the slot
        /// index is positionId - offset - 1. With offset 2, positionId 4 gets index 1 and y 253.
        /// </summary>
        private void adjustFrameForTaskDisplay()
        {
            //we shouldn't adjust the data itself, just the position in relation to the selection
            int newTarget = 0;
            foreach (displayFrameData d in frames)
            {
                if (d.positionId > startFrameOffset & d.positionId < startFrameOffset + 5)
                {
                    newTarget = d.positionId - startFrameOffset - 1;
                    d.targetPosition = new Vector2(225, 163+90*newTarget);


                    d.startPosition = d.position;
                    d.delta = 0;
                    d.isAnimating = true;
                    d.isOn = true;
                    d.isSelected = false;
                }
            }
        }
        /// <summary>
        /// Advances every animating frame toward its target along a smoothstep curve. The shift
        /// ends on the first update in which no frame was animating, which is one update after the
        /// last frame arrives.
        /// </summary>
        private void moveAllFrames(GameTime gameTime)
        {
       
            //move the animating frames into their positions
            didSomething = false;
            foreach (displayFrameData d in frames)
            if (d.isAnimating)
            {
                didSomething = true;
                d.delta += gameTime.ElapsedGameTime.TotalMilliseconds / moveTimeSpanA.TotalMilliseconds;
                d.position = Vector2.SmoothStep(d.startPosition, d.targetPosition, (float)d.delta); //what is actually drawn
                if (d.delta >= 1)
                {
                    d.isAnimating = false;
                    d.delta = 1;
                }
            }
            if (!didSomething)
            {
                updateDisplayArrowLogic();
            }
            //goes to waiting logic
        }

        /// <summary>
        /// Called only when a scroll animation ends. A selection of 4 means the list moved up, and
        /// anything else means it moved down. The offset changes by one, the frames outside the
        /// four slots are hidden, and the selection slot stays the same.
        /// </summary>
        private void  updateDisplayArrowLogic()
        {
            //routine for on, off, and select state for each frame
            currentMiniState = miniState.Waiting;
            myBaseState = baseState.MainDisplay;
            pauseCount = 100;
            frameSelectCount = 0;
            //move it from current selection - either up or down and turn off exiting frame
            if(currentSelection==4)
            {
                // Before the increment, positions startFrameOffset and startFrameOffset + 1 lie
                // above the top slot.
                getFrameData(startFrameOffset).isOn = false;
                getFrameData(startFrameOffset + 1).isOn = false;
                startFrameOffset++;
                // The frame that slid into the bottom slot, the old offset + 5, becomes the
                // highlighted one, so the cursor stays in slot 4.
                getFrameData(startFrameOffset+currentSelection).isSelected = true;
            }
            else
            {
                // Before the decrement, positions startFrameOffset + 4 and startFrameOffset + 5
                // lie below the bottom slot.
                getFrameData(startFrameOffset+4).isOn = false;
                getFrameData(startFrameOffset + 5).isOn = false;
                startFrameOffset--;
                // The frame that slid into the top slot, the old offset, becomes the highlighted
                // one, and the cursor stays in slot 1.
                getFrameData(startFrameOffset + currentSelection).isSelected = true;
            }

            // The offset has changed, so the arrows are recomputed for the new view.
            displayMoreArrows();
        }
        /// <summary>
        /// Same smoothstep animation as moveAllFrames. Once nothing moves, it switches to Waiting
        /// and works out which assignments the open task allows.
        /// </summary>
        private void moveAllFramesSelect(GameTime gameTime)
        {
            didSomething = false;
            foreach (displayFrameData d in frames)
            {
                if (d.isAnimating)
                {
                    didSomething = true;
                    d.delta += gameTime.ElapsedGameTime.TotalMilliseconds / moveTimeSpanA.TotalMilliseconds;
                    d.position = Vector2.SmoothStep(d.startPosition, d.targetPosition, (float)d.delta); //what is actually drawn
                    if (d.delta >= 1)
                    {
                        d.isAnimating = false;
                        d.delta = 1;
                    }
                }
            }
            if (!didSomething)
            {
                currentMiniState = miniState.Waiting;
                // A task marked isBoth offers only the Both button. Any other task starts with
                // Carson and Hannah allowed, then drops a character if the task is restricted to
                // the other one.
                if(getTaskData(getFrameData(currentSelection+startFrameOffset).taskId).isBoth)
                {
                    isAssignBoth = true;
                }
                else
                {
                    isAssignCarson = true;
                    isAssignHannah = true;
                    if (getTaskData(getFrameData(currentSelection + startFrameOffset).taskId).isCarsonOnly) isAssignHannah = false;
                    else if (getTaskData(getFrameData(currentSelection + startFrameOffset).taskId).isHannahOnly) isAssignCarson = false;
                    // A character already assigned on any frame cannot be assigned again, so each
                    // character holds at most one task until the screen completes.
                    foreach (displayFrameData d in frames)
                    {
                        if (d.currentAssigned == displayFrameData.assigned.Carson) isAssignCarson = false;
                        else if (d.currentAssigned == displayFrameData.assigned.Hannah) isAssignHannah = false;
                    }
                }
            }
        }

        
        /// <summary>
        /// The up arrow shows if any frame lies above the view, at positionId ≤ offset. The down
        /// arrow shows if any frame lies below it, at positionId &gt; offset + 4. With six frames
        /// at offset 0, only the down arrow shows.
        /// </summary>
        private void displayMoreArrows()
        {
            displayMoreDown = false;
            displayMoreUp = false;
            foreach (displayFrameData d in frames)
            {
                if (d.isValid & d.positionId < startFrameOffset + 1)
                {
                    displayMoreUp = true;
                    break;
                }
            }
            foreach (displayFrameData d in frames)
            {
                if (d.isValid & d.positionId > (startFrameOffset + 4))
                {
                    displayMoreDown = true;
                    break;
                }
            }
        }
        /// <summary>
        /// Fading out drops the level by 10 and snaps to 0 once it is below 30: 255, 245, … 35, 25,
        /// 0. Fading in adds 7 and snaps to 255 past 246. The alpha checks stop each direction once
        /// it is finished, and neither path can wrap the byte.
        /// </summary>
        private void fadeSelectColor(bool isFadeOut)
        {
            if (isFadeOut)
            {
                if (selectColor.A != 0)
                {
                    if (selectLevel < 30)
                    {
                        selectLevel = 0;
                    }
                    else
                    {
                        selectLevel -= 10;
                    }
                    selectColor = new Color(selectLevel, selectLevel, selectLevel, selectLevel);
                }
            }
            else
            {
                if (selectColor.A != 255)
                {
                    selectLevel += 7;
                    if (selectLevel > 246)
                    {
                        selectLevel = 255;
                    }
                    selectColor = new Color(selectLevel, selectLevel, selectLevel, selectLevel);

                }
            }
        }

/// <summary>
/// Sets one-slot shift targets for positions offset to offset + 5, which covers the four visible
/// frames and one on each side. Upward: positionId - offset - 1 feeds y = 73 + 90·n, so the top
/// frame goes to 73 and offset + 5 lands in slot 4 at 433. Downward: positionId - offset + 1 sends
/// position offset to 163 and the top frame to 253. All six are switched on so they are drawn while
/// moving.
/// </summary>
private void updateFramesTargets(bool isDown)
        {
            foreach (displayFrameData d in frames)
            {
                if (d.positionId > (startFrameOffset - 1) & d.positionId < startFrameOffset+6)
                {
                    if (isDown) adjuster = d.positionId - startFrameOffset + 1;
                    else adjuster = d.positionId - (startFrameOffset+1);
                    d.targetPosition = new Vector2(225, 73 + 90 * adjuster);
                    d.startPosition = d.position;
                    d.delta = 0;
                    d.isAnimating = true;
                    d.isOn = true;
                    d.isSelected = false;
                }
            }
        }
        /// <summary>
        /// Builds the selection text from the cursor's task: the wrapped body text, a blank line,
        /// then the requirement text. The latch keeps it from being rebuilt on every update.
        /// </summary>
        private void drawSelectText()
        {
            if (!isDisplayText)
            {
                isDisplayText = true;
                isAssignButtons = true;
                mySelectText = myCoreDisplayElements.parseText(getTaskData(getFrameData(currentSelection + startFrameOffset).taskId).bodyText, myCoreDisplayElements.myPDAFontRegular, 600);
                mySelectText = mySelectText + "\n\n" + getTaskData(getFrameData(currentSelection + startFrameOffset).taskId).requiredText; 
            }
        }
        /// <summary>
        /// Handles one stick step. The cursor moves within the four slots while a visible frame
        /// lies that way. At slot 4 or slot 1 it starts a list shift if a frame exists beyond the
        /// view; otherwise nothing happens.
        /// </summary>
        private void tryMove(GamePadControl.direction direction)
        {
            // isOn marks visible frames, so this succeeds only when the slot below holds a shown
            // frame. With three frames and the cursor in slot 3, no branch matches.
            if (direction == GamePadControl.direction.S & getFrameData(currentSelection + startFrameOffset + 1).isOn)
            {//there is another frame below, so advance selection
                playSimpleSFX.Add("ScrollE");
                pauseCount = 100;
                frameSelectCount = 0;
                getFrameData(currentSelection + startFrameOffset).isSelected = false;
                currentSelection++;
                // The cap keeps currentSelection within the four slots.
                if (currentSelection > 4) currentSelection = 4;//safety
                getFrameData(currentSelection + startFrameOffset).isSelected = true;
            }
            else if (direction == GamePadControl.direction.S & currentSelection == 4 & getFrameData(currentSelection + startFrameOffset + 1).isValid)
            {//there are more frames below, so shift the list up
                // At slot 4 with a real frame beyond the view, the list shifts instead of the
                // cursor moving; the cursor frame stays highlighted until the shift ends.
                playSimpleSFX.Add("Arcade Action 04");
                myBaseState = baseState.ShiftFramesUp;
                currentMiniState = miniState.Starting;
            }
            else if ((direction == GamePadControl.direction.N) & (currentSelection > 1))
            {//there is another frame above, so move selection up
                playSimpleSFX.Add("ScrollE");
                pauseCount = 100;
                frameSelectCount = 0;
                getFrameData(currentSelection + startFrameOffset).isSelected = false;
                currentSelection--;
                if (currentSelection < 1) currentSelection = 1;//safety again
                getFrameData(currentSelection + startFrameOffset).isSelected = true;
            }
            else if ((direction == GamePadControl.direction.N) & (currentSelection == 1) & (getFrameData(startFrameOffset).isValid))
            {//there are more frames above, so shift the list down
                // At offset 0 the lookup asks for positionId 0, which gets the invalid
                // placeholder, so the list never shifts down past its top.
                playSimpleSFX.Add("Arcade Action 04");
                myBaseState = baseState.ShiftFramesDown;
                currentMiniState = miniState.Starting;
            }

        }
        /// <summary>
        /// Staggers the slide-in: each visible frame switches on once the one above it is a quarter
        /// of the way through its slide. The state ends on the first update in which no frame was
        /// animating, and the highlight is then put on the cursor frame.
        /// </summary>
        public void startUpFrames(GameTime gameTime)
        {
            count = 0;
            foreach (displayFrameData d in frames)
            {
                if (d.isAnimating & d.isOn)
                {
                    count++;
                    d.delta += gameTime.ElapsedGameTime.TotalMilliseconds / moveTimeSpanA.TotalMilliseconds;
                    d.position = Vector2.SmoothStep(d.startPosition, d.targetPosition, (float)d.delta); //what is actually drawn
                    if (d.delta >= 1)
                    {
                        d.isAnimating = false;
                        d.delta = 1;
                    }
                }
            }
            // A delta of 0 on the first visible frame means it has not started. count = 1 stops
            // the state ending on this same update. An empty list has no first frame to start.
            if (getFrameData(1 + startFrameOffset).delta == 0 & getFrameData(1 + startFrameOffset).isValid)
            {
                turnOnFrame(1 + startFrameOffset);
                count = 1;
            }
            else if (getFrameData(1 + startFrameOffset).delta >= 0.25 & frames.Count() >= 2 & !getFrameData(startFrameOffset + 2).isOn)
                turnOnFrame(startFrameOffset + 2);
            else if (getFrameData(startFrameOffset + 2).delta >= 0.25 & getFrameData(startFrameOffset + 3).isValid & !getFrameData(startFrameOffset + 3).isOn)
                turnOnFrame(startFrameOffset + 3);
            else if (getFrameData(startFrameOffset + 3).delta >= 0.25 & getFrameData(startFrameOffset + 4).isValid & !getFrameData(startFrameOffset + 4).isOn)
                turnOnFrame(startFrameOffset + 4);
            // An update with count 0 also handles an empty list: the highlight lands on a
            // throwaway placeholder, and the state still reaches Waiting.
            if (count == 0)
            {
                getFrameData(currentSelection + startFrameOffset).isSelected = true;
                currentMiniState = miniState.Waiting;
            }

        }
        /// <summary>
        /// Starts a frame only if it is not already moving. delta is not reset here; it relies on
        /// the 0 left by construction or by the adjust methods.
        /// </summary>
        private bool turnOnFrame(int id)
        {
            foreach (displayFrameData d in frames)
            {
                if (d.positionId == id & !d.isAnimating)
                {
                    d.isAnimating = true;
                    d.isOn = true;
                    return false;//signifies that this is a good frame
                }

            }
            return true; //cannot get data
        }
        /// <summary>
        /// Returns the frame at a list position, or a new placeholder marked invalid. Writes to the
        /// placeholder are discarded, so callers can address positions past either end without
        /// checks.
        /// </summary>
        private displayFrameData getFrameData(int positionId)
        {
            foreach (displayFrameData d in frames)
            {
                if (d.positionId == positionId) return d;
            }
            displayFrameData placeholder = new displayFrameData();
            placeholder.isValid = false;
            return placeholder;
        }


        /// <summary>
        /// Draws nothing until turnOn. Each sprite uses its own layer depth: the black overlay at
        /// 0.992 and the text at about 0.994, with the frames in between.
        /// </summary>
        public void draw(SpriteBatch spriteBatch, SaveData saveData)
        {
            if(isActive)
            {
                // The overlay is drawn only once the Shutdown fade has started.
                if (blackLevel != 0) spriteBatch.Draw(myCoreDisplayElements.getTexture("ToDoApp"), Vector2.Zero, myCoreDisplayElements.spriteRDM.getSpriteRectangle("ToDoApp", "Black", 0), blackColor, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.992f);
                spriteBatch.Draw(myCoreDisplayElements.getTexture("ToDoApp"), Vector2.Zero, myCoreDisplayElements.spriteRDM.getSpriteRectangle("ToDoApp", "ToDoFG", 0), baseColor, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.972f);
                spriteBatch.Draw(myCoreDisplayElements.getTexture("ToDoApp"), bgPosition, myCoreDisplayElements.spriteRDM.getSpriteRectangle("ToDoApp", "ToDoBG", 0), baseColorBG, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.962f);
                spriteBatch.Draw(myCoreDisplayElements.getTexture("ToDoApp"), toDoTextPosition, myCoreDisplayElements.spriteRDM.getSpriteRectangle("ToDoApp", "TODOText", 0), baseColor, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.973f);
                foreach (displayFrameData d in frames)
                {
                    if (d.isOn)
                    {
                        // The highlight sprite is chosen by frameSelectCount, which walks through
                        // its animation frames.
                        if (d.isSelected) spriteBatch.Draw(myCoreDisplayElements.getTexture("ToDoApp"), d.position, myCoreDisplayElements.spriteRDM.getSpriteRectangle("ToDoApp", "FrameSelected", frameSelectCount), baseColor, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.9632f);
                        spriteBatch.Draw(myCoreDisplayElements.getTexture("ToDoApp"), d.position, myCoreDisplayElements.spriteRDM.getSpriteRectangle("ToDoApp", "FrameA", 0), baseColor, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.963f);
                        spriteBatch.Draw(myCoreDisplayElements.getTexture("ToDoApp"), d.position, myCoreDisplayElements.spriteRDM.getSpriteRectangle("ToDoApp", getTaskData(d.taskId).baseImageName, 0), baseColor, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.964f);
                        // A negative origin shifts the sprite, so the assignment badge sits 700
                        // pixels right of and 11 below the frame's top-left.
                        if (d.currentAssigned == displayFrameData.assigned.Carson) spriteBatch.Draw(myCoreDisplayElements.getTexture("ToDoApp"), d.position, myCoreDisplayElements.spriteRDM.getSpriteRectangle("ToDoApp", "CarsonA", 0), baseColor, 0f, new Vector2(-700,-11), 1f, SpriteEffects.None, 0.9641f);
                        if (d.currentAssigned == displayFrameData.assigned.Hannah) spriteBatch.Draw(myCoreDisplayElements.getTexture("ToDoApp"), d.position, myCoreDisplayElements.spriteRDM.getSpriteRectangle("ToDoApp", "HannahA", 0), baseColor, 0f, new Vector2(-700, -11), 1f, SpriteEffects.None, 0.9641f);

                    }
                }

                if (displayMoreDown) spriteBatch.Draw(myCoreDisplayElements.getTexture("ToDoApp"), moreDownPosition, myCoreDisplayElements.spriteRDM.getSpriteRectangle("ToDoApp", "ArrowDown", 0), baseColorCycle, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.974f);
                // The up arrow reuses the down-arrow sprite, flipped vertically.
                if (displayMoreUp) spriteBatch.Draw(myCoreDisplayElements.getTexture("ToDoApp"), moreUpPosition, myCoreDisplayElements.spriteRDM.getSpriteRectangle("ToDoApp", "ArrowDown", 0), baseColorCycle, 0f, Vector2.Zero, 1f, SpriteEffects.FlipVertically, 0.974f); //make this upside down
                // While a task is open, draw shows Back plus whichever assign buttons apply;
                // otherwise it shows the single Select button.
                if (isAssignButtons)
                {
                    spriteBatch.Draw(myCoreDisplayElements.getTexture("ToDoApp"), backPosition, myCoreDisplayElements.spriteRDM.getSpriteRectangle("ToDoApp", "BackButton", 0), selectColor, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.974f);
                    if (isAssignCarson) spriteBatch.Draw(myCoreDisplayElements.getTexture("ToDoApp"), carsonPosition, myCoreDisplayElements.spriteRDM.getSpriteRectangle("ToDoApp", "AssignCarson", 0), selectColor, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.974f);
                    if (isAssignHannah) spriteBatch.Draw(myCoreDisplayElements.getTexture("ToDoApp"), hannahPosition, myCoreDisplayElements.spriteRDM.getSpriteRectangle("ToDoApp", "AssignHannah", 0), selectColor, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.974f);
                    if (isAssignBoth) spriteBatch.Draw(myCoreDisplayElements.getTexture("ToDoApp"), bothPosition, myCoreDisplayElements.spriteRDM.getSpriteRectangle("ToDoApp", "AssignBoth", 0), selectColor, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.974f);

                    

                }
                else spriteBatch.Draw(myCoreDisplayElements.getTexture("ToDoApp"), selectButtonPosition, myCoreDisplayElements.spriteRDM.getSpriteRectangle("ToDoApp", "Select", 0), selectColor, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.974f);

                if (isDisplayText)
                {
                    // This runs along with update's own fade-in call while a task is open, so the
                    // buttons fade in at twice the per-update rate.
                    fadeSelectColor(false);
                    //basic white
                    spriteBatch.DrawString(myCoreDisplayElements.MainFontRegular, mySelectText, textPosition, Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.9941f);
                    //shadow
                    spriteBatch.DrawString(myCoreDisplayElements.MainFontRegular, mySelectText, new Vector2(textPosition.X + 1, textPosition.Y + 1), Color.Black, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.994f);
                }

            }
        }

        /// <summary>
        /// One on-screen task card: its list position, its animation state and its assignment.
        /// isValid is false only on placeholders from getFrameData, so it tells real frames apart
        /// from lookups that missed.
        /// </summary>
        public class displayFrameData
        {
            public int positionId = 0;

            /// <summary>
            /// (225, 600) is where every new frame starts, and it slides up from here on first
            /// display.
            /// </summary>
            public Vector2 position = new Vector2(225, 600);
            public Vector2 startPosition = new Vector2(225, 600);
            public Vector2 targetPosition = new Vector2(225, 600);

            /// <summary>
            /// Slide progress from 0 to 1, clamped to 1 when a slide ends.
            /// </summary>
            public double delta = 0;
            public bool isOn = false;
            public bool isAnimating = false;

            public int taskId = -1;

            public bool isSelected = false;
            //for addressing data:
            public bool isValid = true;
            public bool isBoth = false;

            /// <summary>
            /// None is the default, and clearAllOtherSelections restores it on every frame.
            /// </summary>
            public enum assigned
            {
                Carson,
                Hannah,
                Both,
                None
            }
            public assigned currentAssigned = assigned.None;
        }
        /// <summary>
        /// One catalog entry: save-variable gates, display text, the chapter to load, and the extra
        /// variables and sounds applied when it is chosen.
        /// </summary>
        public class rawTaskData
        {
            public int id = -1;
            /// <summary>
            /// unlockVariable and resultingVariable decide whether updateTaskList offers the task.
            /// </summary>
            public string unlockVariable = "";
            public string resultingVariable = "";
            public string baseImageName = "";
            public string bodyText = "";

            public string requiredText = "";

            public string chapterLoad = "";
            /// <summary>
            /// initialize sets this on no task, so every catalog entry, and the default for a
            /// missing id, reports 1.
            /// </summary>
            public int sceneId = 1;
            public bool isBoth = false;
            public List<string> CarsonVariables = new List<string>();
            public List<string> HannahVariables = new List<string>();

            /// <summary>
            /// At most one restriction is honoured: moveAllFramesSelect checks isCarsonOnly first.
            /// </summary>
            public bool isCarsonOnly = false;
            public bool isHannahOnly = false;

            /// <summary>
            /// Defaults added to the save data at Shutdown for any task that does not set its own.
            /// </summary>
            public string atmosphere = "BlankAtmosphere";
            public string music = "MusicNight-Crawler";
        }


    }
}
