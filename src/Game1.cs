/*
 * Runs the game's main loop. The constructor creates the game components and hands them shared
 * display, input, save-data and sound-queue objects, LoadContent fills sprite sheets, video
 * reference data and audio banks, and Update drives everything else each tick. Update finds the
 * controlling pad and profile, steps a string-keyed storage state machine that reads and writes
 * XML save files, and shows system message boxes whose answers come back through one callback
 * keyed by the integer currentError. It then routes either the start menu or the story, starts
 * videos by reference id, and drains the shared lists of effect and voice names queued by the
 * components. Music, effect and voice cues pause together with the game, and finished music cues
 * chain to a follow-up track, while Draw renders video, a save-disk animation and story text
 * before the components draw.
 */
using System;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.Audio;
using Bureau.Helpers;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace Bureau
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public class Game1 : Microsoft.Xna.Framework.Game
    {
        GraphicsDeviceManager graphics;
        SpriteBatch spriteBatch;
        GameComponentNavigate Navgc;
        CaseManagerGameComponent caseManagergc;
        interviewSelectGC interviewSGC;
        /// <summary>
        /// Textures loaded in LoadContent; the same list object goes to myCoreDisplayElements,
        /// which finds a texture by its textureName.
        /// </summary>
        public List<TextureData> myCurrentTextures = new List<TextureData>();
        /// <summary>
        /// Holds per-sheet sprite frame rectangles; LoadContent registers each sheet with it, and
        /// drawSaveDisk reads the save-disk frames back through myCoreDisplayElements.
        /// </summary>
        public SpriteRectableDisplayManager spriteRDM = new SpriteRectableDisplayManager();
        /// <summary>
        /// Flat map from sprite name to source rectangle, filled by loadRectangleXML for all nine
        /// sheets together, so a name that appears in two sheets makes Dictionary.Add throw.
        /// </summary>
        Dictionary<string, Rectangle> spriteSourceRectanglesOld = new Dictionary<string, Rectangle>();
        /// <summary>
        /// Built by addNewSpriteSplitter from the flat map: base sprite name, then frame number,
        /// then rectangle. A name without a numeric suffix becomes a one-entry table under frame 0.
        /// </summary>
        Dictionary<string, Dictionary<int, Rectangle>> newSpriteRectableLookup = new Dictionary<string, Dictionary<int, Rectangle>>();
        GamePadControl myGamePad = new GamePadControl();
        ToDoApp myToDoApp = new ToDoApp();
        CoreDisplayElements myCoreDisplayElements = new CoreDisplayElements();
        VariableEngine vEngine = new VariableEngine();
        public Bureau.NavDataClasses.NavDataControl myNavDataControl = new Bureau.NavDataClasses.NavDataControl();
        /// <summary>
        /// Queue of effect cue names. The same list object is handed to the components,
        /// StoryControl and its nested data, which add names; Update plays and clears the list each
        /// tick.
        /// </summary>
        List<string> playSimpleSFX = new List<string>();
        /// <summary>
        /// Queue of voice cue names, shared in the same way as playSimpleSFX; Update plays each
        /// name through one of two story sound banks and then clears it.
        /// </summary>
        List<string> playVoiceList = new List<string>();
        /// <summary>
        /// True from when a voice cue starts until Update sees voiceCue stopped; that tick sets
        /// voiceCompleted, which is true for exactly one updateStory call.
        /// </summary>
        bool VoicePlaying = false;
        bool voiceCompleted = false;
        bool firstTime = true;
        List<imageNameId> saveDiskList = new List<imageNameId>(56);
        /// <summary>
        /// Frame index of the save-disk animation. Draw shows frames 0 to 55 and advances by one
        /// per draw, so 56 or more means idle; starting at 57 keeps it hidden and still lets the
        /// first save start, since a save needs a value above 55.
        /// </summary>
        int saveDiskCurrentFrame = 57;
        /// <summary>
        /// True while the pause or options dialogs are in charge; it stops gamePadEvents and music
        /// requests and makes Update pause the music, effect and voice cues.
        /// </summary>
        bool pauseGame = false;
        /// <summary>
        /// Most recently started effect cue; updateMusic and LoadContent also point it at the music
        /// cue, so it often refers to the same object as engineSoundMusic.
        /// </summary>
        Cue engineSound = null;
        Cue voiceCue = null;//Sound Cues
        /// <summary>
        /// Name of the music cue meant to be playing; empty after a MusicStop request, which turns
        /// off the automatic chaining in updateMusic. It is copied into saveData whenever a
        /// checkpoint save starts.
        /// </summary>
        string currentMusic = "";
        Cue engineSoundMusic = null;
        List<Cue> playingLoopQue = new List<Cue>();
        bool playEngine = false;
        string newLoop = "";
        /// <summary>
        /// Dialog state: a nonzero value asks currentErrorDisplay to show the matching message box,
        /// and updateError reads the same value when that box closes to know which answer it is
        /// handling. Zero means no dialog is requested.
        /// </summary>
        int currentError = 0;
        bool disableSaves = false;
        /// <summary>
        /// Step of the storage state machine run by storageLocal. "L" is only the starting value
        /// and no branch acts on it; gamePadEvents moves it to "F" once a profile exists, and "X"
        /// means idle.
        /// </summary>
        string loadType = "L";
        bool isStarting = true;
        /// <summary>
        /// Startup progress flags set in order by gamePadEvents: a profile is accepted
        /// (foundProfile and getStorage), then the storage selector is requested once
        /// (foundStorage).
        /// </summary>
        bool foundProfile = false;
        bool foundStorage = false;
        bool showSaveText = false;
        bool gameStarted = false;
        bool isStorageOperationPending = false;
        bool getStorage = false;
        /// <summary>
        /// Set when the marketplace is requested; Update then checks Guide.IsTrialMode each tick
        /// until the game is no longer a trial.
        /// </summary>
        bool gamePurchasedCheck = false;
        private String b = "";
        /// <summary>
        /// Remembers whether vibration was started, so Update calls GamePad.SetVibration only when
        /// myGamePad.vibrate changes.
        /// </summary>
        bool turnedOnVibrate = false;
        /// <summary>
        /// Makes the first Update call startMenuGC.startUp once, after content has been loaded.
        /// </summary>
        bool loadGameMenu = true;
        /// <summary>
        /// Counts Update ticks within one start-menu action, used both to delay the chapter start
        /// and to time the purchase wait.
        /// </summary>
        int menuPhaseCount = 0;
        bool isKylerVoice = false;
        int i = 0;
        StartMenuGC startMenuGC;
        DrivingGameComponent DriveGC;
        VideoPlayer videoPlayer;
        SpriteFont myPDAFontHeader;
        SpriteFont myPDAFontRegular;
        SpriteFont MainFontRegular;
        AudioEngine audioEngine;
        AudioEngine audioEngineVoice;                       // Handles audio in the game.
        WaveBank waveBank;                                  // Wavebank. 
        SoundBank soundBank;
        WaveBank waveBankVoice;                                  // Wavebank. 
        SoundBank soundBankVoice;
        WaveBank waveBankMusic;                                  // Wavebank. 
        SoundBank soundBankMusic;
        AudioCategory defaultCategory;
        AudioCategory musicCategory;
        //Voice Bank
        WaveBank waveBankStoryVoice;
        WaveBank waveBankStoryVoiceB;
        WaveBank waveBankStoryVoiceC;
        WaveBank waveBankStoryVoiceD;
        SoundBank soundBankStoryVoice;
        SoundBank soundBankStoryKylerVoice;
        StorageDevice storageDevice;
        /// <summary>
        /// Pending storage-selector result from the "F" step, polled and ended by the
        /// "WaitingToClose" step.
        /// </summary>
        IAsyncResult result;
        // The pause box or options box on screen, which Back while paused closes.
        IAsyncResult pauseBoxResult;
        FileIO myFileIO = new FileIO();
        Bureau.Data.RefDumpClass myRefData = new Bureau.Data.RefDumpClass();
        /// <summary>
        /// Owns the story state, including saveData and saveDataMaster, which storageLocal replaces
        /// from disk or writes to disk.
        /// </summary>
        StoryControl myStoryControl = new StoryControl();
        Bureau.VideoData.VideoControl videoControl = new Bureau.VideoData.VideoControl();

        /// <summary>
        /// Builds the components and wires shared objects by reference, so a later change inside
        /// any shared list or display object is seen by every holder. Components added to
        /// Components are initialized, updated and drawn by the framework through base.Initialize,
        /// base.Update and base.Draw.
        /// </summary>
        public Game1()
        {
            graphics = new GraphicsDeviceManager(this);
            Content.RootDirectory = "Content";
            // A 1280x720 back buffer, requested before the graphics device exists, so no
            // ApplyChanges call is needed.
            graphics.PreferredBackBufferWidth = 1280;
            graphics.PreferredBackBufferHeight = 720;

            Navgc = new GameComponentNavigate(this);
            Components.Add(Navgc);
            Components.Add(new GamerServicesComponent(this));
            DriveGC = new DrivingGameComponent(this);
            Components.Add(DriveGC);
            caseManagergc = new CaseManagerGameComponent(this);
            Components.Add(caseManagergc);
            interviewSGC = new interviewSelectGC(this);
            Components.Add(interviewSGC);
            startMenuGC = new StartMenuGC(this);
            Components.Add(startMenuGC);

            // One CoreDisplayElements instance serves every component and StoryControl; it gets
            // the sprite rectangle manager here and the fonts and textures in LoadContent.
            myCoreDisplayElements.spriteRDM = spriteRDM;
            myStoryControl.myCoreDisplayElements = myCoreDisplayElements;
            Navgc.myCoreDisplayElements = myCoreDisplayElements;
            DriveGC.myCoreDisplayElements = myCoreDisplayElements;
            caseManagergc.myCoreDisplayElements = myCoreDisplayElements;
            interviewSGC.myCoreDisplayElements = myCoreDisplayElements;
            startMenuGC.myCoreDisplayElements = myCoreDisplayElements;
            myToDoApp.myCoreDisplayElements = myCoreDisplayElements;
            myStoryControl.myToDoApp = myToDoApp;
            myStoryControl.myNavDataControl = myNavDataControl;
            Navgc.myNavDataControl = myNavDataControl;
            myToDoApp.initialize(playSimpleSFX);
            videoPlayer = new VideoPlayer();
            Navgc.myVideoPlayer = videoPlayer;
            startMenuGC.myVideoPlayer = videoPlayer;
            vEngine.addData();
            // The same two queue lists go to every part that makes sound, including the nested
            // mazeData and saveData objects, so anything they add is played by Update.
            myStoryControl.playSimpleSFX = playSimpleSFX;
            myStoryControl.mazeData.playSimpleSFX = playSimpleSFX;
            myStoryControl.playVoiceList = playVoiceList;
            myStoryControl.saveData.playSimpleSFX = playSimpleSFX;
            myStoryControl.interviewSGC = interviewSGC;
            myNavDataControl.playSimpleSFX = playSimpleSFX;
            myNavDataControl.playVoiceList = playVoiceList;
            
            startMenuGC.playSimpleSFX = playSimpleSFX;
            startMenuGC.playVoiceList = playVoiceList;
            Navgc.playSimpleSFX = playSimpleSFX;
            Navgc.playVoiceList = playVoiceList;
            // These hold the saveData object as it is now; when StoryControl later replaces it,
            // Update reassigns these references for Navgc, myNavDataControl and caseManagergc.
            Navgc.saveData = myStoryControl.saveData;
            myNavDataControl.saveData = myStoryControl.saveData;
            DriveGC.playSimpleSFX = playSimpleSFX;
            DriveGC.playVoiceList = playVoiceList;
            myStoryControl.DriveGC = DriveGC;
            caseManagergc.playSimpleSFX = playSimpleSFX;
            caseManagergc.playVoiceList = playVoiceList;
            caseManagergc.saveData = myStoryControl.saveData;
            myStoryControl.caseManagergc = caseManagergc;
            interviewSGC.playSimpleSFX = playSimpleSFX;
            interviewSGC.playVoiceList = playVoiceList;

        }

        /// <summary>
        /// Allows the game to perform any initialization it needs to before starting to run.
        /// This is where it can query for any required services and load any non-graphic
        /// related content.  Calling base.Initialize will enumerate through any components
        /// and initialize them as well.
        /// </summary>
        protected override void Initialize()
        {
            // base.Initialize initializes the components and then calls LoadContent, so the
            // gamepad setup below runs after all content is loaded.
            base.Initialize();
            // Reads player one's pad as a starting state, before gamePadEvents has chosen the
            // controlling player.
            myGamePad.initiate(GamePad.GetState(PlayerIndex.One));
        }

        /// <summary>
        /// LoadContent will be called once per game and is the place to load
        /// all of your content.
        /// </summary>
        protected override void LoadContent()
        {
            // Create a new SpriteBatch, which can be used to draw textures.
            spriteBatch = new SpriteBatch(GraphicsDevice);
            // Fonts are stored in myCoreDisplayElements, through which the components and
            // StoryControl reach them.
            myPDAFontHeader = Content.Load<SpriteFont>("PDAHeaderFont");
            myPDAFontRegular = Content.Load<SpriteFont>("PDARegularFont");
            MainFontRegular = Content.Load<SpriteFont>("MainFontSpriteFont1");
            myCoreDisplayElements.myPDAFontHeader = myPDAFontHeader;
            myCoreDisplayElements.myPDAFontRegular = myPDAFontRegular;
            myCoreDisplayElements.MainFontRegular = MainFontRegular;
            // The one GamePadControl is shared, so gamePadEvents fills its state once per tick for
            // all components.
            Navgc.myGamePad = myGamePad;
            caseManagergc.myGamePad = myGamePad;
            DriveGC.myGamePad = myGamePad;
            interviewSGC.myGamePad = myGamePad;
            startMenuGC.myGamePad = myGamePad;
            // Each sheet is loaded from Images/ and given a name; that name must equal the
            // sprite-data file name and the key passed to addSpriteData below, since lookups go by
            // that string.
            TextureData newTextureData = new TextureData();
            newTextureData.texture = Content.Load<Texture2D>("Images/xboxUI");
            newTextureData.textureName = "xboxUI";
            newTextureData.textureLoaded = true;
            myCurrentTextures.Add(newTextureData);
            newTextureData = new TextureData();
            newTextureData.texture = Content.Load<Texture2D>("Images/shootingRange");
            newTextureData.textureName = "shootingRange";
            newTextureData.textureLoaded = true;
            myCurrentTextures.Add(newTextureData);

            newTextureData = new TextureData();
            newTextureData.texture = Content.Load<Texture2D>("Images/drivingXbox");
            newTextureData.textureName = "drivingXbox";
            newTextureData.textureLoaded = true;
            myCurrentTextures.Add(newTextureData);

            newTextureData = new TextureData();
            newTextureData.texture = Content.Load<Texture2D>("Images/PDAMacKayXBox");
            newTextureData.textureName = "PDAMacKayXBox";
            newTextureData.textureLoaded = true;
            myCurrentTextures.Add(newTextureData);

            newTextureData = new TextureData();
            newTextureData.texture = Content.Load<Texture2D>("Images/EvidenceBothXbox");
            newTextureData.textureName = "EvidenceBothXbox";
            newTextureData.textureLoaded = true;
            myCurrentTextures.Add(newTextureData);

            newTextureData = new TextureData();
            newTextureData.texture = Content.Load<Texture2D>("Images/caseMangagerAnimated");
            newTextureData.textureName = "caseMangagerAnimated";
            newTextureData.textureLoaded = true;
            myCurrentTextures.Add(newTextureData);

            newTextureData = new TextureData();
            newTextureData.texture = Content.Load<Texture2D>("Images/pScanXbox");
            newTextureData.textureName = "pScanXbox";
            newTextureData.textureLoaded = true;
            myCurrentTextures.Add(newTextureData);

            newTextureData = new TextureData();
            newTextureData.texture = Content.Load<Texture2D>("Images/hotelBarrel");
            newTextureData.textureName = "hotelBarrel";
            newTextureData.textureLoaded = true;
            myCurrentTextures.Add(newTextureData);

            newTextureData = new TextureData();
            newTextureData.texture = Content.Load<Texture2D>("Images/ToDoApp");
            newTextureData.textureName = "ToDoApp";
            newTextureData.textureLoaded = true;
            myCurrentTextures.Add(newTextureData);



            // Rectangles are built in three steps: each sheet's XML adds to the flat
            // spriteSourceRectanglesOld, addNewSpriteSplitter groups that map into frame tables,
            // and addSpriteData registers the result under each sheet name. The splitter must run
            // after all nine loads and before any registration.
            newSpriteRectableLookup  = new Dictionary<string,Dictionary<int,Rectangle>>();
            loadRectangleXML("xboxUI");
            loadRectangleXML("shootingRange");
            loadRectangleXML("drivingXbox");
            loadRectangleXML("PDAMacKayXBox");
            loadRectangleXML("EvidenceBothXbox");
            loadRectangleXML("caseMangagerAnimated");
            loadRectangleXML("pScanXbox");
            loadRectangleXML("hotelBarrel");
            loadRectangleXML("ToDoApp");
            addNewSpriteSplitter(spriteSourceRectanglesOld);
            spriteRDM.addSpriteData("xboxUI", newSpriteRectableLookup);
            spriteRDM.addSpriteData("shootingRange", newSpriteRectableLookup);
            spriteRDM.addSpriteData("drivingXbox", newSpriteRectableLookup);
            spriteRDM.addSpriteData("PDAMacKayXBox", newSpriteRectableLookup);
            spriteRDM.addSpriteData("EvidenceBothXbox", newSpriteRectableLookup);
            spriteRDM.addSpriteData("caseMangagerAnimated", newSpriteRectableLookup);
            spriteRDM.addSpriteData("pScanXbox", newSpriteRectableLookup);
            spriteRDM.addSpriteData("hotelBarrel", newSpriteRectableLookup);
            spriteRDM.addSpriteData("ToDoApp", newSpriteRectableLookup);


            // Textures are handed over by reference once the list holds all nine sheets.
            myCoreDisplayElements.myCurrentTextures = myCurrentTextures;
            // Video reference data; loadPendingVideo searches its myDumpList by refId, and
            // mazeData gets the same object.
            myRefData = myFileIO.loadRefData();
            myStoryControl.mazeData.myRefData = myRefData;

            videoControl.videoPlayer = videoPlayer;

            //Audio------------
            audioEngine = new AudioEngine(@"Content\Audio\ScareCrowAudioSFX.xgs");
            // Two audio engines: audioEngine carries effects, music, wave bank D and
            // soundBankStoryKylerVoice, while audioEngineVoice carries wave banks A to C and
            // soundBankStoryVoice. Update calls Update on both each tick.
            audioEngineVoice = new AudioEngine(@"Content\Audio\BureauVoiceOnly.xgs");
            waveBank = new WaveBank(audioEngine, @"Content\Audio\SFXWaveBank.xwb");
            soundBank = new SoundBank(audioEngine, @"Content\Audio\SFXSoundBank.xsb");
            waveBankMusic = new WaveBank(audioEngine, @"Content\Audio\MusicWaveBank.xwb");
            soundBankMusic = new SoundBank(audioEngine, @"Content\Audio\MusicSoundBank.xsb");
            //Voices
            waveBankStoryVoice = new WaveBank(audioEngineVoice, @"Content\Audio\VoiceWaveBank.xwb");
            waveBankStoryVoiceB = new WaveBank(audioEngineVoice, @"Content\Audio\VoiceWaveBankB.xwb");
            waveBankStoryVoiceC = new WaveBank(audioEngineVoice, @"Content\Audio\VoiceWaveBankC.xwb");
            // Wave bank D is created on audioEngine, the same engine as soundBankStoryKylerVoice
            // below, not on audioEngineVoice.
            waveBankStoryVoiceD = new WaveBank(audioEngine, @"Content\Audio\VoiceWaveBankD.xwb");
            soundBankStoryVoice = new SoundBank(audioEngineVoice, @"Content\Audio\VoiceSoundBank.xsb");
            soundBankStoryKylerVoice = new SoundBank(audioEngine, @"Content\Audio\VoiceBankD.xsb");
            audioEngine.Update();
            audioEngineVoice.Update();
            // Cues are started here so engineSound, engineSoundMusic and voiceCue are non-null
            // before Update reads their IsPlaying and IsPaused flags every tick; "Blank" serves as
            // the starting music and voice.
            engineSound = soundBank.GetCue("ScrollE");
            engineSound.Play();
            currentMusic = "Blank";
            engineSoundMusic = soundBankMusic.GetCue(currentMusic);
            engineSound = engineSoundMusic;
            engineSound.Play();
            // Queues one more Blank voice, which the first story tick plays through the voice path
            // and marks VoicePlaying.
            playVoiceList.Add("Blank");
            voiceCue = soundBankStoryVoice.GetCue("Blank");
            voiceCue.Play();
        }

        /// <summary>
        /// UnloadContent will be called once per game and is the place to unload
        /// all content.
        /// </summary>
        protected override void UnloadContent()
        {
        }


        #region Survey
        //The File storage portion
        private void storageLocal()
        {
            // Runs one step of the storage state machine per call, chosen by loadType. At start, F
            // opens the device selector, WaitingToClose polls it, and InitialLoad reads
            // saveHeader.sav or moves to CreateFirstTime to write one; later Update sets
            // LOADCHECKPOINT or SAVEGAME. The branches shown end in X, where nothing happens.
            if (loadType == "X")
            {
                return;
            }
            // The selector opens only while no Guide UI is showing; if it throws, loadType stays F
            // and the call is repeated next tick.
            if (loadType == "F")
            {
                try
                {
                    if (!Guide.IsVisible)
                    {
                        result = StorageDevice.BeginShowSelector(myStoryControl.myPlayer, null, null);
                        loadType = "WaitingToClose";
                    }
                }
                catch
                {
                }
            }
            else if (loadType == "WaitingToClose")
            {
                try
                {
                    // Waits until the selector has finished and the Guide has closed before ending
                    // it; an exception leaves the step at WaitingToClose to be polled again.
                    if (result.IsCompleted & !Guide.IsVisible)
                    {
                        loadType = "InitialLoad";
                        storageDevice = StorageDevice.EndShowSelector(result);
                        gameStarted = true;
                        
                    }
                }
                catch
                {
                    
                }
            }
            else if (loadType == "InitialLoad")
            {
                if (!Guide.IsVisible)
                {
                    // containerOpened tells the catch which error to raise: 1 when opening the
                    // device or container failed, 3 when the container opened but reading failed.
                    bool containerOpened = false;
                    try
                    {
                        //Save Game Header Information
                        myStoryControl.saveMasterLoaded = true;
                        // WaitOne blocks this Update call until the container is open, so each
                        // storage step finishes within one tick.
                        IAsyncResult result = storageDevice.BeginOpenContainer("BureauKRData", null, null);

                        result.AsyncWaitHandle.WaitOne();
                        StorageContainer container = storageDevice.EndOpenContainer(result);

                        result.AsyncWaitHandle.Close();
                        containerOpened = true;
                        string filename1 = "saveHeader.sav";
                        // No header yet means a first run: CreateFirstTime writes one from the
                        // in-memory saveDataMaster on the next call.
                        if (!container.FileExists(filename1))
                        {
                            container.Dispose();
                            loadType = "CreateFirstTime";
                        }
                        else
                        {
                            Stream stream = container.OpenFile(filename1, FileMode.Open);
                            try
                            {
                                // A header that fails to deserialize raises error 3 but still
                                // enables saving; answering error 3 moves to CreateFirstTime,
                                // which overwrites the file.
                                XmlSerializer serializer = new XmlSerializer(typeof(SaveDataMaster));

                                myStoryControl.saveDataMaster = (SaveDataMaster)serializer.Deserialize(stream);
                            }
                            catch
                            {
                                myStoryControl.saveMasterLoaded = false;
                                currentError = 3;
                            }
                            myStoryControl.canSaveData = true;
                            stream.Close();
                            container.Dispose();
                            loadType = "X";
                        }


                    }
                    catch
                    {
                        // Undoes the saveMasterLoaded flag set before the container was opened.
                        myStoryControl.saveMasterLoaded = false;
                        loadType = "X";
                        if (!containerOpened) currentError = 1;
                        else currentError = 3;
                    }
                }
            }
            else if (loadType == "LOADCHECKPOINT")
            {
                // Loads the checkpoint for pendingLoadLevel, for example level 1 reads
                // BureauKRData1.sav. Update enters this step only while the Guide is hidden and
                // the machine is idle at X.
                bool containerOpened = false;
                try
                {

                    IAsyncResult result = storageDevice.BeginOpenContainer("BureauKRData", null, null);

                    result.AsyncWaitHandle.WaitOne();
                    StorageContainer container = storageDevice.EndOpenContainer(result);

                    result.AsyncWaitHandle.Close();
                    containerOpened = true;

                    string filename1 = "BureauKRData" + myStoryControl.pendingLoadLevel.ToString() + ".sav";
                    // A missing checkpoint raises no error: the request is dropped by setting
                    // pendingLoadLevel back to -1, which also lets a waiting ResumeGame menu
                    // action continue.
                    if (!container.FileExists(filename1))
                    {
                        container.Dispose();
                        loadType = "X";
                        myStoryControl.pendingLoadLevel = -1;
                    }
                    else
                    {
                        Stream stream = container.OpenFile(filename1, FileMode.Open);
                        try
                        {
                            XmlSerializer serializer = new XmlSerializer(typeof(SaveData));

                            // Deserialization puts a new object into saveData, and Update's
                            // reference check then pushes it to Navgc, myNavDataControl and
                            // caseManagergc.
                            myStoryControl.saveData = (SaveData)serializer.Deserialize(stream);
                        }
                        finally
                        {
                            stream.Close();
                            container.Dispose();
                        }
                        myStoryControl.canSaveData = true;
                        loadType = "X";
                        myStoryControl.pendingLoadLevel = -1;
                        // The shared sound queues are attached to the new object, so sounds it
                        // queues go to the lists that Update drains.
                        myStoryControl.saveData.playSimpleSFX = playSimpleSFX;
                        myStoryControl.saveData.playVoiceList = playVoiceList;
                    }


                }
                catch
                {
                    // A failure before the container opens gives error 1; after it opens, error
                    // 13, whose answer exits the game.
                    loadType = "X";
                    if (!containerOpened) currentError = 1;
                    else currentError = 13;
                }
            }
            else if (loadType == "CreateFirstTime")
            {
                try
                {
                    // Writes the header from saveDataMaster, deleting any earlier file first, and
                    // enables saving.
                    IAsyncResult result = storageDevice.BeginOpenContainer("BureauKRData", null, null);

                    result.AsyncWaitHandle.WaitOne();
                    StorageContainer container = storageDevice.EndOpenContainer(result);

                    result.AsyncWaitHandle.Close();
                    //Make Header
                    string filename1 = "saveHeader.sav";
                    if (container.FileExists(filename1)) container.DeleteFile(filename1);
                    Stream stream = container.CreateFile(filename1);
                    try
                    {
                        XmlSerializer serializer = new XmlSerializer(typeof(SaveDataMaster));
                        serializer.Serialize(stream, myStoryControl.saveDataMaster);
                    }
                    finally
                    {
                        stream.Close();
                        container.Dispose();
                    }

                    myStoryControl.canSaveData = true;
                    loadType = "X";
                }
                catch
                {
                    // Any failure here gives error 2, whose only answer exits the game.
                    loadType = "X";
                    currentError = 2;
                }
            }
            else if (loadType == "SAVEGAME")
            {
                // lastSavedId picks the slot file, so saving waits until it is set; with -1 the
                // state stays SAVEGAME and is checked again on each later call.
                if (myStoryControl.saveDataMaster.lastSavedId != -1)
                {
                    try
                    {

                        // The header is written first, so the option settings held in
                        // saveDataMaster are stored along with each checkpoint.
                        IAsyncResult result = storageDevice.BeginOpenContainer("BureauKRData", null, null);

                        result.AsyncWaitHandle.WaitOne();
                        StorageContainer container = storageDevice.EndOpenContainer(result);

                        result.AsyncWaitHandle.Close();
                        //Make Header
                        string filename1 = "saveHeader.sav";
                        if (container.FileExists(filename1)) container.DeleteFile(filename1);
                        Stream stream = container.CreateFile(filename1);
                        try
                        {
                            XmlSerializer serializer = new XmlSerializer(typeof(SaveDataMaster));
                            serializer.Serialize(stream, myStoryControl.saveDataMaster);
                        }
                        finally
                        {
                            stream.Close();
                            container.Dispose();
                        }

                        //Save Data
                        loadType = "SAVEGAMEDATA";
                        // showSaveText is cleared while the data file is being written and set
                        // again once it is done.
                        showSaveText = false;
                    }
                    catch
                    {
                        loadType = "X";
                        currentError = 2;
                    }
                }


            }
            // A plain if, not else-if: after SAVEGAME sets SAVEGAMEDATA, the data file is written
            // in the same call.
            if (loadType == "SAVEGAMEDATA")
            {
                if (myStoryControl.saveDataMaster.lastSavedId != -1)
                {
                    try
                    {

                        IAsyncResult result = storageDevice.BeginOpenContainer("BureauKRData", null, null);

                        result.AsyncWaitHandle.WaitOne();
                        StorageContainer container = storageDevice.EndOpenContainer(result);

                        result.AsyncWaitHandle.Close();
                        
                        //Make Data
                        string filename2 = "BureauKRData" + myStoryControl.saveDataMaster.lastSavedId.ToString() + ".sav";
                        // The slot file name comes from lastSavedId, e.g. 3 gives
                        // BureauKRData3.sav; an existing file is deleted before the new one is
                        // created.
                        if (container.FileExists(filename2)) container.DeleteFile(filename2);
                        Stream stream2 = container.CreateFile(filename2);
                        try
                        {
                            XmlSerializer serializer2 = new XmlSerializer(typeof(SaveData));
                            serializer2.Serialize(stream2, myStoryControl.saveData);
                        }
                        finally
                        {
                            stream2.Close();
                            container.Dispose();
                        }
                        loadType = "X";
                        showSaveText = true;
                    }
                    catch
                    {
                        loadType = "X";
                        currentError = 2;
                    }
                }


            }
        }
        //----------------
        private void currentErrorDisplay()
        {
            // Shows the dialog for currentError whenever no Guide UI is visible. Most codes keep
            // their value while the box is open, so the Guide.IsVisible check is what stops the
            // box opening again each tick, and updateError changes the value when it closes. Any
            // exception is swallowed and the same code is tried next tick.
            try
            {
                if (currentError != 0 & !Guide.IsVisible)
                {
                    // Vibration is stopped before any dialog so the pad does not keep rumbling
                    // behind it.
                    myGamePad.turnOffVibrate();
                    if (currentError == 1)//No storace device selected
                    {
                        // Every message box names updateError as its callback, and the order of
                        // each button array matches the indices updateError checks for that code.
                        Guide.BeginShowMessageBox(myStoryControl.myPlayer,
                                                      "No Storage Device Selected",
                                                      "You did not select a device.  Without a device, you will not be able to play this game.",
                                                      new[] { "Yes. Select new device.", "Exit Game" },
                                                      0,
                                                      MessageBoxIcon.None,
                                                      updateError, null);
                    }
                    else if (currentError == 2)//NotSavingGame
                    {
                        Guide.BeginShowMessageBox(myStoryControl.myPlayer,
                                                      "Problem Saving Game",
                                                      "Do not remove storage device while playing game.  You will also get this error if your device is full.",
                                                      new[] { "Exit Game" },
                                                      0,
                                                      MessageBoxIcon.None,
                                                      updateError, null);
                    }
                    else if (currentError == 3)//NotLoadingGame
                    {
                        Guide.BeginShowMessageBox(myStoryControl.myPlayer,
                                                      "Loading Settings Error",
                                                      "Sorry - an error occured loading your settings.  Default settings will be used and previous data has been lost.",
                                                      new[] { "OK" },
                                                      0,
                                                      MessageBoxIcon.None,
                                                      updateError, null);
                    }
                    else if (currentError == 4)//Controller Disconnected
                    {
                        Guide.BeginShowMessageBox(myStoryControl.myPlayer,
                                                      "Controller Disconnected",
                                                      "Please reconnect your controller to continue the game.",
                                                      new[] { "OK" },
                                                      0,
                                                      MessageBoxIcon.None,
                                                      updateError, null);

                    }
                    else if (currentError == 5)//Warning, no saves goingt to work on this game session.
                    {
                        Guide.BeginShowMessageBox(myStoryControl.myPlayer,
                                                      "Warning - Not Saving Game",
                                                      "Saving has been disabled during this game session.  Please quit and restart to allow saves.",
                                                      new[] { "OK" },
                                                      0,
                                                      MessageBoxIcon.None,
                                                      updateError, null);
                    }
                    else if (currentError == 6)//Not signed in
                    {
                        Guide.BeginShowMessageBox(myStoryControl.myPlayer,
                                                      "Warning - User is not signed in.",
                                                      "Sorry - Game needs a valid profile to save games.",
                                                      new[] { "Sign In", "Exit Game" },
                                                      0,
                                                      MessageBoxIcon.None,
                                                      updateError, null);
                    }
                    else if (currentError == 7)//Want to show signin
                    {
                        // Codes 7 and 12 open system UI without a callback, so they clear
                        // currentError themselves.
                        Guide.ShowSignIn(1, false);
                        currentError = 0;
                    }
                    else if (currentError == 8)//Active user signed out
                    {
                        Guide.BeginShowMessageBox(myStoryControl.myPlayer,
                                                      "Warning - Active user has logged off.",
                                                      "Sorry - I will now exit the current game.",
                                                      new[] { "Exit Game" },
                                                      0,
                                                      MessageBoxIcon.None,
                                                      updateError, null);
                        
                    }
                    else if (currentError == 10)//Quit Current Game - Yes No
                    {
                        Guide.BeginShowMessageBox(myStoryControl.myPlayer,
                                                      "Game Options",
                                                      "Are you sure you want to quit?  (Your data is only saved at checkpoints.)",
                                                      new[] { "Keep Playing", "Quit Current Game" },
                                                      0,
                                                      MessageBoxIcon.None,
                                                      updateError, null);

                    }
                    else if (currentError == 11)//Game Locked - Trial Mode
                    {
                        Guide.BeginShowMessageBox(myStoryControl.myPlayer,
                                                      "Game Options - Trial Mode",
                                                      "Thank you for supporting us and our game.",
                                                      new[] { "Purchase Game", "Return to Game" },
                                                      0,
                                                      MessageBoxIcon.None,
                                                      updateError, null);

                    }
                    else if (currentError == 12)//Open Marketplace
                    {
                        // Marketplace access depends on the gamer's purchase privilege; without it
                        // a message box is shown, but currentError is already 0 when its callback
                        // runs, so its answer changes nothing.
                        SignedInGamer gamer = Gamer.SignedInGamers[myStoryControl.myPlayer];
                        if (gamer.Privileges.AllowPurchaseContent)
                        {
                            Guide.ShowMarketplace(myStoryControl.myPlayer);
                        }
                        else
                        {
                            Guide.BeginShowMessageBox(myStoryControl.myPlayer,
                                          "Profile Limitation", "Sorry - This profile does not have the ability to make purchases.",
                                          new[] { "OK" },
                                          0,
                                          MessageBoxIcon.None,
                                          updateError, null);
                        }
                         currentError = 0;
                    }
                    else if (currentError == 13)//Error Loading Checkpoint
                    {
                        Guide.BeginShowMessageBox(myStoryControl.myPlayer,
                      "Error Loading or Finding Saved Data", "Sorry - I will now exit the game.  If you receive this error again, you may need to manually delete your save data.  (This is not the same as your game data - it will be called ITScareCrowData).",
                      new[] { "Exit Game" },
                      0,
                      MessageBoxIcon.None,
                      updateError, null);

                    }
                    else if (currentError == 14)//Pause Game
                    {
                        // When the story forbids leaving, the pause box has only Resume Game at
                        // index 0. pauseBoxResult is kept so that Back can close the box from
                        // Update.
                        if (!myStoryControl.canPause)
                        {
                            pauseBoxResult = Guide.BeginShowMessageBox(myStoryControl.myPlayer,
                                         "(Game Paused)", "(Exit to Menu not available during this sequence)",
                                         new[] { "Resume Game" },
                                         0,
                                         MessageBoxIcon.None,
                                         updateError, null);
                        }
                        else
                        {
                            pauseBoxResult = Guide.BeginShowMessageBox(myStoryControl.myPlayer,
                            "(Game Paused)", "(Warning - Exit Game will not save data since last autosave.)",
                            new[] { "Resume Game", "Exit Game", "Options" },
                            0,
                            MessageBoxIcon.None,
                            updateError, null);
                        }
                    }
                    else if (currentError == 15)//Options
                    {
                        // Labels show the current settings; e.g. vibration on gives "Vibration =
                        // On" with two spaces, since the label already ends with a space.
                        String vibrationLabel = "Vibration = ";
                        String fastTextLabel = "Fast Text = ";
                        String skipCutsceneLabel = "Skip Cutscene=";
                        if (myStoryControl.saveDataMaster.vibrationOn) vibrationLabel += " On";
                        else vibrationLabel+= " Off";

                        if (myStoryControl.saveDataMaster.fastTextSkip) fastTextLabel += " On";
                        else fastTextLabel += " Off";

                        if (myStoryControl.saveDataMaster.skipAnimation) skipCutsceneLabel += " On";
                        else skipCutsceneLabel += " Off";
                        pauseBoxResult = Guide.BeginShowMessageBox(myStoryControl.myPlayer,
                      "(Options)", "Please select one of the following options.  To exit this menu, press an option and select resume.",
                      new[] { vibrationLabel, fastTextLabel, skipCutsceneLabel },
                      0,
                      MessageBoxIcon.None,
                      updateError, null);

                    }
                    else if (currentError == 16)//Vibrate Set On Off
                    {
                        // Codes 16 to 18 share the ON, OFF, Resume layout, so updateError reads
                        // index 0 as on, 1 as off and 2 as resume for each.
                        pauseBoxResult = Guide.BeginShowMessageBox(myStoryControl.myPlayer,
                      "(Options - Vibration)", "Turn Controller vibration On or Off or Resume Game",
                      new[] { "ON", "OFF", "Resume" },
                      0,
                      MessageBoxIcon.None,
                      updateError, null);
                    }
                    else if (currentError == 17)//Fast Text
                    {
                        pauseBoxResult = Guide.BeginShowMessageBox(myStoryControl.myPlayer,
                      "(Options - Fast Text)", "When Fast Text is on - you can skip text by pressing the (A) button",
                      new[] { "ON", "OFF", "Resume" },
                      0,
                      MessageBoxIcon.None,
                      updateError, null);
                    }
                    else if (currentError == 18)//Skip Cutscene
                    {
                        pauseBoxResult = Guide.BeginShowMessageBox(myStoryControl.myPlayer,
                      "(Options - Skip Cutscene)", "When On, press <Start> to skip most cutscenes.  Option does not work during video puzzles.",
                      new[] { "ON", "OFF", "Resume" },
                      0,
                      MessageBoxIcon.None,
                      updateError, null);
                    }
                    else if (currentError == 19)//Exit To Menu
                    {
                        Guide.BeginShowMessageBox(myStoryControl.myPlayer,
                      "(Exit to Main Menu)", "Are you sure you want to exit this game?  Any data since the last autosave will be lost.",
                      new[] { "Main Menu", "Resume" },
                      0,
                      MessageBoxIcon.None,
                      updateError, null);
                    }
                    else if (currentError == 20)//Message From HQ
                    {
                        Guide.BeginShowMessageBox(myStoryControl.myPlayer,
                      "FBI PDA Access Error", "The Bureau PDA is not for personal use.  If you received this message in error, please file a form 2131-AF224F to your regional Director.",
                      new[] { "OK" },
                      0,
                      MessageBoxIcon.None,
                      updateError, null);

                    }

                }

            }
            catch
            {
                
            }
        }
        /// <summary>
        /// Callback for every message box; it branches on currentError, which still holds the code
        /// of the box being answered. Branches that need the answer call Guide.EndShowMessageBox,
        /// and since int? compares by value, a null answer matches no button index.
        /// </summary>
        private void updateError(IAsyncResult result)
        {
            int? buttonpressed;
            if (currentError == 1)//No Storage
            {
                currentError = 0;
                buttonpressed = Guide.EndShowMessageBox(result);
                // Select new device restarts the storage machine at F; Exit Game ends the program.
                if (buttonpressed == 0)
                {
                    loadType = "F";
                    isStorageOperationPending = false;
                    currentError = 0;
                }
                else
                {
                    currentError = 0;
                    this.Exit();
                }
            }
            else if (currentError == 2)//Not able to save game.  For some reason
            {
                currentError = 0;
                buttonpressed = Guide.EndShowMessageBox(result);
                currentError = 0;
                this.Exit();
            }
            else if (currentError == 3)//Not able to load game.  Create new.  Warn that everything might get erased
            {
                // Answering the settings error rewrites the header from the in-memory
                // saveDataMaster on the next storage call.
                currentError = 0;
                loadType = "CreateFirstTime";
            }
            else if (currentError == 4)//Controller Disconnected - New storage device.
            {
                currentError = 0;
            }
            else if (currentError == 5)//Not able to save game - continue play
            {
                currentError = 0;
                // Code 5 turns off saves for the session through disableSaves and idles the
                // storage machine.
                disableSaves = true;
                loadType = "X";
            }
            else if (currentError == 6)//not signed in Yes or No
            {
                currentError = 0;
                buttonpressed = Guide.EndShowMessageBox(result);
                // Sign In asks for code 7 on the next display pass and clears foundPlayer, so
                // gamePadEvents scans the pads again and repeats the profile check.
                if (buttonpressed == 0)
                {
                    currentError = 7;
                    myStoryControl.foundPlayer = false;
                }
                else if (buttonpressed == 1)
                {
                    this.Exit();
                }

            }
            else if (currentError == 8)//Signed out - error
            {
                currentError = 0;
                this.Exit();
            }
            else if (currentError == 10)//Back out current game
            {
                currentError = 0;
                myStoryControl.saveData.currentError = 0;//going back - don't want to go straight into error again.
                buttonpressed = Guide.EndShowMessageBox(result);
                if (buttonpressed == 0)
                {
                    //Keep Playing - resume
                }
                else if (buttonpressed == 1)
                {
                    //Quit - data lost since last save.
                    this.Exit();
                }
            }
            else if (currentError == 11)//trial mode - buy now or close demo
            {
                currentError = 0;
                buttonpressed = Guide.EndShowMessageBox(result);
                // Purchase chains to code 12, which opens the marketplace on the next display
                // pass; Return goes to the start menu through loadStartMenu and drops any pending
                // checkpoint load.
                if (buttonpressed == 0)
                {
                    //Purchase
                    currentError = 12;
                }
                else if (buttonpressed == 1)
                {
                    //Return to start menu
                    myStoryControl.pendingLoadLevel = -1;
                    loadType = "X";
                    myStoryControl.loadStartMenu = true;
                }
            }
            else if (currentError == 13)//Error Loading Check Point - signed out - error
            {
                currentError = 0;
                this.Exit();
            }
            else if (currentError == 14)//Check Pause Resume or Quit
            {
                currentError = 0;
                buttonpressed = Guide.EndShowMessageBox(result);
                // Resume unpauses. Exit Game rebuilds the start menu and leaves pauseGame set,
                // which Update clears on the next tick once no dialog is up and currentError is 0.
                // Options moves to code 15 with the game still paused.
                if (buttonpressed == 0)
                {
                    //resume
                    pauseGame = false;
                    currentError = 0;
                }
                else if (buttonpressed == 1)
                {
                    // hasResumeGame is set only when the header's saveList has entries, so the
                    // menu offers Resume only when saves exist.
                    if (myStoryControl.saveDataMaster.saveList.Count() != 0) startMenuGC.hasResumeGame = true;
                    currentError = 0;
                    startMenuGC.restartMenuFromPause();
                }
                else if (buttonpressed == 2)
                {
                    //options, whose Resume buttons unpause the game
                    currentError = 15;
                }
            }
            else if (currentError == 15)//Options
            {
                currentError = 0;
                buttonpressed = Guide.EndShowMessageBox(result);
                // Each choice opens its own on/off box; code 15 has no resume button, and Resume
                // is offered only in codes 16 to 18.
                if (buttonpressed == 0)
                {
                    //vibration options
                    currentError = 16;
                }
                else if (buttonpressed == 1)
                {
                    //fast text options
                    currentError = 17;
                }
                else if (buttonpressed == 2)
                {
                    currentError = 18;
                }

            }
            else if (currentError == 16)//Vibrate settings
            {
                currentError = 0;
                buttonpressed = Guide.EndShowMessageBox(result);
                // ON or OFF stores the choice in saveDataMaster, which is written with the next
                // header save, and returns to code 15 so the labels show the new value; Resume
                // unpauses.
                if (buttonpressed == 0)
                {
                    //turn vibrate on
                    myStoryControl.saveDataMaster.vibrationOn = true;
                    currentError = 15;
                }
                else if (buttonpressed == 1)
                {
                    //turn vibrate off
                    myStoryControl.saveDataMaster.vibrationOn = false;
                    currentError = 15;
                }
                else if (buttonpressed == 2)
                {
                    pauseGame = false;
                    currentError = 0;
                }
            }
            else if (currentError == 17)//Fast Text
            {
                currentError = 0;
                buttonpressed = Guide.EndShowMessageBox(result);
                if (buttonpressed == 0)
                {
                    myStoryControl.saveDataMaster.fastTextSkip = true;
                    currentError = 15;
                }
                else if (buttonpressed == 1)
                {
                    myStoryControl.saveDataMaster.fastTextSkip = false;
                    currentError = 15;
                }
                else if (buttonpressed == 2)
                {
                    pauseGame = false;
                    currentError = 0;
                }

            }
            else if (currentError == 18)//Skip Cutscene
            {
                currentError = 0;
                buttonpressed = Guide.EndShowMessageBox(result);
                if (buttonpressed == 0)
                {
                    myStoryControl.saveDataMaster.skipAnimation = true;
                    currentError = 15;
                }
                else if (buttonpressed == 1)
                {
                    myStoryControl.saveDataMaster.skipAnimation = false;
                    currentError = 15;
                }
                else if (buttonpressed == 2)
                {
                    pauseGame = false;
                    currentError = 0;
                }
            }
            else if (currentError == 19)//Exit to Main Menu Yes / No
            {
                currentError = 0;
                buttonpressed = Guide.EndShowMessageBox(result);
                // Main Menu turns off saving for the rest of the session and unpauses; Resume only
                // unpauses.
                if (buttonpressed == 0)
                {
                    //disable saving game in this session.
                    myStoryControl.canSaveData = false;
                    pauseGame = false;
                }
                else if (buttonpressed == 1)
                {
                    currentError = 0;
                    pauseGame = false;
                }
            }
            else if (currentError == 20)//Message from HQ - fbii pda error - old messages
            {
                currentError = 0;
            }
        }
        private void gamePadEvents(double elapsedTime)
        {
            // Startup runs as a chain of else-if steps, one per call: find a pad, then check the
            // profile, then request storage. Once foundProfile is true the pad is read on every
            // call after that.
            if (!myStoryControl.foundPlayer & myStoryControl.lookForPlayer)
            {
                //Scan for a player
                for (PlayerIndex ip = PlayerIndex.One; ip <= PlayerIndex.Four; ip++)
                {
                    if (GamePad.GetState(ip).Buttons.A == ButtonState.Pressed)  //A button has to be pushed in the loading phase in order for a player to be found
                    {
                        myStoryControl.myPlayer = ip;
                        myStoryControl.foundPlayer = true;
                        startMenuGC.hasPlayer = true;
                        break;
                    }
                    // Start also claims the pad but, unlike A, does not set startMenuGC.hasPlayer.
                    if (GamePad.GetState(ip).Buttons.Start == ButtonState.Pressed)
                    {
                        myStoryControl.myPlayer = ip;
                        myStoryControl.foundPlayer = true;
                        break;
                    }

                }

            }
            else if (myStoryControl.foundPlayer & !foundProfile)
            {
                // On the Xbox the chosen pad needs a signed-in gamer, else error 6 asks the player
                // to sign in; other platforms skip the check.
                OperatingSystem os = Environment.OSVersion;
                PlatformID pid = os.Platform;
                if (pid == PlatformID.Xbox)
                {
                    SignedInGamer currentGamer = Gamer.SignedInGamers[myStoryControl.myPlayer];
                    if (currentGamer != null)
                    {
                        foundProfile = true;
                        getStorage = true;
                    }
                    else currentError = 6;
                }
                else//PC version
                {
                    getStorage = true;
                    foundProfile = true;
                }
            }
            else if (getStorage & !foundStorage)
            {
                // Starts the storage machine at F once; foundStorage keeps this step from
                // repeating.
                loadType = "F";
                foundStorage = true;
            }
            if (foundProfile)
            {
                myStoryControl.checkedForTrialMode = true;
                // The chosen pad's buttons, sticks, d-pad and triggers are copied into the shared
                // GamePadControl each call, with the elapsed milliseconds, for the components to
                // read.
                myGamePad.getCurrentGamePad(GamePad.GetState(myStoryControl.myPlayer).Buttons,
                        GamePad.GetState(myStoryControl.myPlayer).ThumbSticks,
                        GamePad.GetState(myStoryControl.myPlayer).DPad, myStoryControl.myPlayer,
                        GamePad.GetState(myStoryControl.myPlayer).Triggers, elapsedTime);

               
                // Trial mode can only go from true to false here, so once the game counts as
                // bought the flag stays off.
                if (myStoryControl.isTrialMode) myStoryControl.isTrialMode = Guide.IsTrialMode;

                // A disconnected pad raises error 4 on each call while it is gone, so its message
                // box keeps coming back after being dismissed until the pad is reconnected.
                if (GamePad.GetState(myStoryControl.myPlayer).IsConnected == false & myStoryControl.foundPlayer)
                {
                    currentError = 4;
                }
                else if (myStoryControl.foundPlayer & foundStorage & Environment.OSVersion.Platform == PlatformID.Xbox)
                {
                    SignedInGamer currentGamer = Gamer.SignedInGamers[myStoryControl.myPlayer];
                    if (currentGamer == null)
                    {
                        // On the Xbox, losing the signed-in gamer after storage was found gives
                        // error 8, which ends the game. The PC version needs no profile.
                        currentError = 8;
                    }
                }
                startMenuGC.isTrialMode = myStoryControl.isTrialMode;
                startMenuGC.foundProfile = true;
            }
        }
        #endregion
        //-------------
        protected override void Update(GameTime gameTime)
        {
            // startUp runs on the first tick only, when content is already loaded.
            if (loadGameMenu)
            {
                startMenuGC.startUp();
                loadGameMenu = false;
            }
            // A quit request from the story ends the program at the start of the tick.
            if (myStoryControl.quitGame) this.Exit();
            // While paused, pad reading stops; the pause ends by itself once no Guide UI is
            // showing and no dialog code is pending, e.g. after Exit Game from the pause box.
            if (!pauseGame) gamePadEvents(gameTime.ElapsedGameTime.TotalMilliseconds);
            else if (!Guide.IsVisible & currentError == 0) pauseGame = false;
            //PART OF LOAD / SAVE GAME
            if (myStoryControl.saveData.pendingDataSave & saveDiskCurrentFrame > 55 & videoControl.currentVideoStatus == Bureau.VideoData.VideoControl.VideoStatus.Stopped)
            {
                // A save starts only when the previous save animation has finished and no video is
                // playing. The current music name goes into saveData first so it is written with
                // the checkpoint; pendingDataSave is cleared even when saving is disabled, which
                // drops that request.
                if (myStoryControl.canSaveData)
                {
                    myStoryControl.saveData.musicPlayingOnSave = currentMusic;
                    loadType = "SAVEGAME";
                    saveDiskCurrentFrame = 0;
                }
                myStoryControl.saveData.pendingDataSave = false;

            }
            else if (myStoryControl.pendingDataLoad & myStoryControl.pendingLoadLevel != -1 & loadType == "X" & !Guide.IsVisible)
            {
                // Frame 56 keeps the save disk hidden while still allowing a later save, which
                // needs a value above 55.
                loadType = "LOADCHECKPOINT";
                saveDiskCurrentFrame = 56;
            }
            //PURCHASE GAME
            else if (myStoryControl.purchaseGame & !Guide.IsVisible)
            {
                // Code 12 opens the marketplace; gamePurchasedCheck then polls each tick for the
                // end of trial mode.
                currentError = 12;
                gamePurchasedCheck = true;
                myStoryControl.purchaseGame = false;

            }
            else if (gamePurchasedCheck)
            {
                // Once bought: play a blip, leave trial mode, set the story scene to 2 and allow
                // saves.
                if (!Guide.IsTrialMode)
                {
                    playSimpleSFX.Add("blip1");
                    myStoryControl.isTrialMode = false;
                    myStoryControl.currentStory.sceneId = 2;
                    gamePurchasedCheck = false;
                    myStoryControl.purchaseGame = false;
                    myStoryControl.canSaveData = true;
                }
            }
            
            // The storage machine runs only while StoryControl allows storage use.
            if (myStoryControl.useStorage) storageLocal();

            //Check if paused
            if (GamePad.GetState(myStoryControl.myPlayer).Buttons.Back == ButtonState.Pressed)
            {
                // Back pauses only outside the start menu; the pause box itself is opened by
                // currentErrorDisplay later in this same tick.
                if (!startMenuGC.isActive & !pauseGame )
                {
                    pauseGame = true;
                    currentError = 14;
                }
                else if (pauseGame & Guide.IsVisible & currentError == 0)
                {
                    Guide.EndShowMessageBox(pauseBoxResult);
                    pauseGame = false;
                    //resume
                    currentError = 0;
                }
            }
            // Runs after the pause check, so a new pause box opens in the tick Back was pressed.
            currentErrorDisplay();
            //Vibrate settings
            if (myGamePad.vibrate & !turnedOnVibrate & myStoryControl.saveDataMaster.vibrationOn)
            {
                // SetVibration is sent only when vibration starts or stops, not every tick;
                // starting also needs the vibration option on, while stopping does not.
                turnedOnVibrate = true;
                GamePad.SetVibration(myGamePad.myPlayer, myGamePad.vibrateA, myGamePad.vibrateB);
            }
            if (!myGamePad.vibrate & turnedOnVibrate)
            {
                turnedOnVibrate = false;
                GamePad.SetVibration(myGamePad.myPlayer, myGamePad.vibrateA, myGamePad.vibrateB);

            }
            if (myStoryControl.saveData != Navgc.saveData)
            {
                // StoryControl may put a new saveData in place, for example after a checkpoint
                // load; components still holding the old object are updated here.
                Navgc.saveData = myStoryControl.saveData;
                myNavDataControl.saveData = myStoryControl.saveData;
                caseManagergc.saveData = myStoryControl.saveData;

            }
            if (myStoryControl.loadStartMenu)
            {
                // With no active story variables the plain menu is rebuilt, otherwise
                // restartEndOfTrial is used.
                if (myStoryControl.saveData.activeVariables.Count() == 0) startMenuGC.restartMenuFromPause();
                else startMenuGC.restartEndOfTrial();
                

                myStoryControl.loadStartMenu = false;

            }
            if (startMenuGC.isActive)
            {


                // While the start menu is up, any voice stops at once and StoryControl handles its
                // special input.
                if (voiceCue.IsPlaying) voiceCue.Stop(AudioStopOptions.Immediate);
                myStoryControl.specialConditions(myGamePad);
                if (myStoryControl.canSaveData & startMenuGC.waitingForData)
                {
                    // Once storage has loaded, the menu learns whether any save exists to resume.
                    if (myStoryControl.saveDataMaster.saveList.Count() != 0) startMenuGC.hasResumeGame = true;
                    startMenuGC.waitingForData = false;
                }
                // A video asked for by the menu itself is loaded and restarts the action's tick
                // count.
                if (startMenuGC.pendingVideoId != -1)
                {
                    loadPendingVideo(startMenuGC.pendingVideoId);
                    startMenuGC.pendingVideoId = -1;
                    menuPhaseCount = 0;
                }
                else
                {
                    // NewGame: the first tick loads video 45, and once the count passes 4, on the
                    // sixth tick after the action was set, the menu turns off and the first
                    // chapter starts with its music.
                    if (startMenuGC.menuAction == "NewGame" & menuPhaseCount > 4)
                    {
                        menuPhaseCount = 0;
                        startMenuGC.menuAction = "";
                        startMenuGC.turnOff();
                        myStoryControl.saveData.newMusic = "MysteryTone_Pt1";
                        myStoryControl.loadNewChapter("RameshMorningCall", 1);


                    }
                    else if (startMenuGC.menuAction == "ResumeGame" & menuPhaseCount > 4 & myStoryControl.pendingLoadLevel == -1)
                    {
                        // ResumeGame also waits until pendingLoadLevel is back to -1, that is
                        // until storageLocal has loaded or given up on checkpoint 1, then restores
                        // the saved scene and chapter from the loaded saveData.
                        menuPhaseCount = 0;
                        startMenuGC.menuAction = "";
                        startMenuGC.turnOff();
                        myStoryControl.addResumeData(myStoryControl.saveData.currentScene, myStoryControl.saveData.currentSceneId);
                        myStoryControl.loadNewChapter(myStoryControl.saveData.chapterName, myStoryControl.saveData.startId);
                    }
                    else if (startMenuGC.menuAction == "PurchaseGame" & !myStoryControl.purchaseGame)
                    {
                        // The purchase is handled by the purchase step earlier in Update on the
                        // next tick; WaitingPurchase then counts ticks.
                        myStoryControl.purchaseGame = true;
                        startMenuGC.menuAction = "WaitingPurchase";
                    }
                    else if (startMenuGC.menuAction == "WaitingPurchase" & !Guide.IsVisible & menuPhaseCount > 120)
                    {
                        // After more than 120 ticks of waiting with the Guide closed, about two
                        // seconds at the default 60 ticks per second, the menu is rebuilt; the
                        // count rises only while the action is WaitingPurchase.
                        startMenuGC.menuAction = "";
                        startMenuGC.restartMenuFromPurchase();
                    }
                    else if (startMenuGC.menuAction == "WaitingPurchase")
                    {
                        menuPhaseCount++;
                    }
                    else if (startMenuGC.menuAction == "NewGame")
                    {
                        menuPhaseCount++;
                        if (menuPhaseCount == 1) loadPendingVideo(45);

                    }
                    else if (startMenuGC.menuAction == "ResumeGame")
                    {
                        menuPhaseCount++;
                        if (menuPhaseCount == 1)
                        {
                            // Resume requests checkpoint 1 along with video 45; the LOADCHECKPOINT
                            // step starts once the storage machine is idle and the Guide is
                            // hidden.
                            loadPendingVideo(45);
                            myStoryControl.pendingDataLoad = true;
                            myStoryControl.pendingLoadLevel = 1;
                        }
                    }
                }
                //load video
                videoControl.update(pauseGame);
            }
            else if (firstTime)
            {
                // The first tick after leaving the menu only loads any video the story has pending
                // and does not update the story.
                if (myStoryControl.pendingPlayVideoId!=-1)
                {
                    loadPendingVideo(myStoryControl.pendingPlayVideoId);
                }
                firstTime = false;
            }
            else
            {
                // voiceCompleted is a one-tick signal: it is reset each tick and set only on the
                // tick the tracked voice cue is seen stopped.
                voiceCompleted = false;
                if (VoicePlaying)
                {
                    if (voiceCue.IsStopped)
                    {
                        VoicePlaying = false;
                        voiceCompleted = true;
                    }
                }
                myStoryControl.updateStory(myGamePad, videoControl.currentVideoStatus, videoControl.videoPlayer.PlayPosition.TotalMilliseconds, gameTime,voiceCompleted);
                 // Id 999 stands for video 45. The story's own request is cleared by
                 // loadPendingVideo once a match is found, while the nav request is cleared here
                 // whether or not a video matched.
                 if (myStoryControl.pendingPlayVideoId == 999)
                {
                    myStoryControl.pendingPlayVideoId = -1;
                    loadPendingVideo(45);
                 }
                 else if (myStoryControl.pendingPlayVideoId !=-1) loadPendingVideo(myStoryControl.pendingPlayVideoId);
                 else if (myNavDataControl.pendingPlayVideoId != -1)
                 {
                     loadPendingVideo(myNavDataControl.pendingPlayVideoId);
                     myNavDataControl.pendingPlayVideoId = -1;
                 }
                 //Load because we don't want it pending when draw.
                 videoControl.update(pauseGame);
            }

            //================================================
            //Sounds
            if (playSimpleSFX.Count() > 0)
            {
                // A fresh cue is fetched for each name; engineSound ends up as the last effect
                // started, which the pause code below then pauses or resumes.
                foreach (String simpleSFX in playSimpleSFX)
                {
                    engineSound = soundBank.GetCue(simpleSFX);
                    engineSound.Play();

                }
                playSimpleSFX.Clear();
            }
            if (playVoiceList.Count() > 0)
            {
                
                foreach (String simpleVoice in playVoiceList)
                {
                    // Names beginning with "Ky" come from soundBankStoryKylerVoice, all others
                    // from soundBankStoryVoice.
                    if (simpleVoice.Substring(0, 2) == "Ky") isKylerVoice = true;
                    else isKylerVoice = false;
                    try
                    {
                        if (isKylerVoice)
                        {
                            voiceCue = soundBankStoryKylerVoice.GetCue(simpleVoice);
                            voiceCue.Play();
                        }
                        else
                        {
                            voiceCue = soundBankStoryVoice.GetCue(simpleVoice);
                            voiceCue.Play();
                        }
                        // With several names queued in one tick, each plays, but only the last
                        // stays in voiceCue and is tracked for completion.
                        VoicePlaying = true;
                    }
                    catch
                    {
                        // A name the bank cannot supply is logged and replaced by Blank, so
                        // voiceCue stays a live cue and VoicePlaying turns false when Blank stops.
                        Console.WriteLine("cound not play voice = " + simpleVoice);
                        voiceCue = soundBankStoryVoice.GetCue("Blank");
                        voiceCue.Play();
                        VoicePlaying = true;
                    }

                }
                playVoiceList.Clear();
            }
            //Pause music during pause game 
            if (pauseGame & engineSoundMusic.IsPlaying) engineSoundMusic.Pause();
            else if (!pauseGame & engineSoundMusic.IsPaused)
            {
                try
                {
                    // If the music cue cannot resume, MysteryTone_Pt1 is requested, which
                    // updateMusic starts later in this tick.
                    engineSoundMusic.Resume();
                }
                catch
                {
                    myStoryControl.saveData.newMusic = "MysteryTone_Pt1";
                    Console.WriteLine("Error unpause");
                }
            }

            //pause sounds
            if (pauseGame & engineSound.IsPlaying) engineSound.Pause();
            else if (!pauseGame & engineSound.IsPaused)
            {
                try
                {
                    // When engineSound is the music cue, the music check above has already resumed
                    // it, so it is no longer paused and this branch is skipped.
                    engineSound.Resume();
                }
                catch
                {
                    Console.WriteLine("Error unpause sound");
                }
            }
            //Pause voice
            if (pauseGame & voiceCue.IsPlaying) voiceCue.Pause();
            else if (!pauseGame & voiceCue.IsPaused)
            {
                try
                {
                    voiceCue.Resume();
                }
                catch
                {
                    Console.WriteLine("Error unpause sound");
                }
            }
            // Music requests wait while paused; both audio engines are updated every tick, paused
            // or not.
            if (!pauseGame) updateMusic();
            audioEngine.Update();
            audioEngineVoice.Update();
            base.Update(gameTime);
        }
        //---------------------------
        private void updateMusic()
        {
            // Handles one music request from saveData.newMusic per call: a different name starts
            // that cue, the same name restarts it only if it has stopped, and MusicStop stops the
            // cue and empties currentMusic. A handled request is cleared to empty.
            if (myStoryControl.saveData.newMusic != "")
            {
                if (myStoryControl.saveData.newMusic != "MusicStop")
                {
                    // Cue.Name is compared with the request; e.g. requesting MysteryTone_Pt1 while
                    // it already plays leaves the music as it is and only clears the request.
                    if (myStoryControl.saveData.newMusic != engineSoundMusic.Name)
                    {
                        engineSoundMusic = soundBankMusic.GetCue(myStoryControl.saveData.newMusic);
                        engineSound = engineSoundMusic;
                        currentMusic = myStoryControl.saveData.newMusic;
                        engineSound.Play();
                        myStoryControl.saveData.newMusic = "";
                    }
                    else
                    {
                        if (engineSoundMusic.IsStopped)
                        {
                            engineSoundMusic = soundBankMusic.GetCue(myStoryControl.saveData.newMusic);
                            engineSound = engineSoundMusic;
                            currentMusic = myStoryControl.saveData.newMusic;
                            engineSound.Play();
                        }
                        myStoryControl.saveData.newMusic = "";
                    }
                }
                else
                {
                    try
                    {
                        // Stopping AsAuthored lets the cue end as its sound-bank entry defines
                        // rather than cutting off; if Stop throws, the request stays and is tried
                        // again next call.
                        engineSoundMusic.Stop(AudioStopOptions.AsAuthored);
                        currentMusic = "";
                        myStoryControl.saveData.newMusic = "";
                    }
                    catch
                    {
                        Console.WriteLine("Error Stopping music");
                    }
                }
            }
            else
            {
                // With no request pending, a finished cue chains to the next one, unless the music
                // was stopped on request (currentMusic is then empty). TenseMysteryTone
                // and Feedback_Positive lead into each other, Feedback_Positive goes on to
                // MysteryTone_Pt1, and the upbeat theme goes on to the mystery loop.
                if (engineSoundMusic.IsStopped & currentMusic != "")
                {
                    if (engineSoundMusic.Name == "Feedback_Negative")
                    {
                        engineSoundMusic = soundBankMusic.GetCue("TenseMysteryTone");
                        engineSound = engineSoundMusic;
                        currentMusic = "TenseMysteryTone";
                        engineSound.Play();
                    }
                    else if (engineSoundMusic.Name == "Feedback_Positive")
                    {
                        engineSoundMusic = soundBankMusic.GetCue("MysteryTone_Pt1");
                        engineSound = engineSoundMusic;
                        currentMusic = "MysteryTone_Pt1";
                        engineSound.Play();
                    }
                    else if (engineSoundMusic.Name == "TenseMysteryTone")
                    {
                        engineSoundMusic = soundBankMusic.GetCue("Feedback_Positive");
                        engineSound = engineSoundMusic;
                        currentMusic = "Feedback_Positive";
                        engineSound.Play();
                    }
                    else if (engineSoundMusic.Name == "Bureau2_Theme_Var2_UpbeatStart_Loop")
                    {
                        engineSoundMusic = soundBankMusic.GetCue("Bureau2_Theme_Var1_MysteryLoop");
                        engineSound = engineSoundMusic;
                        currentMusic = "Bureau2_Theme_Var1_MysteryLoop";
                        engineSound.Play();
                    }
                }
            }
        }
        //---------------------------
        private void loadPendingVideo(int id)
        {
            // Finds the first reference entry whose refId matches, loads Video/<group>/<name>
            // through the content manager and queues it in videoControl under its name. An id with
            // no match loads nothing and leaves StoryControl's request set.
            foreach (Bureau.Data.RefDumpClass.VideoData myvideoData in myRefData.myDumpList)
            {
                if (myvideoData.refId == id)
                {

                    Video newVideo = Content.Load<Video>("Video/" + myvideoData.refGroupName + "/" + myvideoData.refName);
                    videoControl.addPendingVideo(newVideo, myvideoData.refName);
                    myStoryControl.pendingPlayVideoId = -1;

                    break;

                }
            }
        }
        //============================
        private bool isNumber(String v, out int newNumber)
        {
            // A key counts as numbered when it is longer than six characters and its last five
            // parse as an int. Example: a 14-character key ending in 00012 gives true and 12; a
            // key of six characters or less gives false and -1, while non-numeric last characters
            // give false and 0 from TryParse.
            newNumber = -1;
            if (v.Length > 6)
            {
                try
                {
                    return int.TryParse(v.Substring(v.Length-5), out newNumber);
                }
                catch
                {
                    return false;
                }
            }
            else return false;
            
        }
        //---
        private void addNewSpriteSplitter(Dictionary<string, Rectangle> d)
        {
            // Groups the flat rectangle map into frame tables. A numbered key loses its last six
            // characters, one separator plus five digits, to give the base name, e.g. SaveDisk
            // with a separator and 00003 becomes frame 3 of SaveDisk. Consecutive keys with one
            // base fill one table, which is added when the base changes or after the loop.
            Dictionary<int, Rectangle> newDic = new Dictionary<int, Rectangle>();
            String oldKeyName = "";
            bool dicIsOpen = false;
            int oldKeyValue = 0;
            foreach (KeyValuePair<string, Rectangle> de in d)
            {
                if (isNumber(de.Key, out oldKeyValue))
                {
                    // A different base closes the open table; frames of one sprite must come out
                    // of the dictionary one after another, or the base would be added twice and
                    // Add would throw.
                    if (oldKeyName != de.Key.Substring(0, (de.Key.Length - 6)))
                    {
                        if (dicIsOpen) newSpriteRectableLookup.Add(oldKeyName, newDic);
                        newDic = new Dictionary<int, Rectangle>();
                    }
                    dicIsOpen = true;
                    oldKeyName = de.Key.Substring(0, (de.Key.Length - 6));
                    newDic.Add(oldKeyValue, de.Value);
                }
                else
                {
                    // A plain key closes any open numbered table first, then is added at once as
                    // its own table with frame 0, so nothing stays open after it.
                    if (oldKeyName != de.Key & dicIsOpen) newSpriteRectableLookup.Add(oldKeyName, newDic);
                    newDic = new Dictionary<int, Rectangle>();
                    dicIsOpen = false;
                    oldKeyName = de.Key;
                    newDic.Add(0, de.Value);
                    newSpriteRectableLookup.Add(de.Key, newDic);
                }
                 
             }
            // The last numbered table is still open after the loop and is added here.
            if (dicIsOpen) newSpriteRectableLookup.Add(oldKeyName, newDic);
        }
        
        //----
        private void loadRectangle(String fileName)
        {
            // Reads lines of the form name = x y w h from a text file into
            // spriteSourceRectanglesOld; any read or parse error is caught and logged with the
            // file name, and lines added before it stay.
            try
            {
                using (StreamReader loadFileText = new StreamReader(TitleContainer.OpenStream("Content/SpriteSheetData/" + fileName + ".txt")))
                {
                    while (!loadFileText.EndOfStream)
                    {
                        string line = loadFileText.ReadLine();
                        string[] splitSheets = line.Split('=');
                        string rect = splitSheets[1].Trim();
                        string[] numbers = rect.Split(' ');
                        Rectangle spriteRectangle = new Rectangle(Int32.Parse(numbers[0]), Int32.Parse(numbers[1]), Int32.Parse(numbers[2]), Int32.Parse(numbers[3]));
                        spriteSourceRectanglesOld.Add(splitSheets[0].Trim(), spriteRectangle);
                    }
                }


            }
            catch
            {
                Console.WriteLine("Error A345A in loading Recatable - filename = " + fileName);
            }
        }
        //----

        private void loadRectangleXML(String fileName)
        {
            // Reads each sprite element of Content/SpriteSheetData/<name>.xml, using its n, x, y,
            // w and h attributes. The last four characters of n are dropped, e.g. an 18-character
            // n keeps 14, and the rectangle is added to spriteSourceRectanglesOld. There is no try
            // here, so a missing file or attribute, a bad number or a duplicate name throws out of
            // LoadContent.
            string name = "";
            string xvalue = "";
            string yvalue = "";
            string wvalue = "";
            string hvalue = "";

                XElement sheetXml = XElement.Load("Content/SpriteSheetData/" + fileName + ".xml");
                foreach (XElement element in sheetXml.DescendantNodesAndSelf())
                {
                    // The string converts to an XName with no namespace, so only sprite elements
                    // outside any namespace match.
                    if (element.Name=="sprite")
                    {
                        name = element.Attribute("n").Value;
                        name = name.Substring(0, name.Length - 4);
                            xvalue = element.Attribute("x").Value;
                            yvalue = element.Attribute("y").Value;
                            wvalue = element.Attribute("w").Value;
                            hvalue = element.Attribute("h").Value;
                            Rectangle spriteRectangle = new Rectangle(Int32.Parse(xvalue), Int32.Parse(yvalue), Int32.Parse(wvalue), Int32.Parse(hvalue));
                            spriteSourceRectanglesOld.Add(name, spriteRectangle);
                            
                    }
                }
    }
        //---

        private void drawSaveDisk(SpriteBatch spriteBatch)
        {
            // Draws the current SaveDisk frame from caseMangagerAnimated, with the frame's point
            // (64,64) at screen point (1000,600) and layer depth 0.99, which FrontToBack sorting
            // draws after lower depths. The frame advances on each call, so frames 0 to 55 show
            // over 56 draws.
            if (saveDiskCurrentFrame >= 0 & saveDiskCurrentFrame <= 56)
                spriteBatch.Draw(myCoreDisplayElements.getTexture("caseMangagerAnimated"), new Vector2(1000, 600),
                            myCoreDisplayElements.spriteRDM.getSpriteRectangle("caseMangagerAnimated", "SaveDisk", saveDiskCurrentFrame),
                            Color.White, 0f, new Vector2(64, 64), 1.0f,
                            SpriteEffects.None, 0.99f);
            saveDiskCurrentFrame++;
        }
        //------------------------
        #region OldDraw
        protected override void Draw(GameTime gameTime)
        {
            // Draws one FrontToBack batch: the video, the save disk while its frame is 55 or less,
            // and the story text; base.Draw afterwards lets the drawable components draw after
            // this batch.
            GraphicsDevice.Clear(Color.CornflowerBlue);
            GraphicsDevice.Clear(Color.Black);
            spriteBatch.Begin(SpriteSortMode.FrontToBack, BlendState.AlphaBlend);

            videoControl.draw(spriteBatch);
            if (saveDiskCurrentFrame <= 55) drawSaveDisk(spriteBatch);
            myStoryControl.drawText(spriteBatch);
            spriteBatch.End();
            base.Draw(gameTime);
        }
            
           
        #endregion
        //---

        public class imageNameId
        {
            /// <summary>
            /// Frame number and name pair, where -1 and an empty name mean unset.
            /// </summary>
            public int frame = -1;
            public string frameName = "";
        }
    }
}
