/*
 * Runs a point-and-click walk through prerecorded video scenes. startNavScene picks a scene set by
 * name, fills currentData through one of the builder methods and seeds the starting scene and its
 * video number. The host then calls checkMove with the pointer to find the click zone under it,
 * clickButtonText to follow that zone's gotoId, and updateStatus repeatedly to step
 * currentDisplayState through startup, fades, addVideo and videoComplete. Public fields such as
 * pendingPlayVideoId, isShooting, playSimpleSFX and playVoiceList pass requests out to the caller.
 * saveData records the clue variables reached, so getFoundMatches and the training verdict can
 * read them back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;

namespace Bureau.NavDataClasses
{
    /// <summary>
    /// Holds one active scene set at a time. Every public method works on currentData and
    /// currentId, so checkMove, clickButtonText and updateStatus only give scene-specific results
    /// after startNavScene has loaded a set; before that, currentData is empty and currentId is -1.
    /// </summary>
    public class NavDataControl
    {
        /// <summary>
        /// Scene table for the active set, searched by sceneId with a linear scan that stops at the
        /// first match. reset clears it and each builder then replaces it with a fresh list.
        /// </summary>
        List<NavData> currentData = new List<NavData>();

        // by geting the exact id you know what video to display and where the click zones are.
        NavData.coordinates currentCoords = new NavData.coordinates();

        /// <summary>
        /// updateStatus moves one transition per call: startup to fadeIn to videoComplete for a
        /// freshly started scene; fadeOut to addVideo to fadeIn to videoComplete after a click;
        /// fadeOutShootingContinue to startup after endShooting.
        /// </summary>
        public enum currentDisplayStateEnum { startup, fadeIn, fadeOut, fadeOutShootingContinue, addVideo, videoPlaying, videoComplete, videoKilled };
        public currentDisplayStateEnum currentDisplayState = currentDisplayStateEnum.startup;
        /// <summary>
        /// Sound and voice names queued for the caller. This class only appends to these lists and
        /// never removes entries, so draining them is left to whoever reads them.
        /// </summary>
        public List<String> playSimpleSFX = new List<String>();
        public List<String> playVoiceList = new List<String>();
        /// <summary>
        /// Shooting-segment selector read by the caller; -1 means none. startNavScene sets 1, 3, 4
        /// or 5 depending on the set, the addVideo step sets 2 on the first arrival at scene 99,
        /// and the fadeOutShootingContinue step puts it back to -1.
        /// </summary>
        public int isShooting = -1;
        /// <summary>
        /// Scene id to return to after a trap-kill video; -1 means none. clickButtonText sets it to
        /// 1 when entering a videoTrapKill scene. The videoComplete step consumes it, restages that
        /// scene and sets it back to -1.
        /// </summary>
        public int isVideoKilled = -1;
        /// <summary>
        /// True while a scene set is running. startNavScene sets it for each recognised name, and
        /// updateStatus clears it when a fade-out lands on that set's exit scene.
        /// </summary>
        public bool isActive = false;
        /// <summary>
        /// investigateId of the clue most recently written to saveData by updateStatus, for the
        /// caller to show. Only reset puts it back to -1.
        /// </summary>
        public int flipFoundId = -1;
        /// <summary>
        /// Recomputed on every click from the isDust flag of the scene being entered.
        /// </summary>
        public bool isDustOn = false; //HOTEL DUST etc on floor for the last shot - for the animation.

        /// <summary>
        /// Clue variables go in through addVariables and are tested with checkForVariable. reset
        /// leaves this object alone, so variables saved in one run of a set still exist when
        /// another set is started.
        /// </summary>
        public SaveData saveData = new SaveData();  //will need this to add variable once a video is touched so the navigation can read this information on an existing QN.

        /// <summary>
        /// Set by startNavScene for each set (training starts with 3 of each; hotel, hotelBarrel,
        /// ShootWally and ShootGoonBarrel with 0 mags) and zeroed by reset. Nothing else in this
        /// class changes them.
        /// </summary>
        public int numMags = 0;
        public int numBonus = 0;

        /// <summary>
        /// Holds a sceneId, not a video number; the video comes from that entry's sceneDisplayId.
        /// </summary>
        private int currentId = -1; //tracking the current id of the displaying video

        /// <summary>
        /// pendingPlayVideoId is the video number exposed to the caller. It is copied from
        /// myPendingVideoId in the startup step, in the fade-out into addVideo, and after a
        /// shooting segment. myPendingVideoId is the staged value that updatedVideoId keeps in step
        /// with currentId.
        /// </summary>
        public int pendingPlayVideoId = -1;
        private int myPendingVideoId = -1;
        /// <summary>
        /// Name given to startNavScene. updateStatus combines it with currentId to decide which
        /// scene ends the set.
        /// </summary>
        private String navDataName = ""; 

        /// <summary>
        /// Makes arrival at scene 99 request shooting segment 2 only once per started set.
        /// startNavScene clears it; reset does not.
        /// </summary>
        private bool targetTwo = false;

        /// <summary>
        /// Returns the per-set fields to their starting values before a builder runs. navDataName,
        /// targetTwo, isDustOn, isVideoKilled, saveData and the sound and voice queues are not
        /// touched here, so they keep their values unless startNavScene sets them itself.
        /// </summary>
        private void reset()
        {

            currentData.Clear();
            isShooting = -1;
            isActive = false;
            flipFoundId = -1;
            numMags = 0;
            numBonus = 0;
            currentId = -1;
            pendingPlayVideoId = -1;
            myPendingVideoId = -1;
            currentDisplayState = currentDisplayStateEnum.startup;
            currentCoords = new NavData.coordinates();
        }

        /// <summary>
        /// Hit-tests pointer v against the zones of the current scene, trying them in the order the
        /// builder added them and returning the icon of the first hit. A hit also stores the zone
        /// in currentCoords for the next click.
        /// </summary>
        public NavData.displayIconTypeEnum checkMove(Vector2 v)
        {
            foreach (NavData nd in currentData)
            {
                if (nd.sceneId == currentId)
                {
                    //go through the NavData corridinates.
                    foreach (NavData.coordinates coord in nd.coords)
                    {
                        // The comparisons are strict, so a point exactly on an edge is outside.
                        // Example from MooreWarehouse scene 2: (700, 600) lies in both the mag
                        // zone (576,587)-(986,627) and the down zone (0,562)-(1280,720). The mag
                        // zone was added first, so mag is returned and a click goes to scene 21;
                        // (100, 600) misses mag and gets down, which goes to scene 1.
                        if (v.X > coord.xy.X && v.Y > coord.xy.Y && v.X < coord.xy2.X && v.Y < coord.xy2.Y)
                        {
                            currentCoords = coord;
                            return coord.displayType;
                        }
                    }
                }
            }
            // Reached when currentId has no entry or no zone contains v. currentCoords keeps its
            // earlier value, so a later click still follows the last zone that was hit.
            return NavData.displayIconTypeEnum.none;
        }

        /// <summary>
        /// Copies the sceneDisplayId of the first entry whose sceneId equals id into
        /// myPendingVideoId. If no entry matches, myPendingVideoId keeps its previous value and the
        /// previous video would be staged again.
        /// </summary>
        private void updatedVideoId(int id)
        {
            foreach (NavData nd in currentData)
            {
                if (nd.sceneId == id)
                {
                    myPendingVideoId = nd.sceneDisplayId;
                    break;
                }
            }
        }

        /// <summary>
        /// Finds the entry for a sceneId. A match is the stored object itself: NavData fields are
        /// assigned through this return value elsewhere, which the language only allows for a
        /// class. updateStatus relies on this to change investigateFound and voiceOver in place.
        /// With no match, a new NavData that belongs to no list is returned, and changes made
        /// through it are lost.
        /// </summary>
        private NavData getNav(int id)
        {
            foreach (NavData nd in currentData)
                if (nd.sceneId == id)
                    return nd;
            return new NavData();
        }

        /// <summary>
        /// Moves to the scene named by the last hovered zone. v is not read. The target comes from
        /// currentCoords, so checkMove must have matched first; otherwise the target is whatever
        /// gotoId a new coordinates holds. The method queues a walk sound, switches currentId,
        /// stages the new video, takes the dust flag from the new scene, and starts a fade-out. It
        /// always returns true.
        /// </summary>
        public bool clickButtonText(Vector2 v)
        {
            // Read before currentId changes, so the sound comes from the scene being left.
            playSimpleSFX.Add(getNav(currentId).defaultWalkSound);
            currentId = currentCoords.gotoId;
            updatedVideoId(currentId);

            // getNav runs again for every check. If the target scene has no entry, each call
            // yields a new NavData, and isDust comes from that blank object.
            if (getNav(currentId).isDust)
                isDustOn = true;
            else
                isDustOn = false;

            // Entering a trap-kill scene sets isVideoKilled to 1, so when updateStatus reaches
            // videoComplete, play resumes at scene 1 of the set.
            if (getNav(currentId).sceneType == NavData.sceneTypeEnum.videoTrapKill)
            {
                currentDisplayState = currentDisplayStateEnum.videoKilled;
                isVideoKilled = 1;
            }
            // The next updateStatus call handles fadeOut, which either ends the set or goes on to
            // stage the new scene.
            currentDisplayState = currentDisplayStateEnum.fadeOut;
            return true;
        }

        /// <summary>
        /// Finishes a shooting segment. Training starts on shootFirst scene 20, which has no click
        /// zones. That case is moved to scene 1, which shows the same video 231 and does have
        /// zones. Every call then enters fadeOutShootingContinue, so updateStatus stages the video,
        /// saves any pending clue and clears isShooting.
        /// </summary>
        public void endShooting()
        {
            if (currentId == 20)
            {
                currentId = 1;
                updatedVideoId(currentId);
            }
            currentDisplayState = currentDisplayStateEnum.fadeOutShootingContinue;
        }

        /// <summary>
        /// Queues a voice name. The placeholder SHOOTSpecial is replaced by a name chosen from how
        /// many clues with investigateId below 4 are marked found in the current set.
        /// </summary>
        private void playVoice(String voiceName)
        {
            if (voiceName == "SHOOTSpecial")
            {
                // The count covers the whole set. updateStatus marks the current clue found before
                // calling here, so that clue is included. Training example: finding TrainInvest2
                // first gives 1 and PT4, finding TrainInvest1 next gives 2 and PT5, and the third
                // gives 3, which falls to PT6.
                int numFound = 0;
                foreach (NavData nd in currentData)
                {
                    if (nd.investigateFound && nd.investigateId < 4)
                    {
                        numFound++;
                    }
                }

                // A count of 0 also falls through to the last branch and yields PT6.
                if (numFound == 1)
                    voiceName = "PT4";
                else if (numFound == 2)
                    voiceName = "PT5";
                else
                    voiceName = "PT6";
            }

            playVoiceList.Add(voiceName);
        }

        /// <summary>
        /// Returns the investigateId of every entry in the current set whose investigateVariable is
        /// non-empty and already stored in saveData. Because saveData outlives a set, clues saved
        /// in an earlier run of the same set count here even though the rebuilt entries start with
        /// investigateFound false. With no saved variables the list is empty.
        /// </summary>
        public List<int> getFoundMatches()
        {
            List<int> match = new List<int>();
            foreach (NavData nd in currentData)
            {
                if (nd.investigateVariable != "")
                    if (saveData.checkForVariable(nd.investigateVariable))
                        match.Add(nd.investigateId);
            }

            return match;
        }


        /// <summary>
        /// Writes the training verdict into saveData when training reaches its exit scene. The
        /// checks run in order and stop at the first failure. An existing HeadShotFail or
        /// AllTargetFail fails without adding anything; otherwise the first missing TrainInvest1, 2
        /// or 3 adds FindItemFail. TrainPassed is added only if every check passes. Example: with
        /// TrainInvest1 and TrainInvest3 saved but not TrainInvest2, FindItemFail is added once and
        /// TrainPassed is not. TrainInvest4 to 6 are not consulted.
        /// </summary>
        private void calcVariablesForTraining()
        {
            bool isFailure = false;
            if (saveData.checkForVariable("HeadShotFail"))
                isFailure = true;
            else if (saveData.checkForVariable("AllTargetFail"))
                isFailure = true;
            else if (!saveData.checkForVariable("TrainInvest1"))
            {
                saveData.addVariables("FindItemFail");
                isFailure = true;
            }
            else if (!saveData.checkForVariable("TrainInvest2"))
            {
                saveData.addVariables("FindItemFail");
                isFailure = true;
            }
            else if (!saveData.checkForVariable("TrainInvest3"))
            {
                saveData.addVariables("FindItemFail");
                isFailure = true;
            }

            if (!isFailure)
                saveData.addVariables("TrainPassed");
        }



        /// <summary>
        /// Advances currentDisplayState by one step per call. A scene change after clickButtonText
        /// takes three calls (fadeOut, addVideo, fadeIn) before it settles at videoComplete. States
        /// without a branch here, such as videoPlaying, leave everything unchanged.
        /// </summary>
        public void updateStatus()
        {
            // Startup publishes the staged video so the caller can begin it, then moves on to
            // fadeIn.
            if (currentDisplayState == currentDisplayStateEnum.startup)
            {
                pendingPlayVideoId = myPendingVideoId;
                currentDisplayState = currentDisplayStateEnum.fadeIn;
            }
            else if (currentDisplayState == currentDisplayStateEnum.fadeIn)
            {

                // The first time a clue scene fades in, it is marked found and its
                // investigateVoice is played. Otherwise a scene's voiceOver plays once and is then
                // blanked, so revisits stay quiet until the set is rebuilt by startNavScene.
                if (getNav(currentId).investigateId != -1 && !getNav(currentId).investigateFound)
                {
                    getNav(currentId).investigateFound = true;
                    playVoice(getNav(currentId).investigateVoice);
                }
                else if (getNav(currentId).voiceOver != "")
                {
                    playVoice(getNav(currentId).voiceOver);
                    getNav(currentId).voiceOver = "";
                }

                // The scene settles here; only a pending trap-kill return moves it on.
                currentDisplayState = currentDisplayStateEnum.videoComplete;
            }
            else if (currentDisplayState == currentDisplayStateEnum.fadeOut)
            {
                // Each set has one exit scene, and landing on it ends the set instead of staging a
                // video. Training's exit, scene 100, is reached from scene 11 and first computes
                // the training verdict. The name test keeps an id from ending the wrong set: scene
                // 99 ends MooreWarehouse but is an ordinary scene in training.
                if (currentId == 100 && navDataName == "training")
                {
                    calcVariablesForTraining();
                    isActive = false;
                }
                else if (currentId  == 99 && navDataName == "MooreWarehouse")
                    isActive = false;
                else if (currentId == 16 && navDataName == "hotel")
                    isActive = false;
                else if (currentId == 8 && navDataName == "HollyNight")
                    isActive = false;
                else if (currentId == 9 && navDataName == "WallyWarehouse")
                    isActive = false;
                else
                {
                    // Any other scene: go to addVideo and publish the video staged by
                    // clickButtonText.
                    currentDisplayState = currentDisplayStateEnum.addVideo;
                    pendingPlayVideoId = myPendingVideoId;

                    // if the item is not found then add it to the save data.
                    if (getNav(currentId).investigateId != -1 && !getNav(currentId).investigateFound)
                    {
                        saveData.addVariables(getNav(currentId).investigateVariable);
                        flipFoundId = getNav(currentId).investigateId;
                        playSimpleSFX.Add("Trance hit modulator");
                    }

                }
            }
            else if (currentDisplayState == currentDisplayStateEnum.fadeOutShootingContinue)
            {
                // After a shooting segment, play restarts through startup for the scene
                // endShooting chose, so the startup step publishes the same video again.
                currentDisplayState = currentDisplayStateEnum.startup;
                pendingPlayVideoId = myPendingVideoId;

                // if the item is not found then add it to the save data.
                if (getNav(currentId).investigateId != -1 && !getNav(currentId).investigateFound)
                {
                    saveData.addVariables(getNav(currentId).investigateVariable);
                    flipFoundId = getNav(currentId).investigateId;
                    playSimpleSFX.Add("Trance hit modulator");
                }
                // isShooting is cleared only here; endShooting leaves it set.
                isShooting = -1;
            }
            else if (currentDisplayState == currentDisplayStateEnum.addVideo)
            {
                // In training, scene 99 is the bedroom door reached from scene 5, and the first
                // arrival there requests shooting segment 2. MooreWarehouse also has a scene 99,
                // but the fadeOut branch ends that set before this step is reached.
                if (currentId == 99 && !targetTwo)
                {
                    isShooting = 2;
                    targetTwo = true;
                }
                currentDisplayState = currentDisplayStateEnum.fadeIn;
            }
            else if (currentDisplayState == currentDisplayStateEnum.videoComplete)
            {
                // isVideoKilled holds the scene to return to. It is cleared before the jump so the
                // jump happens once, and the state goes back to startup so that scene's video is
                // published.
                if (isVideoKilled  != -1)
                {
                    currentId = isVideoKilled;
                    isVideoKilled = -1;
                    updatedVideoId(currentId);
                    currentDisplayState = currentDisplayStateEnum.startup;
                }


            }
        }



        /// <summary>
        /// Selects a scene set by name, rebuilds currentData and seeds the start. In every branch
        /// myPendingVideoId equals the sceneDisplayId of the starting scene; for example, training
        /// starts at scene 20 with video 231. An unlisted name changes navDataName only: reset is
        /// not called, and the previous set's state, including isActive, stays as it was.
        /// </summary>
        public void startNavScene(String _navDataName)
        {
            navDataName = _navDataName;
            if (navDataName == "training")
            {
                // Training opens on shootFirst scene 20 with shooting segment 1 and three mags and
                // bonuses. endShooting later moves it to scene 1.
                reset();
                addTrainingData();
                isActive = true;
                currentId = 20;
                myPendingVideoId = 231;
                numBonus = 3;
                numMags = 3;
                isShooting = 1;
                targetTwo = false;
                currentDisplayState = currentDisplayStateEnum.startup;
            }
            else if (navDataName == "hotel")
            {
                // The hotel opens on a navigable scene without shooting, so isShooting stays at
                // the -1 set by reset.
                reset();
                addHotelData();
                isActive = true;
                currentId = 1;
                myPendingVideoId = 249;
                numBonus = 0;
                numMags = 0;
                targetTwo = false;
                currentDisplayState = currentDisplayStateEnum.startup;
            }
            else if (navDataName == "hotelBarrel")
            {
                // hotelBarrel, ShootWally and ShootGoonBarrel each load a single shootFirst scene
                // and only start shooting segment 3, 4 or 5 respectively.
                reset();
                addHotelBarrelData();
                isActive = true;
                currentId = 1;
                myPendingVideoId = 258;
                numBonus = 0;
                numMags = 0;
                isShooting = 3;
                targetTwo = false;
                currentDisplayState = currentDisplayStateEnum.startup;
            }
            else if (navDataName == "MooreWarehouse")
            {
                // MooreWarehouse and HollyNight queue an opening voice immediately, before the
                // first updateStatus call.
                reset();
                addMooreWarehoueData();
                isActive = true;
                currentId = 1;
                myPendingVideoId = 270;
                numBonus = 0;
                numMags = 3;
                targetTwo = false;
                playVoiceList.Add("PMW1");
                currentDisplayState = currentDisplayStateEnum.startup;
            }
            else if (navDataName == "HollyNight")
            {
                // HollyNight starts at scene 1 with three mags and no shooting segment.
                reset();
                addHollyNightData();
                isActive = true;
                currentId = 1;
                myPendingVideoId = 274;
                numBonus = 0;
                numMags = 3;
                playVoiceList.Add("IHH1");
                targetTwo = false;
                currentDisplayState = currentDisplayStateEnum.startup;
            }
            else if (navDataName == "ShootWally")
            {
                // ShootWally uses shooting segment 4 with video 190.
                reset();
                addShootWallyData();
                isActive = true;
                currentId = 1;
                myPendingVideoId = 190;
                numBonus = 0;
                numMags = 0;
                isShooting = 4;
                targetTwo = false;
                currentDisplayState = currentDisplayStateEnum.startup;
            }
            else if (navDataName == "WallyWarehouse")
            {
                // WallyWarehouse starts at scene 1 with three mags and no shooting segment; its
                // clues come from scenes 15 to 17.
                reset();
                addWallyWarehouseData();
                isActive = true;
                currentId = 1;
                myPendingVideoId = 290;
                numBonus = 0;
                numMags = 3;
                targetTwo = false;
                currentDisplayState = currentDisplayStateEnum.startup;
            }
            else if (navDataName == "ShootGoonBarrel")
            {
                // ShootGoonBarrel uses shooting segment 5 with video 281.
                reset();
                addShootGoonBarrel();
                isActive = true;
                currentId = 1;
                myPendingVideoId = 281;
                numBonus = 0;
                numMags = 0;
                isShooting = 5;
                targetTwo = false;
                currentDisplayState = currentDisplayStateEnum.startup;
            }
        }


        /// <summary>
        /// Builds one click zone. xy is the top-left corner and xy2 the bottom-right, because
        /// checkMove tests xy &lt; v &lt; xy2; the data in this class stays within 0..1280 by
        /// 0..720. gotoId is the sceneId that clickButtonText moves to, and dType is the icon
        /// checkMove reports.
        /// </summary>
        private NavData.coordinates coordHelper(Vector2 xy, Vector2 xy2, Int32 gotoId, NavData.displayIconTypeEnum dType)
        {
            NavData.coordinates temp = new NavData.coordinates();
            temp.xy = xy;
            temp.xy2 = xy2;
            temp.displayType = dType;
            temp.gotoId = gotoId;
            return temp;
        }

        /// <summary>
        /// Builds the hotel set. From scene 3 the player goes to 5 or to 4, where going up enters
        /// trap scene 22. Scenes 5 to 9 form a chain with back steps. Scene 9 leads up to trap
        /// scene 23, or through its mag strip to 101 and on to 11 to 14. At 14, going up enters
        /// trap scene 24, while the mag zone leads to 151, 15 and 16; landing on 16 ends the set in
        /// updateStatus.
        /// </summary>
        private void addHotelData()
        {
            currentData = new List<NavData>();

            //hotel front door - walk in
            NavData _nd = new NavData();
            _nd.sceneId = 1;
            _nd.sceneType = NavData.sceneTypeEnum.Navigate;
            // Matches the video that startNavScene stages for the hotel.
            _nd.sceneDisplayId = 249;
            _nd.voiceOver = "HB1";

            _nd.coords.Add(coordHelper(new Vector2(751, 242), new Vector2(905, 522), 2, NavData.displayIconTypeEnum.up));
            currentData.Add(_nd);

            //hotel 1.5 - door opening dust kicks up !
            _nd = new NavData();
            _nd.sceneId = 2;
            _nd.sceneType = NavData.sceneTypeEnum.Navigate;
            _nd.sceneDisplayId = 106;
            // Dust scenes set isDustOn when entered, and the hotel keeps it on from scene 2
            // through scene 5.
            _nd.isDust = true;
            _nd.coords.Add(coordHelper(new Vector2(892, 0), new Vector2(1280, 432), 3, NavData.displayIconTypeEnum.right));
            currentData.Add(_nd);

            //hotel 2 (between door and stairs)
            _nd = new NavData();
            _nd.sceneId = 3;
            _nd.sceneType = NavData.sceneTypeEnum.Navigate;
            _nd.sceneDisplayId = 98;
            _nd.voiceOver = "HB2";
            _nd.isDust = true;
            _nd.coords.Add(coordHelper(new Vector2(273, 148), new Vector2(527, 467), 5, NavData.displayIconTypeEnum.up));
            _nd.coords.Add(coordHelper(new Vector2(910, 162), new Vector2(1047, 472), 4, NavData.displayIconTypeEnum.up));
            currentData.Add(_nd);

            //hotel 3 (Basement scene)
            _nd = new NavData();
            _nd.voiceOver = "HB4";
            _nd.isDust = true;
            _nd.sceneId = 4;
            _nd.sceneType = NavData.sceneTypeEnum.Navigate;
            _nd.sceneDisplayId = 99;
            _nd.coords.Add(coordHelper(new Vector2(376, 59), new Vector2(740, 520), 22, NavData.displayIconTypeEnum.up));
            _nd.coords.Add(coordHelper(new Vector2(0, 553), new Vector2(1280, 720), 3, NavData.displayIconTypeEnum.down));
            currentData.Add(_nd);

            //hotel 4 (officer working scene)
            _nd = new NavData();


            _nd.sceneId = 5;
            _nd.sceneType = NavData.sceneTypeEnum.Navigate;
            _nd.sceneDisplayId = 105;
            _nd.voiceOver = "HB3";
            _nd.isDust = true;
            _nd.coords.Add(coordHelper(new Vector2(400, 14), new Vector2(704, 414), 6, NavData.displayIconTypeEnum.up));
            _nd.coords.Add(coordHelper(new Vector2(567, 533), new Vector2(1280, 720), 4, NavData.displayIconTypeEnum.right));
            currentData.Add(_nd);

            //hotel 5 (officer working scene)
            _nd = new NavData();
            _nd.sceneId = 6;
            _nd.sceneType = NavData.sceneTypeEnum.Navigate;
            _nd.sceneDisplayId = 100;
            _nd.coords.Add(coordHelper(new Vector2(400, 14), new Vector2(704, 414), 7, NavData.displayIconTypeEnum.up));
            _nd.coords.Add(coordHelper(new Vector2(0, 352), new Vector2(1280, 720), 5, NavData.displayIconTypeEnum.down));
            currentData.Add(_nd);

            //hotel 6 (officer working scene)
            _nd = new NavData();
            _nd.sceneId = 7;
            _nd.sceneType = NavData.sceneTypeEnum.Navigate;
            _nd.sceneDisplayId = 101;
            _nd.coords.Add(coordHelper(new Vector2(363, 7), new Vector2(946, 327), 8, NavData.displayIconTypeEnum.up));
            _nd.coords.Add(coordHelper(new Vector2(0, 352), new Vector2(1280, 720), 6, NavData.displayIconTypeEnum.down));
            currentData.Add(_nd);

            //hotel 7 (officer working scene) - where you finally find the terminal words to ponder over.
            _nd = new NavData();
            _nd.sceneId = 8;
            _nd.sceneType = NavData.sceneTypeEnum.Navigate;
            _nd.sceneDisplayId = 102;
            _nd.coords.Add(coordHelper(new Vector2(363, 7), new Vector2(946, 327), 9, NavData.displayIconTypeEnum.up));
            _nd.coords.Add(coordHelper(new Vector2(0, 352), new Vector2(1280, 720), 7, NavData.displayIconTypeEnum.down));
            currentData.Add(_nd);

            //hotel 8 (logging working) - Trigger who did it !
           _nd = new NavData();
            _nd.sceneId = 9;
            _nd.sceneType = NavData.sceneTypeEnum.Navigate;
            _nd.sceneDisplayId = 103;
            _nd.coords.Add(coordHelper(new Vector2(363, 7), new Vector2(946, 213), 23, NavData.displayIconTypeEnum.up));
            // A mag strip between the two up strips of the same scene. Clicks with y from 214 to
            // 262 go to 101; those above or below go to trap scene 23.
            _nd.coords.Add(coordHelper(new Vector2(93, 214), new Vector2(1063, 262), 101, NavData.displayIconTypeEnum.mag));
            _nd.coords.Add(coordHelper(new Vector2(363, 263), new Vector2(946, 327), 23, NavData.displayIconTypeEnum.up));
            _nd.coords.Add(coordHelper(new Vector2(0, 352), new Vector2(1280, 720), 8, NavData.displayIconTypeEnum.down));
            currentData.Add(_nd);


            //hotel 8.1 trigger who did it result 
            _nd = new NavData();
            _nd.sceneId = 101;
            _nd.sceneType = NavData.sceneTypeEnum.Navigate;
            // Reuses video 103 of scene 9 but adds the one-off voice HB5.
            _nd.sceneDisplayId = 103;
            _nd.voiceOver = "HB5";
            _nd.coords.Add(coordHelper(new Vector2(363, 7), new Vector2(946, 327), 11, NavData.displayIconTypeEnum.up));
            currentData.Add(_nd);

            //hotel 9 who took your car (gesture)
            _nd = new NavData();
            _nd.sceneId = 10;
            _nd.sceneType = NavData.sceneTypeEnum.Navigate;
            _nd.sceneDisplayId = 104;
            _nd.coords.Add(coordHelper(new Vector2(363, 7), new Vector2(946, 327), 11, NavData.displayIconTypeEnum.up));
            currentData.Add(_nd);

            //hotel 10 who took your car (walks forward after answering)
            _nd = new NavData();
            _nd.sceneId = 11;
            _nd.sceneType = NavData.sceneTypeEnum.Navigate;
            _nd.sceneDisplayId = 248;
            _nd.voiceOver = "HB7";
            _nd.coords.Add(coordHelper(new Vector2(454, 53), new Vector2(834, 638), 12, NavData.displayIconTypeEnum.up));
            currentData.Add(_nd);

            // hotel 11 same as above but now you've seen the purple cord on the change layered in between.
            _nd = new NavData();
            _nd.sceneId = 12;
            _nd.sceneType = NavData.sceneTypeEnum.Navigate;
            _nd.sceneDisplayId = 250;
            _nd.coords.Add(coordHelper(new Vector2(363, 7), new Vector2(838, 537), 13, NavData.displayIconTypeEnum.up));
            currentData.Add(_nd);


            //hotel 12 same as above but now you've seen the pretty woman from the towel scene
            _nd = new NavData();
            _nd.sceneId = 13;
            _nd.sceneType = NavData.sceneTypeEnum.Navigate;
            _nd.sceneDisplayId = 251;
            _nd.coords.Add(coordHelper(new Vector2(363, 7), new Vector2(838, 537), 14, NavData.displayIconTypeEnum.up));
            currentData.Add(_nd);

            //hotel 13 same as above but now you've see the crit. clue from the towel scene
            _nd = new NavData();
            _nd.sceneId = 14;
            _nd.sceneType = NavData.sceneTypeEnum.Navigate;
            _nd.sceneDisplayId = 252;
            _nd.coords.Add(coordHelper(new Vector2(363, 7), new Vector2(838, 537), 24, NavData.displayIconTypeEnum.up));
            // A thin mag strip below the up zone, leading to 151 instead of trap scene 24.
            _nd.coords.Add(coordHelper(new Vector2(350, 609), new Vector2(914, 660), 151, NavData.displayIconTypeEnum.mag));
            currentData.Add(_nd);

            //hotel 13.1 result of you disobeying instructions
            _nd = new NavData();
            _nd.sceneId = 151;
            _nd.sceneType = NavData.sceneTypeEnum.Navigate;
            _nd.sceneDisplayId = 252;
            _nd.voiceOver = "HB6";
            _nd.coords.Add(coordHelper(new Vector2(363, 7), new Vector2(838, 537), 15, NavData.displayIconTypeEnum.up));
            currentData.Add(_nd);

            //hotel 14 same as above but you followed instructions and stayed still.
            _nd = new NavData();
            _nd.sceneId = 15;
            _nd.sceneType = NavData.sceneTypeEnum.Navigate;
            _nd.sceneDisplayId = 253;
            _nd.coords.Add(coordHelper(new Vector2(363, 7), new Vector2(838, 537), 16, NavData.displayIconTypeEnum.up));
            currentData.Add(_nd);

            //hotel 15 the purple cord is behind it and this is one of the clues you can submit
            _nd = new NavData();
            _nd.sceneId = 16;
            _nd.sceneType = NavData.sceneTypeEnum.Navigate;
            _nd.sceneDisplayId = 254;
            _nd.coords.Add(coordHelper(new Vector2(363, 7), new Vector2(838, 537), 17, NavData.displayIconTypeEnum.up));
            currentData.Add(_nd);

            // hotel 19 bad ending - you stay for the whole video - not a bad thing just no fun either you get killed by bullet trap.
            _nd = new NavData();
            _nd.sceneId = 22;
            // Entering any of the three trap-kill scenes arms a return to scene 1 through
            // isVideoKilled.
            _nd.sceneType = NavData.sceneTypeEnum.videoTrapKill;
            _nd.sceneDisplayId = 257;
            // Full-frame zones, so any pointer position in these scenes hits them.
            _nd.coords.Add(coordHelper(new Vector2(0, 0), new Vector2(1280, 720), 17, NavData.displayIconTypeEnum.up));
            currentData.Add(_nd);

            // hotel 17 weak/bad ending - she goes but doesn't come back yelling with a gun you chase - you get shot 
            _nd = new NavData();
            _nd.sceneId = 23;
            _nd.sceneType = NavData.sceneTypeEnum.videoTrapKill;
            _nd.sceneDisplayId = 255;
            _nd.coords.Add(coordHelper(new Vector2(0, 0), new Vector2(1280, 720), 17, NavData.displayIconTypeEnum.up));
            currentData.Add(_nd);

            //hotel 16 weak ending - fail to wait it out - proablly getting shot kill KK
            _nd = new NavData();
            _nd.sceneId = 24;
            _nd.sceneType = NavData.sceneTypeEnum.videoTrapKill;
            _nd.sceneDisplayId = 256;
            _nd.coords.Add(coordHelper(new Vector2(0, 0), new Vector2(1280, 720), 17, NavData.displayIconTypeEnum.up));
            currentData.Add(_nd);
        }


        /// <summary>
        /// A single shootFirst scene with no click zones added. The set runs on the shooting
        /// segment that startNavScene selects.
        /// </summary>
        private void addHotelBarrelData()
        {
            currentData = new List<NavData>();

            NavData _nd = new NavData();

            _nd.sceneId = 1;
            _nd.sceneType = NavData.sceneTypeEnum.shootFirst;
            _nd.sceneDisplayId = 258;
            currentData.Add(_nd);
        }

        /// <summary>
        /// A single shootFirst scene; the video number matches the one staged by startNavScene for
        /// ShootWally.
        /// </summary>
        private void addShootWallyData()
        {
            currentData = new List<NavData>();

            NavData _nd = new NavData();

            _nd.sceneId = 1;
            _nd.sceneType = NavData.sceneTypeEnum.shootFirst;
            _nd.sceneDisplayId = 190;
            currentData.Add(_nd);
        }

        /// <summary>
        /// A single shootFirst scene; the video number matches the one staged by startNavScene for
        /// ShootGoonBarrel.
        /// </summary>
        private void addShootGoonBarrel()
        {
            currentData = new List<NavData>();

            NavData _nd = new NavData();

            _nd.sceneId = 1;
            _nd.sceneType = NavData.sceneTypeEnum.shootFirst;
            _nd.sceneDisplayId = 281;
            currentData.Add(_nd);
        }

        /// <summary>
        /// Builds the WallyWarehouse set. Scene 9 is the exit; it is reached going up from scene 8,
        /// which comes from 7 and 6. The clue scenes are 15, 16 and 17, reached from scenes 10, 4
        /// and 11, and they carry investigateId 1 to 3. Reaching one saves its variable on the
        /// fade-out and plays its investigateVoice on the fade-in.
        /// </summary>
        private void addWallyWarehouseData()
        {
            currentData = new List<NavData>();

            NavData _nd = new NavData();

            _nd.sceneId = 1;
            _nd.sceneType = NavData.sceneTypeEnum.Navigate;
            _nd.sceneDisplayId = 290;  //back up on second target after clue check
            _nd.coords.Add(coordHelper(new Vector2(476, 149), new Vector2(949, 513), 2, NavData.displayIconTypeEnum.up)); //enter warehouse door (490 149 ) - (935,513)
            _nd.coords.Add(coordHelper(new Vector2(956, 190), new Vector2(1207, 663), 10, NavData.displayIconTypeEnum.right)); //back up item ground
            currentData.Add(_nd);

            _nd = new NavData();
            _nd.sceneId = 2;
            _nd.sceneType = NavData.sceneTypeEnum.Navigate;
            _nd.sceneDisplayId = 301;  //start with second target
            _nd.voiceOver = "IW1"; //your buddy says back up for suspect cover fire only if you check the clue.
            _nd.coords.Add(coordHelper(new Vector2(476, 0), new Vector2(949, 413), 3, NavData.displayIconTypeEnum.up)); //enter warehouse door (490 149 ) - (935,513)
            currentData.Add(_nd);

            _nd = new NavData();
            _nd.sceneId = 3;
            _nd.sceneType = NavData.sceneTypeEnum.Navigate;
            _nd.sceneDisplayId = 291;  //first target scene after going in the door
            _nd.coords.Add(coordHelper(new Vector2(476, 149), new Vector2(949, 513), 4, NavData.displayIconTypeEnum.up)); //walk in the door (490 149 ) - (935,513)
            currentData.Add(_nd);

            _nd = new NavData();
            _nd.sceneId = 4;
            _nd.sceneType = NavData.sceneTypeEnum.Navigate;
            _nd.sceneDisplayId = 294;  //somewhere in warehouse scene can either be the goon or the wall.
            // The mag zone (x 612..790) sits between the left and right walking zones without
            // overlapping them, so the three can be clicked independently.
            _nd.coords.Add(coordHelper(new Vector2(612, 266), new Vector2(790, 614), 16, NavData.displayIconTypeEnum.mag)); //clue on the wall after killing the goon.
            _nd.coords.Add(coordHelper(new Vector2(800, 149), new Vector2(1280, 513), 13, NavData.displayIconTypeEnum.right)); //walk to wall scene.
            _nd.coords.Add(coordHelper(new Vector2(0, 149), new Vector2(600, 513), 5, NavData.displayIconTypeEnum.left)); //walk to speak to truck drivers in middle of the warehouse.
            currentData.Add(_nd);

            _nd = new NavData();
            _nd.sceneId = 5;
            _nd.sceneType = NavData.sceneTypeEnum.Navigate;
            _nd.sceneDisplayId = 292;  //the truck driver scene.
            _nd.coords.Add(coordHelper(new Vector2(476, 149), new Vector2(949, 513), 6, NavData.displayIconTypeEnum.up)); //kill the truck driver
            _nd.coords.Add(coordHelper(new Vector2(944, 197), new Vector2(1145, 663), 11, NavData.displayIconTypeEnum.right)); //back up in case you mess up.
            currentData.Add(_nd);

            _nd = new NavData();
            _nd.sceneId = 6;
            _nd.sceneType = NavData.sceneTypeEnum.Navigate;
            _nd.sceneDisplayId = 296;  // go behind the truck to kill the truck driver.
            _nd.coords.Add(coordHelper(new Vector2(476, 149), new Vector2(949, 513), 7, NavData.displayIconTypeEnum.up)); //get hit and you'll a goon shoot you
            _nd.coords.Add(coordHelper(new Vector2(956, 310), new Vector2(1280, 613), 12, NavData.displayIconTypeEnum.right)); //back up and get a entry bonus.
            currentData.Add(_nd);


            _nd = new NavData();
            _nd.sceneId = 7;
            _nd.sceneType = NavData.sceneTypeEnum.Navigate;
            _nd.sceneDisplayId = 286;  //game over but you can play back this video in complete playback.
            _nd.coords.Add(coordHelper(new Vector2(476, 149), new Vector2(949, 513), 8, NavData.displayIconTypeEnum.up));
            currentData.Add(_nd);

            _nd = new NavData();
            _nd.sceneId = 8;
            _nd.sceneType = NavData.sceneTypeEnum.Navigate;
            _nd.sceneDisplayId = 288;
            _nd.coords.Add(coordHelper(new Vector2(476, 149), new Vector2(949, 513), 9, NavData.displayIconTypeEnum.up));
            currentData.Add(_nd);

            _nd = new NavData();
            _nd.sceneId = 9;
            _nd.sceneType = NavData.sceneTypeEnum.Navigate;
            _nd.sceneDisplayId = 288; //Goon Shoots you while you kill goon and gun you.
            _nd.coords.Add(coordHelper(new Vector2(476, 149), new Vector2(949, 513), 9, NavData.displayIconTypeEnum.up));
            currentData.Add(_nd);

            _nd = new NavData();
            _nd.sceneId = 10;
            _nd.sceneType = NavData.sceneTypeEnum.Navigate;
            _nd.sceneDisplayId = 295; //You shoot the goon first/original game ending.  leave the warehouse like in Hollywood.
            _nd.coords.Add(coordHelper(new Vector2(476, 149), new Vector2(949, 513), 15, NavData.displayIconTypeEnum.up));
            _nd.coords.Add(coordHelper(new Vector2(476, 149), new Vector2(949, 513), 1, NavData.displayIconTypeEnum.down));
            currentData.Add(_nd);

            _nd = new NavData();
            _nd.sceneId = 11;
            _nd.sceneType = NavData.sceneTypeEnum.Navigate;
            _nd.sceneDisplayId = 293; //You shoot the goon first- game over he shoots you.
            _nd.coords.Add(coordHelper(new Vector2(476, 149), new Vector2(949, 513), 17, NavData.displayIconTypeEnum.up));
            _nd.coords.Add(coordHelper(new Vector2(476, 149), new Vector2(949, 513), 1, NavData.displayIconTypeEnum.down));
            currentData.Add(_nd);

            _nd = new NavData();
            _nd.sceneId = 12;
            _nd.sceneType = NavData.sceneTypeEnum.Navigate;
            _nd.sceneDisplayId = 297; //You shoot and wait for the guard dog - game over.
            _nd.coords.Add(coordHelper(new Vector2(476, 149), new Vector2(949, 513), 4, NavData.displayIconTypeEnum.up));
            _nd.coords.Add(coordHelper(new Vector2(476, 149), new Vector2(949, 513), 6, NavData.displayIconTypeEnum.down));
            currentData.Add(_nd);

            _nd = new NavData();
            _nd.sceneId = 13;
            _nd.sceneType = NavData.sceneTypeEnum.Navigate;
            _nd.sceneDisplayId = 299; //safe zone scene.
            _nd.coords.Add(coordHelper(new Vector2(260, 008), new Vector2(556, 539), 10, NavData.displayIconTypeEnum.up));
            _nd.coords.Add(coordHelper(new Vector2(650, 149), new Vector2(949, 513), 3, NavData.displayIconTypeEnum.right));
            currentData.Add(_nd);

            _nd = new NavData();
            _nd.sceneId = 15;
            _nd.sceneType = NavData.sceneTypeEnum.Navigate;
            _nd.sceneDisplayId = 282; //stacked boxes
            // Clue entries start unfound on every rebuild; saveData is what remembers them across
            // runs.
            _nd.investigateFound = false;
            _nd.investigateId = 1;
            _nd.investigateVariable = "WallYWarehouse1";
            _nd.investigateVoice = "IW2";
            _nd.coords.Add(coordHelper(new Vector2(476, 149), new Vector2(949, 513), 1, NavData.displayIconTypeEnum.down));
            currentData.Add(_nd);

            _nd = new NavData();
            _nd.sceneId = 16;
            _nd.sceneType = NavData.sceneTypeEnum.Navigate;
            _nd.sceneDisplayId = 284; //wall clue.
            _nd.investigateFound = false;
            _nd.investigateId = 2;
            _nd.investigateVariable = "WallYWarehouse2";
            _nd.investigateVoice = "IW4";
            _nd.coords.Add(coordHelper(new Vector2(476, 449), new Vector2(949, 720), 4, NavData.displayIconTypeEnum.down));
            currentData.Add(_nd);

            _nd = new NavData();
            _nd.sceneId = 17;
            _nd.sceneType = NavData.sceneTypeEnum.Navigate;
            _nd.sceneDisplayId = 283; //truck driver.
            _nd.investigateFound = false;
            _nd.investigateId = 3;
            _nd.investigateVariable = "WallYWarehouse3";
            _nd.investigateVoice = "IW3";
            _nd.coords.Add(coordHelper(new Vector2(476, 449), new Vector2(949, 720), 5, NavData.displayIconTypeEnum.down));
            currentData.Add(_nd);
        }

        /// <summary>
        /// Builds the HollyNight set. Scene 8 is the exit: updateStatus ends the set on the
        /// fade-out that lands there, going up from scene 7. Scenes 3, 4, 5 and 7 carry one-off
        /// voice-overs, and the opening voice is queued by startNavScene.
        /// </summary>
        private void addHollyNightData()
        {
            currentData = new List<NavData>();

            NavData _nd = new NavData();

            _nd.sceneId = 1;
            _nd.sceneType = NavData.sceneTypeEnum.Navigate;
            _nd.sceneDisplayId = 274;
            _nd.coords.Add(coordHelper(new Vector2(476, 149), new Vector2(949, 513), 2, NavData.displayIconTypeEnum.up)); //start truck
            currentData.Add(_nd);

            _nd = new NavData();
            _nd.sceneId = 2;
            _nd.sceneType = NavData.sceneTypeEnum.Navigate;
            _nd.sceneDisplayId = 275;
            _nd.coords.Add(coordHelper(new Vector2(476, 149), new Vector2(720, 513), 3, NavData.displayIconTypeEnum.up)); //start truck
            // The up zone stops at x 720 and this zone starts at 723, so a pointer at x 721 or 722
            // hits neither.
            _nd.coords.Add(coordHelper(new Vector2(723, 000), new Vector2(1280, 720), 5, NavData.displayIconTypeEnum.right)); //start truck
            currentData.Add(_nd);

            _nd = new NavData();
            _nd.sceneId = 3;
            _nd.sceneType = NavData.sceneTypeEnum.Navigate;
            _nd.sceneDisplayId = 276;
            _nd.voiceOver = "IHH2";
            _nd.coords.Add(coordHelper(new Vector2(476, 149), new Vector2(949, 513), 4, NavData.displayIconTypeEnum.right)); //start truck
            _nd.coords.Add(coordHelper(new Vector2(476, 570), new Vector2(949, 720), 2, NavData.displayIconTypeEnum.down)); //start truck
            currentData.Add(_nd);

            _nd = new NavData();
            _nd.sceneId = 4;
            _nd.sceneType = NavData.sceneTypeEnum.Navigate;
            _nd.sceneDisplayId = 277;
            _nd.voiceOver = "IHH3";
            _nd.coords.Add(coordHelper(new Vector2(476, 570), new Vector2(949, 720), 3, NavData.displayIconTypeEnum.down)); //start truck
            currentData.Add(_nd);

            _nd = new NavData();
            _nd.sceneId = 5;
            _nd.sceneType = NavData.sceneTypeEnum.Navigate;
            _nd.sceneDisplayId = 278;
            _nd.voiceOver = "IHH5";
            _nd.coords.Add(coordHelper(new Vector2(000, 149), new Vector2(478, 513), 6, NavData.displayIconTypeEnum.left)); //start truck
            _nd.coords.Add(coordHelper(new Vector2(476, 570), new Vector2(949, 720), 2, NavData.displayIconTypeEnum.down)); //start truck
            currentData.Add(_nd);

            _nd = new NavData();
            _nd.sceneId = 6;
            _nd.sceneType = NavData.sceneTypeEnum.Navigate;
            _nd.sceneDisplayId = 279;
            _nd.coords.Add(coordHelper(new Vector2(685, 149), new Vector2(1280, 513), 7, NavData.displayIconTypeEnum.right)); //start truck
            _nd.coords.Add(coordHelper(new Vector2(476, 570), new Vector2(949, 720), 5, NavData.displayIconTypeEnum.down)); //checking out truck
            currentData.Add(_nd);

            _nd = new NavData();
            _nd.sceneId = 7;
            _nd.sceneType = NavData.sceneTypeEnum.Navigate;
            _nd.sceneDisplayId = 280;
            _nd.voiceOver = "IHH6";
            _nd.coords.Add(coordHelper(new Vector2(476, 149), new Vector2(949, 513), 8, NavData.displayIconTypeEnum.up)); //start truck
            _nd.coords.Add(coordHelper(new Vector2(476, 570), new Vector2(949, 720), 2, NavData.displayIconTypeEnum.down)); //start truck
            currentData.Add(_nd);

            _nd = new NavData();
            _nd.sceneId = 8;
            _nd.sceneType = NavData.sceneTypeEnum.Navigate;
            _nd.sceneDisplayId = 280;
            _nd.coords.Add(coordHelper(new Vector2(476, 149), new Vector2(949, 513), 7, NavData.displayIconTypeEnum.up)); //start truck
            _nd.coords.Add(coordHelper(new Vector2(476, 570), new Vector2(949, 720), 2, NavData.displayIconTypeEnum.down)); //start truck
            currentData.Add(_nd);
        }


        /// <summary>
        /// Builds the MooreWarehouse set. The exit is scene 99, reached through the full-width exit
        /// strip along the bottom of scene 1 or of scene 99 itself; landing there ends the set
        /// before any video is staged. Clue scenes 21, 22 and 23 hang off mag zones in scenes 2, 4
        /// and 7 and save MWInvest1 to MWInvest3.
        /// </summary>
        private void addMooreWarehoueData()
        {
            currentData = new List<NavData>();

            NavData _nd = new NavData();
            _nd.sceneId = 1;
            _nd.sceneType = NavData.sceneTypeEnum.Navigate;
            _nd.sceneDisplayId = 270;
            _nd.coords.Add(coordHelper(new Vector2(476, 149), new Vector2(949, 513), 2, NavData.displayIconTypeEnum.up)); //opening the door.
            // A bottom strip from y 562 to 720; in scene 1 it does not overlap the up zone, which
            // ends at y 513.
            _nd.coords.Add(coordHelper(new Vector2(000, 562), new Vector2(1280, 720), 99, NavData.displayIconTypeEnum.exit));   //exit analyze
            currentData.Add(_nd);

            _nd = new NavData();
            _nd.sceneId = 99;
            _nd.sceneType = NavData.sceneTypeEnum.Navigate;
            _nd.sceneDisplayId = 45;
            _nd.coords.Add(coordHelper(new Vector2(476, 149), new Vector2(949, 513), 2, NavData.displayIconTypeEnum.up)); //opening the door.
            _nd.coords.Add(coordHelper(new Vector2(000, 562), new Vector2(1280, 720), 99, NavData.displayIconTypeEnum.exit));   //exit analyze
            currentData.Add(_nd);

            _nd = new NavData();
            _nd.sceneId = 2;
            _nd.sceneType = NavData.sceneTypeEnum.Navigate;
            _nd.sceneDisplayId = 271;
            _nd.coords.Add(coordHelper(new Vector2(663, 219), new Vector2(905, 556), 3, NavData.displayIconTypeEnum.up));      //boy lying around
            _nd.coords.Add(coordHelper(new Vector2(576, 587), new Vector2(986, 627), 21, NavData.displayIconTypeEnum.mag));   //second target is another zoom.
            _nd.coords.Add(coordHelper(new Vector2(000, 562), new Vector2(1280, 720), 1, NavData.displayIconTypeEnum.down));         //exiting the scene.
            currentData.Add(_nd);

            _nd = new NavData();
            _nd.sceneId = 3;
            _nd.sceneType = NavData.sceneTypeEnum.Navigate;
            _nd.sceneDisplayId = 273;
            _nd.coords.Add(coordHelper(new Vector2(486, 072), new Vector2(910, 576), 4, NavData.displayIconTypeEnum.up));      //Filing cabint
            _nd.coords.Add(coordHelper(new Vector2(000, 562), new Vector2(1280, 720), 2, NavData.displayIconTypeEnum.down));         //exiting the scene.
            currentData.Add(_nd);

            _nd = new NavData();
            _nd.sceneId = 4;
            _nd.sceneType = NavData.sceneTypeEnum.Navigate;
            _nd.sceneDisplayId = 262;
            _nd.isDust = true;
            _nd.coords.Add(coordHelper(new Vector2(486, 072), new Vector2(910, 464), 5, NavData.displayIconTypeEnum.up));     //if zoomed it's bonus/billboard.
            // This mag zone overlaps the bottom down strip from y 562 to 613. Because it is added
            // first, it wins inside x 522..896.
            _nd.coords.Add(coordHelper(new Vector2(522, 465), new Vector2(896, 613), 22, NavData.displayIconTypeEnum.mag));  //second target is another zoom.
            _nd.coords.Add(coordHelper(new Vector2(000, 562), new Vector2(1280, 720), 3, NavData.displayIconTypeEnum.down));         //exiting the scene.
            currentData.Add(_nd);

            _nd = new NavData();
            _nd.sceneId = 5;
            _nd.sceneType = NavData.sceneTypeEnum.Navigate;
            _nd.sceneDisplayId = 263;
            _nd.isDust = true;
            _nd.coords.Add(coordHelper(new Vector2(486, 072), new Vector2(910, 576), 6, NavData.displayIconTypeEnum.up));      //bat
            _nd.coords.Add(coordHelper(new Vector2(000, 326), new Vector2(522, 663), 10, NavData.displayIconTypeEnum.left));      //picture hangers
            currentData.Add(_nd);

            _nd = new NavData();
            _nd.sceneId = 6;
            _nd.sceneType = NavData.sceneTypeEnum.Navigate;
            _nd.sceneDisplayId = 264;
            _nd.isDust = true;
            _nd.coords.Add(coordHelper(new Vector2(486, 072), new Vector2(910, 576), 7, NavData.displayIconTypeEnum.up));      //bonus on billboard.
            _nd.coords.Add(coordHelper(new Vector2(000, 326), new Vector2(522, 663), 9, NavData.displayIconTypeEnum.left));      //picture hangers
            currentData.Add(_nd);

            _nd = new NavData();
            _nd.sceneId = 7;
            _nd.sceneType = NavData.sceneTypeEnum.Navigate;
            _nd.sceneDisplayId = 265;
            _nd.isDust = true;
            _nd.coords.Add(coordHelper(new Vector2(585, 442), new Vector2(1048, 663), 23, NavData.displayIconTypeEnum.mag));  // options
            _nd.coords.Add(coordHelper(new Vector2(000, 326), new Vector2(522, 663), 8, NavData.displayIconTypeEnum.left));      //back
            currentData.Add(_nd);

            _nd = new NavData();

            // Reuses video 265 of scene 7 with a clue attached, so arriving through the mag zone
            // saves MWInvest3 while the picture stays the same.
            _nd.sceneId = 23;
            _nd.sceneType = NavData.sceneTypeEnum.Navigate;
            _nd.sceneDisplayId = 265;
            _nd.isDust = true;
            _nd.investigateFound = false;
            _nd.investigateId = 3;
            _nd.investigateVariable = "MWInvest3";
            _nd.investigateVoice = "PMW4";
            _nd.coords.Add(coordHelper(new Vector2(000, 326), new Vector2(522, 663), 8, NavData.displayIconTypeEnum.left));      //back
            currentData.Add(_nd);

            _nd = new NavData();
            _nd.sceneId = 8;
            _nd.sceneType = NavData.sceneTypeEnum.Navigate;
            _nd.sceneDisplayId = 266;
            _nd.isDust = true;
            _nd.coords.Add(coordHelper(new Vector2(486, 072), new Vector2(910, 576), 9, NavData.displayIconTypeEnum.up));  // gun
            _nd.coords.Add(coordHelper(new Vector2(000, 210), new Vector2(483, 663), 7, NavData.displayIconTypeEnum.left));      //back
            currentData.Add(_nd);

            _nd = new NavData();
            _nd.sceneId = 9;
            _nd.sceneType = NavData.sceneTypeEnum.Navigate;
            _nd.sceneDisplayId = 267;
            _nd.isDust = true;
            _nd.coords.Add(coordHelper(new Vector2(143, 288), new Vector2(769, 663), 10, NavData.displayIconTypeEnum.up));  //radio
            _nd.coords.Add(coordHelper(new Vector2(903, 021), new Vector2(1221, 375), 6, NavData.displayIconTypeEnum.right));      //back
            currentData.Add(_nd);

            _nd = new NavData();
            _nd.sceneId = 10;
            _nd.sceneType = NavData.sceneTypeEnum.Navigate;
            _nd.sceneDisplayId = 268;
            _nd.isDust = true;
            _nd.coords.Add(coordHelper(new Vector2(512, 306), new Vector2(675, 534), 11, NavData.displayIconTypeEnum.up)); //tv
            _nd.coords.Add(coordHelper(new Vector2(1020, 232), new Vector2(1221, 663), 5, NavData.displayIconTypeEnum.right));      //back
            currentData.Add(_nd);

            _nd = new NavData();
            _nd.sceneId = 11;
            _nd.sceneType = NavData.sceneTypeEnum.Navigate;
            _nd.sceneDisplayId = 269;
            _nd.isDust = true;
            _nd.voiceOver = "PMW5";
            _nd.coords.Add(coordHelper(new Vector2(333, 000), new Vector2(893, 663), 3, NavData.displayIconTypeEnum.up));  //floor display crit reason.
            currentData.Add(_nd);

            _nd = new NavData();
            _nd.sceneId = 21;
            _nd.sceneType = NavData.sceneTypeEnum.Navigate;
            _nd.sceneDisplayId = 272;
            _nd.investigateFound = false;
            _nd.investigateId = 1;
            _nd.investigateVariable = "MWInvest1";
            _nd.investigateVoice = "PMW2";
            _nd.coords.Add(coordHelper(new Vector2(478, 174), new Vector2(914, 663), 4, NavData.displayIconTypeEnum.up));   //first target is here forcing you to go and kill it then get second target.
            currentData.Add(_nd);

            _nd = new NavData();
            _nd.sceneId = 22;
            _nd.sceneType = NavData.sceneTypeEnum.Navigate;
            _nd.sceneDisplayId = 261;
            _nd.investigateFound = false;
            _nd.investigateId = 2;
            _nd.investigateVariable = "MWInvest2";
            _nd.investigateVoice = "PMW3";
            _nd.coords.Add(coordHelper(new Vector2(000, 550), new Vector2(1280, 720), 4, NavData.displayIconTypeEnum.down));   //going to scene after the re do.
            currentData.Add(_nd);
        }






        /// <summary>
        /// Builds the training set. Scene 20 is the shootFirst opening, left through endShooting to
        /// scene 1. Clue scenes 13, 12 and 10 (ids 1 to 3) use SHOOTSpecial, so their voice depends
        /// on how many have been found. Scenes 14, 15 and 16 carry ids 4 to 6 with fixed voices.
        /// Scene 99 requests shooting segment 2 once, and scene 100, reached going up from scene
        /// 11, ends training and runs calcVariablesForTraining.
        /// </summary>
        private void addTrainingData()
        {
            currentData = new List<NavData>();
            NavData _nd = new NavData();
            // endShooting tests currentId against this sceneId before moving play to scene 1.
            _nd.sceneId = 20;
            _nd.sceneType = NavData.sceneTypeEnum.shootFirst;
            _nd.sceneDisplayId = 231;
            currentData.Add(_nd);

            _nd = new NavData();
            // Shows the same video as scene 20 but has click zones, so it is where navigation
            // begins after the opening shooting segment.
            _nd.sceneId = 1;
            _nd.sceneType = NavData.sceneTypeEnum.Navigate;
            _nd.sceneDisplayId = 231;
            _nd.coords.Add(coordHelper(new Vector2(134, 254), new Vector2(293, 485), 2, NavData.displayIconTypeEnum.up));
            _nd.coords.Add(coordHelper(new Vector2(947, 256), new Vector2(1100, 485), 3, NavData.displayIconTypeEnum.up));
            currentData.Add(_nd);

            _nd = new NavData();

            _nd.sceneId = 2;
            _nd.sceneType = NavData.sceneTypeEnum.Navigate;
            _nd.sceneDisplayId = 232;
            _nd.coords.Add(coordHelper(new Vector2(417, 418), new Vector2(596, 525), 12, NavData.displayIconTypeEnum.mag));    //Mag North corridor
            _nd.coords.Add(coordHelper(new Vector2(200, 559), new Vector2(800, 720), 1, NavData.displayIconTypeEnum.down));    //back down the hall.
            _nd.coords.Add(coordHelper(new Vector2(875, 000), new Vector2(1009, 410), 4, NavData.displayIconTypeEnum.up));     //go up to office
            currentData.Add(_nd);

            _nd = new NavData();
            _nd.sceneId = 3;
            _nd.sceneType = NavData.sceneTypeEnum.Navigate;
            _nd.sceneDisplayId = 234;
            _nd.coords.Add(coordHelper(new Vector2(200, 559), new Vector2(800, 720), 1, NavData.displayIconTypeEnum.down));    //go back
            _nd.coords.Add(coordHelper(new Vector2(107, 004), new Vector2(331, 359), 8, NavData.displayIconTypeEnum.up));      //Go to bathroom
            _nd.coords.Add(coordHelper(new Vector2(681, 421), new Vector2(884, 511), 13, NavData.displayIconTypeEnum.mag));    //Bonus in kitchen
            currentData.Add(_nd);

            _nd = new NavData();
            _nd.sceneId = 4;
            _nd.sceneType = NavData.sceneTypeEnum.Navigate;
            _nd.sceneDisplayId = 237;

            _nd.coords.Add(coordHelper(new Vector2(200, 559), new Vector2(800, 720), 6, NavData.displayIconTypeEnum.down));    //go back from office
            _nd.coords.Add(coordHelper(new Vector2(364, 173), new Vector2(554, 546), 5, NavData.displayIconTypeEnum.up));     //go into room to kill someone.
            _nd.coords.Add(coordHelper(new Vector2(779, 235), new Vector2(967, 576), 7, NavData.displayIconTypeEnum.right));     //go back from office
            currentData.Add(_nd);

            _nd = new NavData();
            _nd.sceneId = 5;
            _nd.sceneType = NavData.sceneTypeEnum.Navigate;
            _nd.sceneDisplayId = 240;
            _nd.coords.Add(coordHelper(new Vector2(664, 589), new Vector2(743, 620), 16, NavData.displayIconTypeEnum.mag));    //Mag West Corridor
            // Entering 99 triggers the one-time shooting segment 2 in the addVideo step.
            _nd.coords.Add(coordHelper(new Vector2(518, 207), new Vector2(709, 526), 99, NavData.displayIconTypeEnum.up));    //Go to bedroom door.
            _nd.coords.Add(coordHelper(new Vector2(200, 559), new Vector2(800, 720), 3, NavData.displayIconTypeEnum.down));    //place mag change
            currentData.Add(_nd);

            _nd = new NavData();
            _nd.sceneId = 6;
            _nd.sceneType = NavData.sceneTypeEnum.Navigate;
            _nd.sceneDisplayId = 238;
            _nd.coords.Add(coordHelper(new Vector2(737, 508), new Vector2(1054, 633), 12, NavData.displayIconTypeEnum.mag));    //Mag West Corridor
            _nd.coords.Add(coordHelper(new Vector2(183, 440), new Vector2(266, 483), 14, NavData.displayIconTypeEnum.mag));    //Mag West Corridor
            _nd.coords.Add(coordHelper(new Vector2(292, 072), new Vector2(467, 337), 1, NavData.displayIconTypeEnum.up));    //go to office
            _nd.coords.Add(coordHelper(new Vector2(200, 559), new Vector2(800, 720), 4, NavData.displayIconTypeEnum.down));    //Guitar glass back to hallway
            currentData.Add(_nd);


            _nd = new NavData();
            _nd.sceneId = 7;
            _nd.sceneType = NavData.sceneTypeEnum.Navigate;
            _nd.sceneDisplayId = 239;
            _nd.coords.Add(coordHelper(new Vector2(445, 483), new Vector2(542, 565), 13, NavData.displayIconTypeEnum.mag));    //black Fire arm in closet
            _nd.coords.Add(coordHelper(new Vector2(561, 340), new Vector2(601, 373), 15, NavData.displayIconTypeEnum.mag));    //Special ops emblem.
            _nd.coords.Add(coordHelper(new Vector2(1010, 78), new Vector2(1161, 350), 1, NavData.displayIconTypeEnum.up));    //back to hallway.
            _nd.coords.Add(coordHelper(new Vector2(200, 559), new Vector2(800, 720), 8, NavData.displayIconTypeEnum.down));    //Go to kitchen.
            currentData.Add(_nd);

            _nd = new NavData();
            _nd.sceneId = 8;
            _nd.sceneType = NavData.sceneTypeEnum.Navigate;
            _nd.sceneDisplayId = 236;
            _nd.coords.Add(coordHelper(new Vector2(617, 206), new Vector2(779, 539), 5, NavData.displayIconTypeEnum.up));    //Mag center corridor
            _nd.coords.Add(coordHelper(new Vector2(154, 057), new Vector2(356, 551), 6, NavData.displayIconTypeEnum.left));    //Mag center corridor
            _nd.coords.Add(coordHelper(new Vector2(200, 559), new Vector2(800, 720), 4, NavData.displayIconTypeEnum.down));    //Mag center corridor
            
            currentData.Add(_nd);


            _nd = new NavData();
            _nd.sceneId = 99;
            _nd.sceneType = NavData.sceneTypeEnum.Navigate;
            _nd.sceneDisplayId = 241;
            // Two separate zones lead to scene 11, and the middle one leads to clue scene 10.
            _nd.coords.Add(coordHelper(new Vector2(121, 295), new Vector2(268, 555), 11, NavData.displayIconTypeEnum.up));    //let target move on ramp
            _nd.coords.Add(coordHelper(new Vector2(555, 167), new Vector2(705, 475), 10, NavData.displayIconTypeEnum.up));    //Mag center corridor
            _nd.coords.Add(coordHelper(new Vector2(940, 301), new Vector2(1101, 568), 11, NavData.displayIconTypeEnum.up));    //Mag center corridor
            _nd.coords.Add(coordHelper(new Vector2(200, 559), new Vector2(800, 720), 5, NavData.displayIconTypeEnum.down));    //Mag center corridor
            currentData.Add(_nd);

            _nd = new NavData();


            _nd.sceneId = 10;
            _nd.sceneType = NavData.sceneTypeEnum.Navigate;
            _nd.sceneDisplayId = 242;

            _nd.investigateFound = false;
            _nd.investigateId = 3;
            _nd.investigateVariable = "TrainInvest3";
            // playVoice swaps SHOOTSpecial for PT4, PT5 or PT6 according to the count of found
            // clues with ids below 4.
            _nd.investigateVoice = "SHOOTSpecial";

            _nd.coords.Add(coordHelper(new Vector2(200, 559), new Vector2(800, 720), 99, NavData.displayIconTypeEnum.down));    //Go back
            currentData.Add(_nd);

            _nd = new NavData();
            _nd.sceneId = 11;
            _nd.sceneType = NavData.sceneTypeEnum.Navigate;
            _nd.sceneDisplayId = 229;
            // Scene 100 has no entry here. The fade-out into it ends training before any video for
            // it is staged, and updatedVideoId leaves the previous video staged.
            _nd.coords.Add(coordHelper(new Vector2(502, 209), new Vector2(720, 552), 100, NavData.displayIconTypeEnum.up));    //Mag center corridor
            _nd.coords.Add(coordHelper(new Vector2(200, 559), new Vector2(800, 720), 99, NavData.displayIconTypeEnum.down));    //Mag center corridor
            currentData.Add(_nd);

            _nd = new NavData();
            _nd.sceneId = 12;
            _nd.sceneType = NavData.sceneTypeEnum.Navigate;
            _nd.sceneDisplayId = 233;
            _nd.investigateFound = false;
            _nd.investigateId = 2;
            _nd.investigateVariable = "TrainInvest2";
            _nd.investigateVoice = "SHOOTSpecial";
            _nd.coords.Add(coordHelper(new Vector2(200, 559), new Vector2(800, 720), 2, NavData.displayIconTypeEnum.down));    //Mag center corridor
            currentData.Add(_nd);


            _nd = new NavData();
            _nd.sceneId = 13;
            _nd.sceneType = NavData.sceneTypeEnum.Navigate;
            _nd.sceneDisplayId = 235;
            _nd.investigateFound = false;
            _nd.investigateId = 1;
            _nd.investigateVariable = "TrainInvest1";
            _nd.investigateVoice = "SHOOTSpecial";
            _nd.coords.Add(coordHelper(new Vector2(200, 559), new Vector2(800, 720), 3, NavData.displayIconTypeEnum.down));    //Go back from kitchen
            currentData.Add(_nd);

            _nd = new NavData();
            _nd.sceneId = 14;
            _nd.sceneType = NavData.sceneTypeEnum.Navigate;
            _nd.sceneDisplayId = 244;
            _nd.investigateFound = false;
            // Ids 4 to 6 are above 3, so these clues do not change the SHOOTSpecial count, and
            // calcVariablesForTraining does not check them.
            _nd.investigateId = 4;
            _nd.investigateVariable = "TrainInvest4";
            _nd.investigateVoice = "PT7";
            _nd.coords.Add(coordHelper(new Vector2(200, 559), new Vector2(800, 720), 6, NavData.displayIconTypeEnum.down));    //Go back from office
            currentData.Add(_nd);

            _nd = new NavData();
            _nd.sceneId = 15;
            _nd.sceneType = NavData.sceneTypeEnum.Navigate;
            _nd.sceneDisplayId = 230;
            _nd.investigateFound = false;
            _nd.investigateId = 5;
            _nd.investigateVariable = "TrainInvest5";
            _nd.investigateVoice = "PT8";
            _nd.coords.Add(coordHelper(new Vector2(200, 559), new Vector2(800, 720), 7, NavData.displayIconTypeEnum.down));    //Go back West Room
            currentData.Add(_nd);

            _nd = new NavData();
            _nd.sceneId = 16;
            _nd.sceneType = NavData.sceneTypeEnum.Navigate;
            _nd.sceneDisplayId = 243;
            _nd.investigateFound = false;
            _nd.investigateId = 6;
            _nd.investigateVariable = "TrainInvest6";
            _nd.investigateVoice = "PT9";
            _nd.coords.Add(coordHelper(new Vector2(200, 559), new Vector2(800, 720), 5, NavData.displayIconTypeEnum.down));    //Mag center corridor
            currentData.Add(_nd);
        }

    }
}
