/*
 * Runs a joystick maze in which each position is a node and every move plays a video. An
 * initializer fills mazeNewList with one scene's node graph and picks the start node. mazeControl
 * is then polled with the pad and video status; once the last video has stopped, a usable
 * direction builds a video name from the node, looks its id up in myRefData, queues sound names
 * and steps currentMazeData to the target node. checkEvent runs before the name is built and may
 * rewrite the current node. Nodes are the same objects held in the list, so these rewrites last
 * until an initializer rebuilds it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Bureau.Data;
using Bureau.VideoData;

namespace Bureau
{
    public class MazeData
    {
        /// <summary>
        /// One maze node. An id of -1 means there is no move that way. moveLeftPost and
        /// moveRightPost are suffixes added to baseName to form the turn video name. moveForward is
        /// used as a suffix, or as the whole name for the few values listed in mazeControl.
        /// </summary>
        public class mazeStaticData
        {
            public int mazeId = -1;
            public string baseName = "";
            public string moveLeftPost = "";
            public int leftMazeId = -1;
            public string moveRightPost = "";
            public int rightMazeId = -1;
            public string moveForward = "";
            public int forwardId = -1;           
        }
        public class MazeVideoDisplayData
        {
            public int myID = -1;
            public string baseName = "";
        }
        public class MazeUnitData
        {
            public enum mazeType { Normal, Block };

            public int x = -1; //0-9
            public int y = -1; //0-9

            public int upId = -1;
            public mazeType upMazeType = mazeType.Normal;
            public int downId = -1;
            public mazeType downMazeType = mazeType.Normal;
            public int leftId = -1;
            public mazeType leftMazeType = mazeType.Normal;
            public int rightId = -1;
            public mazeType rightMazeType = mazeType.Normal;
        }
        /// <summary>
        /// Source of video ids for getVideoId. It must be assigned before a move is made, because
        /// the lookup reads its list directly.
        /// </summary>
        public RefDumpClass myRefData;
        /// <summary>
        /// Names of sounds to play. Moves, blocks and events append to it; nothing in this class
        /// removes them.
        /// </summary>
        public List<string> playSimpleSFX = new List<string>();

        public List<mazeStaticData> mazeNewList = new List<mazeStaticData>();

        /// <summary>
        /// Shown after a block or by the Hannah and Carson initializers; turns and successful
        /// forward moves clear it.
        /// </summary>
        public bool displayTextMessage = false;
        public Vector2 textPosition = new Vector2(250, 470);
        private int messageDisplayId = -1;
        /// <summary>
        /// The node the player stands on. Until an initializer runs it is an empty node whose ids
        /// are all -1.
        /// </summary>
        public mazeStaticData currentMazeData = new mazeStaticData();

        public bool isActive = false;
        public string messageText = "";
        /// <summary>
        /// Event counter used by checkEvent. In Hannah mode it counts north moves from certain
        /// nodes and is held at 4. In the other daytime mode it counts every move and is held at
        /// 16.
        /// </summary>
        private int threeStrikes = 0;
        private bool isHannah = false;

        Random myRandom = new Random();
        /// <summary>
        /// Set once the counter in checkEvent passes its threshold. The Hannah and Carson
        /// initializers clear it.
        /// </summary>
        public bool isHannahBit = false;
        public bool isCornFieldNight = false;
        public bool isMotelNight = false;

        /// <summary>
        /// When set, the next Stopped status returns pendingVideo once, before any input is read.
        /// </summary>
        bool isPendingVideo = false;
        int pendingVideo = -1;
        int previousBlockId = -1;       //for hitting the wall multiple times, only show once

        //temps
        string tempVideoName = "";
        int id = -1;
        MazeVideoDisplayData temp = new MazeVideoDisplayData();
        //end


        public void initializeHannah()
        {
            // isHannah must be set before addVideoDataMaze, because that builder picks different
            // forward moves for nodes 17 and 28 from it.
            isHannah = true;
            isCornFieldNight = false;
            isMotelNight = false;
            addVideoDataMaze();

            // Hannah starts at node 2, the StartA view whose turn suffixes begin with "West".
            currentMazeData = getMazeDataStatic(2);

            messageText = "(Use the joystick to get back to the car)";
            displayTextMessage = true;
            threeStrikes = 0;
            previousBlockId = -1;
            isHannahBit = false;
        }
        public void initializeCarson()
        {
            isHannah = false;
            isCornFieldNight = false;
            isMotelNight = false;
            addVideoDataMaze();

            // Carson starts at node 29. Its only move is forward into node 26, with the video
            // "MazeExitWest".
            currentMazeData = getMazeDataStatic(29);

            messageText = "(Move joystick forward to start - follow her cries before it is too late.)";
            threeStrikes = 0;
            previousBlockId = -1;
            displayTextMessage = true;
            isHannahBit = false;
        }
        public void initializeCornFieldNight()
        {
            isHannah = false;
            isCornFieldNight = true;
            isMotelNight = false;
            // The night setups reset the same counters but leave messageText and
            // displayTextMessage as they were.
            addVideoCornNight();

            currentMazeData = getMazeDataStatic(101);
            threeStrikes = 0;
            previousBlockId = -1;
        }
        public void initializeMotelNightA()
        {
            isHannah = false;
            isCornFieldNight = false;
            isMotelNight = true;
            addVideoMazeDataA();

            currentMazeData = getMazeDataStatic(201);
            threeStrikes = 0;
            previousBlockId = -1;
        }
        /// <summary>
        /// Appends a node without checking for a duplicate id. getMazeDataStatic returns the first
        /// match.
        /// </summary>
        public void addMazeSD(int id, string baseName, string left, int lId, string right, int rId, string forwardName, int forwardId)
        {
            mazeStaticData myMSD = new mazeStaticData();
            myMSD.mazeId = id;
            myMSD.leftMazeId = lId;
            myMSD.rightMazeId = rId;
            myMSD.forwardId = forwardId;

            myMSD.baseName = baseName;
            myMSD.moveRightPost = right;
            myMSD.moveLeftPost = left;
            myMSD.moveForward = forwardName;
            mazeNewList.Add(myMSD);
        }

        private int getRandom(int v)
        {
            // Next(v) yields 0 to v-1, so the result is 1 to v; for example getRandom(100) > 50
            // holds for 50 of its 100 values.
            return (myRandom.Next(v)) + 1;
        }
        private void addVideoCornNight()
        {
            // Each group of four nodes is one spot seen facing north, west, south and east. Left
            // and right rotate within the group. One facing per group has a forward move into the
            // next group, e.g. 102 to 105 with "CornMoveToB". Node 113 has no moves.
            mazeNewList.Clear();

            addMazeSD(101, "CornTurnA", "NW", 102, "NE", 104, "", -1);
            addMazeSD(102, "CornTurnA", "WS", 103, "WN", 101, "CornMoveToB", 105);
            addMazeSD(103, "CornTurnA", "SE", 104, "SW", 102, "", -1);
            addMazeSD(104, "CornTurnA", "EN", 101, "ES", 103, "", -1);

            addMazeSD(105, "CornTurnB", "NW", 106, "NE", 108, "", -1);
            addMazeSD(106, "CornTurnB", "WS", 107, "WN", 105, "", -1);
            addMazeSD(107, "CornTurnB", "SE", 108, "SW", 106, "", -1);
            addMazeSD(108, "CornTurnB", "EN", 105, "ES", 107, "CornMoveToC", 109);

            addMazeSD(109, "CornTurnC", "NW", 110, "NE", 112, "", -1);
            addMazeSD(110, "CornTurnC", "WS", 111, "WN", 109, "", -1);
            addMazeSD(111, "CornTurnC", "SE", 112, "SW", 110, "", -1);
            addMazeSD(112, "CornTurnC", "EN", 109, "ES", 111, "CornDToTackle", 113);

            addMazeSD(113, "CornDToTackle", "", -1, "", -1, "", -1);
        }
        private void addVideoMazeDataA()
        {
            // Same four-facing layout as the corn field. The forward video from node 212 is
            // "TruckCrash", which ends the maze in mazeControl.
            mazeNewList.Clear();
            addMazeSD(201, "CarsonTurnMotelA", "NW", 202, "NE", 204, "", -1);
            addMazeSD(202, "CarsonTurnMotelA", "WS", 203, "WN", 201, "", -1);
            addMazeSD(203, "CarsonTurnMotelA", "SE", 204, "SW", 202, "", -1);
            addMazeSD(204, "CarsonTurnMotelA", "EN", 201, "ES", 203, "CarsonWalkA", 205);

            addMazeSD(205, "CarsonMotelTurnB", "NW", 206, "NE", 208, "", -1);
            addMazeSD(206, "CarsonMotelTurnB", "WS", 207, "WN", 205, "", -1);
            addMazeSD(207, "CarsonMotelTurnB", "SE", 208, "SW", 206, "", -1);
            addMazeSD(208, "CarsonMotelTurnB", "EN", 205, "ES", 207, "CarsonMoveB", 209);

            addMazeSD(209, "CarsonMotelTurnC", "NW", 210, "NE", 212, "", -1);
            addMazeSD(210, "CarsonMotelTurnC", "WS", 211, "WN", 209, "", -1);
            addMazeSD(211, "CarsonMotelTurnC", "SE", 212, "SW", 210, "", -1);
            addMazeSD(212, "CarsonMotelTurnC", "EN", 209, "ES", 211, "TruckCrash", 213);
        }
        private void addVideoDataMaze()
        {
            // Turn videos join the group name and the suffix, e.g. node 1 turning left plays
            // "StartANorthToWest" and lands on node 2.
            mazeNewList.Clear();

            addMazeSD(1, "StartA", "NorthToWest", 2, "NorthToEast", 4, "MoveNorth",9);
            addMazeSD(2, "StartA", "WestToSouth", 3, "WestToNorth", 1, "",-1);
            addMazeSD(3, "StartA", "SouthToEast", 4, "SouthToWest", 2, "MoveSouth", 5);
            addMazeSD(4, "StartA", "EastToNorth", 1, "EastToSouth", 3, "MoveEast", 4);

            addMazeSD(5, "Swamp", "NorthToWest", 6, "NorthToEast", 8, "",-1);
            addMazeSD(6, "Swamp", "WestToSouth", 7, "WestToNorth", 5, "",-1);
            addMazeSD(7, "Swamp", "SouthToEast", 8, "SouthToWest", 6, "MoveNorth",1);
            addMazeSD(8, "Swamp", "EastToNorth", 5, "EastToSouth", 7, "",-1);

            addMazeSD(9, "MazeStart", "NorthToWest", 10, "NorthToEast", 12, "MoveNorth",13);
            addMazeSD(10, "MazeStart", "WestToSouth", 11, "WestToNorth", 9, "",-1);
            addMazeSD(11, "MazeStart", "SouthToEast", 12, "SouthToWest", 10, "MoveSouth",3);
            addMazeSD(12, "MazeStart", "EastToNorth", 9, "EastToSouth", 11, "",-1);

            addMazeSD(13, "MazeA", "NorthToWest", 14, "NorthToEast", 16, "MoveNorth",17);
            addMazeSD(14, "MazeA", "WestToSouth", 15, "WestToNorth", 13, "",-1);
            addMazeSD(15, "MazeA", "SouthToEast", 16, "SouthToWest", 14, "MoveSouth",11);
            addMazeSD(16, "MazeA", "EastToNorth", 13, "EastToSouth", 15, "MoveEast",21);

            // In Hannah mode the forward video from node 17 is "MazeBMoveNorthWolf"; in the other
            // mode it is "MazeBMoveToNorth".
            if (isHannah) addMazeSD(17, "MazeB", "NorthToWest", 18, "NorthToEast", 20, "MoveNorthWolf",28);
            else addMazeSD(17, "MazeB", "NorthToWest", 18, "NorthToEast", 20, "MoveToNorth",28);

            addMazeSD(18, "MazeB", "WestToSouth", 19, "WestToNorth", 17, "",-1);
            addMazeSD(19, "MazeB", "SouthToEast", 20, "SouthToWest", 18, "MoveSouth",15);
            addMazeSD(20, "MazeB", "EastToNorth", 17, "EastToSouth", 19, "MoveEast",24);

            addMazeSD(21, "MazeC", "NorthToWest", 22, "NorthToEast", 24, "MoveNorth",25);
            addMazeSD(22, "MazeC", "WestToSouth", 23, "WestToNorth", 21, "MoveWest",18);
            addMazeSD(23, "MazeC", "SouthToEast", 24, "SouthToWest", 22, "MoveSouth",14);
            addMazeSD(24, "MazeC", "EastToNorth", 21, "EastToSouth", 23, "",-1);

            addMazeSD(25, "MazeD", "NorthToWest", 26, "NorthToEast", 28, "",-1 );

            addMazeSD(26, "MazeD", "WestToSouth", 27, "WestToNorth", 25, "MoveWest",19);
            addMazeSD(27, "MazeD", "SouthToEast", 28, "SouthToWest", 26, "MoveSouth",23);

            // Only Hannah mode gets a forward move out of node 28, and checkEvent rewrites it so
            // the video is "MazeExit". In Carson mode, north at 28 shows the "back to the car"
            // message instead.
            if (!isHannah) addMazeSD(28, "MazeD", "EastToNorth", 25, "EastToSouth", 27, "",-1);
            else             addMazeSD(28, "MazeD", "EastToNorth", 25, "EastToSouth", 27, "ExitMaze",29);

            addMazeSD(29, "MazeExit", "", -1, "", -1, "West",26);
        }
        /// <summary>
        /// Returns a video id to cue, or -1 when nothing should start. Input is read only while
        /// currentVideoStatus is Stopped, so each move waits for the previous video to finish. A
        /// move returns getVideoId's result, which is also -1 when the name has no entry, even
        /// though currentMazeData has already advanced.
        /// </summary>
        public int mazeControl(GamePadControl myGamePad, VideoControl.VideoStatus currentVideoStatus)
        {
            //New video state, time to give the next queued cue
            if (isPendingVideo & currentVideoStatus == VideoControl.VideoStatus.Stopped)
            {
                isPendingVideo = false;
                return pendingVideo;                            //exit here, cue video
            }

            if (currentVideoStatus == VideoControl.VideoStatus.Stopped)                     //Main check - must be stopped from previous action
            {
 
                if (myGamePad.anyDirection != GamePadControl.direction.NotSet)              //check for a direction
                {
                    pendingVideo = -1;

                    if (myGamePad.anyDirection == GamePadControl.direction.W)               //check that one direction
                    {
                        // West and east hide the message even when no move exists; north hides it
                        // only on an actual move.
                        displayTextMessage = false;
                        if (currentMazeData.leftMazeId != -1)
                        {
                            // checkEvent must run before the name is built, because in Hannah mode
                            // it may replace baseName with "WolfAttackA" and clear the suffixes.
                            checkEvent(GamePadControl.direction.W);
                            playSimpleSFX.Add("LeaveTurn");

                            tempVideoName = currentMazeData.baseName + currentMazeData.moveLeftPost;
                            pendingVideo = getVideoId(tempVideoName);

                            // Given the target id, so the queued sounds depend on where the move
                            // leads, not where it starts.
                            checkForSoundAdd(currentMazeData.leftMazeId);
                          
                            // An id missing from the list yields a fresh empty node, from which no
                            // direction moves.
                            currentMazeData = getMazeDataStatic(currentMazeData.leftMazeId);

                            return pendingVideo;            //Exit here - give the video id

                        }
                    }
                    else if (myGamePad.anyDirection == GamePadControl.direction.E)
                    {
                        displayTextMessage = false;
                        if (currentMazeData.rightMazeId != -1)
                        {
                            checkEvent(GamePadControl.direction.E);
                            playSimpleSFX.Add("LeaveTurn");

                            tempVideoName = currentMazeData.baseName + currentMazeData.moveRightPost;
                            pendingVideo = getVideoId(tempVideoName);
                            checkForSoundAdd(currentMazeData.rightMazeId);
                            currentMazeData = getMazeDataStatic(currentMazeData.rightMazeId);
                            return pendingVideo;                //exit here, cue video
                        }
                        
                    }
                    else if (myGamePad.anyDirection == GamePadControl.direction.N)
                    {
                        if (currentMazeData.forwardId != -1)
                        {
                            displayTextMessage = false;
                            // For Hannah at node 28 or Carson at node 15, checkEvent sets baseName
                            // and clears moveForward here. The name then becomes "MazeExit" or
                            // "HannahUpTreeRescue", which the end check below matches.
                            checkEvent(GamePadControl.direction.N);
                            playSimpleSFX.Add("RunLeaves");

                            tempVideoName = currentMazeData.baseName + currentMazeData.moveForward;
                            // These forward names are whole video names, so the base prefix is
                            // dropped, e.g. from node 102 the video is "CornMoveToB" rather than
                            // "CornTurnACornMoveToB".
                            if (currentMazeData.moveForward == "CornMoveToB") tempVideoName = currentMazeData.moveForward;
                            else if (currentMazeData.moveForward == "CornMoveToC") tempVideoName = currentMazeData.moveForward;
                            else if (currentMazeData.moveForward == "CornDToTackle") tempVideoName = currentMazeData.moveForward;
                            else if (currentMazeData.moveForward == "CarsonWalkA") tempVideoName = currentMazeData.moveForward;
                            else if (currentMazeData.moveForward == "CarsonMoveB") tempVideoName = currentMazeData.moveForward;
                            else if (currentMazeData.moveForward == "TruckCrash") tempVideoName = currentMazeData.moveForward;
                            // These are the last videos of the four mazes. The maze ends with the
                            // move, so the caller goes on once the video has played.
                            if (tempVideoName == "MazeExit" | tempVideoName == "HannahUpTreeRescue" | tempVideoName == "CornDToTackle" | tempVideoName == "TruckCrash") isActive = false;

                            pendingVideo = getVideoId(tempVideoName);
                            checkForSoundAdd(currentMazeData.forwardId);

                            currentMazeData = getMazeDataStatic(currentMazeData.forwardId);
                            return pendingVideo;            //exit here, cue video
                        }
                        else
                        {
                            // The blocked message and sound show once per node. Pressing north
                            // again at the same node shows nothing until a block at another node,
                            // or a new start of the maze, resets this.
                            if (previousBlockId != currentMazeData.mazeId)
                            {
                                // The message is chosen first by group name, then by node id. Only
                                // the swamp and the generic block add a sound.
                                displayTextMessage = true;
                                previousBlockId = currentMazeData.mazeId;
                                if (currentMazeData.baseName == "Swamp")
                                {
                                    messageText = "Blocked - Yuck -- Slimy swamp water";
                                    playSimpleSFX.Add("BlockSplash");
                                }
                                else if (currentMazeData.baseName == "CarsonTurnMotelA") messageText = "No...I don't see anything worth checking out in that direction.";
                                else if (currentMazeData.baseName == "CarsonMotelTurnB") messageText = "No...the sound is not coming from that direction.";
                                else if (currentMazeData.baseName == "CarsonMotelTurnC") messageText = "No...the sound is not coming from that direction.";
                                else
                                {
                                    // Carson mode has no forward move at node 28, so north there
                                    // lands here.
                                    if (!isHannah && currentMazeData.mazeId == 28) messageText = "No...That way goes back to the car.  I need to find Hannah.";
                                    else if (currentMazeData.mazeId == 103) messageText = "No...that is the way I came.  I better hurry!";
                                    else if (currentMazeData.mazeId == 107) messageText = "No...that's the way I came.  Hurry!";
                                    else if (currentMazeData.mazeId == 111) messageText = "No...that's the way I came!!!";
                                    else
                                    {
                                        messageText = "Blocked - I cannot get through that.";
                                        playSimpleSFX.Add("BlockLeaves");
                                    } 
                                }
                            }
                        }
                    }
                }
            }
            return -1;
        }
        /// <summary>
        /// Applies story events before a move, only in the Hannah and daytime Carson modes. In
        /// Hannah mode the fourth north move from nodes 4, 15, 19, 23 or 27 sets isHannahBit. From
        /// then on, every call swaps in wolf forward videos at nodes 17 and 23, and gives a turn at
        /// a node above 9 a 50 in 100 chance of playing "WolfAttackA".
        /// </summary>
        private void checkEvent(GamePadControl.direction direction)
        {
            if (isHannah)
            {
                if (direction == GamePadControl.direction.N)        //3 strikes for wolfie
                {
                    if (currentMazeData.mazeId == 4 | currentMazeData.mazeId == 15 | currentMazeData.mazeId == 19 | currentMazeData.mazeId == 23 | currentMazeData.mazeId == 27) threeStrikes++;
                    else if (currentMazeData.mazeId == 28)
                    {
                        currentMazeData.baseName = "MazeExit";
                        currentMazeData.moveForward = "";
                    }
                }
                // Checked on every call, whatever the direction, once the count has reached 4.
                if (threeStrikes > 3)
                {
                    isHannahBit = true;
                    threeStrikes = 4;
                    switch (currentMazeData.mazeId)
                    {
                        case 23:
                            currentMazeData.moveForward = "MoveSouthWolf";
                            break;
                        case 17:
                            currentMazeData.moveForward = "MoveNorthWolf";
                            break;
                    }
                    // The cleared suffixes make the turn's video name exactly "WolfAttackA". The
                    // change stays on that node in the list.
                    if (direction != GamePadControl.direction.N && currentMazeData.mazeId > 9)
                    {
                        if (getRandom(100) > 50)
                        {
                            isHannahBit = true;
                            currentMazeData.baseName = "WolfAttackA";
                            currentMazeData.moveLeftPost = "";
                            currentMazeData.moveRightPost = "";
                        }
                    }
                }
            }
            else        //for carson
            {
                if (!isCornFieldNight && !isMotelNight)
                {
                    // Every move counts. The 15th sets isHannahBit and queues "WolfAttacksH".
                    // After that the value sits at 16, so the equality never matches again.
                    threeStrikes++;
                    if (threeStrikes == 15)
                    {
                        isHannahBit = true;
                        playSimpleSFX.Add("WolfAttacksH");
                    }
                    else if (threeStrikes > 15) threeStrikes = 16;
                    // North at node 15 rewrites the node so the forward video is
                    // "HannahUpTreeRescue", which ends the maze in mazeControl.
                    if (direction == GamePadControl.direction.N) if (currentMazeData.mazeId == 15)
                    {
                        currentMazeData.baseName = "HannahUpTreeRescue";
                        currentMazeData.moveForward = "";
                    }
                }
            }
        }
        /// <summary>
        /// Queues ambient sounds keyed by the destination node id; ids absent from the switch add
        /// nothing. Hannah mode uses the first table; every other mode uses the second, which
        /// covers Carson's nodes 15, 19, 23 and 27 and the motel nodes.
        /// </summary>
        private void checkForSoundAdd(int id)
        {
            if (isHannah)
            {
                switch (id)
                {
                    case 1: playSimpleSFX.Add("NightInsects_ZA02"); playSimpleSFX.Add("WolfRight"); break;
                    case 2: playSimpleSFX.Add("Blank"); break;
                    case 3: playSimpleSFX.Add("WolfLeft"); break;
                    case 4: playSimpleSFX.Add("WolfFront"); break;
                    case 5: playSimpleSFX.Add("MarshFront"); playSimpleSFX.Add("Blank"); break;
                    case 6: playSimpleSFX.Add("MarshLeft"); break;
                    case 7: playSimpleSFX.Add("MarshBehind"); break;
                    case 8: playSimpleSFX.Add("MarshRight"); break;
                    case 17: playSimpleSFX.Add("WolfFront"); break;
                    case 18: playSimpleSFX.Add("Blank"); break;
                    case 20: playSimpleSFX.Add("Blank"); break;
                }
            }
            else
            {
                switch (id)
                {
                    case 27: playSimpleSFX.Add("HelpA"); break;
                    case 23: playSimpleSFX.Add("HelpA"); break;
                    case 19: playSimpleSFX.Add("HelpA"); break;
                    case 15: playSimpleSFX.Add("HelpA"); break;

                    case 208: playSimpleSFX.Add("winchLoop"); break;
                    case 205: playSimpleSFX.Add("Blank"); break;
                    case 207: playSimpleSFX.Add("Blank"); break;
                    case 212: playSimpleSFX.Add("CarAttemptStart"); break;
                    case 211: playSimpleSFX.Add("Blank"); break;
                    case 209: playSimpleSFX.Add("Blank"); break;
                }
            }
        }
        /// <summary>
        /// Linear search by id. An unknown id returns a new node with every id -1 and empty names,
        /// and that node is not added to the list.
        /// </summary>
        private mazeStaticData getMazeDataStatic(int id)
        {
            foreach (mazeStaticData x in mazeNewList)
            {
                if(x.mazeId== id) return x;
            }
            return new mazeStaticData();
        }
        /// <summary>
        /// The same lookup as getVideoId, without the console message.
        /// </summary>
        private int getVideoIdbyName(string name)
        {
            foreach (RefDumpClass.VideoData x in myRefData.myDumpList)
                if (x.refName == name) return x.refId;

            return -1;
        }
        /// <summary>
        /// Returns the refId of the first entry whose refName matches exactly. Otherwise it writes
        /// an error line to the console and returns -1.
        /// </summary>
        public int getVideoId(string name)
        {
            foreach (RefDumpClass.VideoData x in myRefData.myDumpList)
            {
                if (x.refName == name) return x.refId;
            }
            Console.WriteLine("!!!Error - Not found video file " + name);
            return -1;
        }
    }
}
