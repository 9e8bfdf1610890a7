/*
 * Runs the title and main menu as a state machine. Update moves an integer phase forward each
 * frame, fading a full-screen black overlay and the menu sprites by stepping colour bytes. Draw
 * renders that overlay, the current sprite list and any text entries while the component is
 * active. A "press start" prompt fades in until a profile is found. The overlay then fades to
 * opaque, a video id is requested through pendingVideoId, and after a one-second wait the menu is
 * built from the trial and resume flags and faded in. Results leave only through menuAction,
 * playSimpleSFX and pendingVideoId, and the pad flags are read here but never polled here.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using System.Collections.Generic;

namespace Bureau
{
    /// <summary>
    /// DisplayData entries are shared by reference between displayList and the named fields such as
    /// purchase or newGameSelect. Setting isDisplayed or myColor through a field therefore changes
    /// what Draw shows for that list entry.
    /// </summary>
    public class StartMenuGC : Microsoft.Xna.Framework.DrawableGameComponent
    {
        
        
        SpriteBatch spriteBatch;
        GraphicsDevice device;
        /// <summary>
        /// Tint for the full-screen overlay. Because the overlay texture is black, only the alpha
        /// changes what is seen: 0 leaves the scene visible and 255 covers it. The fades step all
        /// four channels together, so a tint of (k,k,k,k) gives black at alpha k.
        /// </summary>
        Color Colori = new Color(255, 255, 255, 255);
        /// <summary>
        /// One black pixel created in LoadContent and stretched over dummyRectangle to draw the
        /// overlay.
        /// </summary>
        Texture2D dummyTexture;
        Rectangle dummyRectangle;        
        /// <summary>
        /// Update and updateSelection append sound names here. Nothing in this class plays or
        /// removes them.
        /// </summary>
        public List<string> playSimpleSFX = new List<string>();
        public List<string> playVoiceList = new List<string>();
        /// <summary>
        /// Sprites drawn each frame. addGraphics rebuilds the list for the current phase, and
        /// turnOff and several phase changes clear it.
        /// </summary>
        private List<DisplayData> displayList = new List<DisplayData>();
        /// <summary>
        /// Drawn in list order. An entry that is not finished drawing stops every later entry from
        /// being drawn in that frame.
        /// </summary>
        private List<DisplayText> displayText = new List<DisplayText>();
        public SaveData saveData = new SaveData();

        Vector2 tempPosition = Vector2.Zero;
        public bool isActive = false;
        public GamePadControl myGamePad = new GamePadControl();
        public CoreDisplayElements myCoreDisplayElements = new CoreDisplayElements();
        /// <summary>
        /// Dereferenced in phase 20, so it must be assigned before the credits entry can be chosen.
        /// </summary>
        public VideoPlayer myVideoPlayer;
        /// <summary>
        /// -1 means no request is outstanding. This class sets it to 303, 302, 304 or 222, and
        /// phase 20 moves on only once it reads -1 again.
        /// </summary>
        public int pendingVideoId = -1;
        /// <summary>
        /// Phase numbers used here: 0 builds the prompt, 1 fades the prompt in, 2 and 22 fade the
        /// overlay out, 3 waits one second, 4 fades the menu in, 5 takes menu input, 6 and 7 fade
        /// out before an action, 10 is erase confirmation, 12 and 13 handle purchase, and 20 waits
        /// on a video. Update has no branch for 99 or any other value, so those phases do nothing.
        /// </summary>
        private int phase = 0;
        public bool hasPlayer = false;

        /// <summary>
        /// Stays empty until phase 6, 7 or 12 finishes its fade, then holds "NewGame", "ResumeGame"
        /// or "PurchaseGame".
        /// </summary>
        public string menuAction = "";

        /// <summary>
        /// Recomputed by checkMenuType on every menu build. It picks the layout in addGraphics, the
        /// position range in updateSelection and the meaning of each position in actionTaken, so
        /// those three must stay in agreement.
        /// </summary>
        public int gamePurchaseType = 4; // 1: New Game, Purchase Game 2:  Resume, New Game, Purchase Game 3:  New Game	4:  Resume, New Game

        /// <summary>
        /// These point at list entries only after addGraphics has built the current layout. Layouts
        /// 3 and 4 never create purchase or purchaseSelect, and layouts 1 and 3 never create resume
        /// or resumeSelect, so each layout's code touches only its own entries.
        /// </summary>
        private DisplayData newGame, purchase, resume, credits;
        private DisplayData newGameSelect, purchaseSelect, resumeSelect, creditsSelect;
        private DisplayData startMenu;
        
        // Timers
        double progressA = 0;
        /// <summary>
        /// Phase 3 adds elapsed milliseconds divided by this span to progressA and builds the menu
        /// once the sum passes 1, which takes about one second.
        /// </summary>
        TimeSpan messageTimeSpan = TimeSpan.FromMilliseconds(1000); 
        /// <summary>
        /// Starts at 1, so the first held direction is accepted on the first frame whose increment
        /// pushes the value above 1.
        /// </summary>
        double progressB = 1;
        /// <summary>
        /// The repeat delay between menu moves: one step per 250 ms while a direction is held.
        /// </summary>
        TimeSpan messageTimeSpanB = TimeSpan.FromMilliseconds(250); 

        // Game Data
        public bool isTrialMode = true;
        public bool foundProfile = false;
        public bool hasResumeGame = false;
        /// <summary>
        /// Phases 2 and 22 do not leave until this is false and foundProfile is true.
        /// </summary>
        public bool waitingForData = true;
        
        // Menu Choices
        private int selectPosition = 1;

        // temp mem for interpolcation
        Color tempColor = new Color();
        /// <summary>
        /// Set only when updateSelection has actually moved the selection this frame, so the
        /// highlight is reshuffled only then.
        /// </summary>
        bool reDisplay = false; 

        public StartMenuGC(Game game)
            : base(game)
        {
        }

        /// <summary>
        /// Allows the game component to perform any initialization it needs to before starting
        /// to run.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
        }
        /// <summary>
        /// Enters the machine at phase 0 with a transparent overlay and requests video 303. The
        /// list is not cleared here; the addGraphics call in phase 0 clears it.
        /// </summary>
        public void startUp() 
        {
            isActive = true;
            pendingVideoId = 303;
            Colori = new Color(0, 0, 0, 0);
            phase = 0;
        }
        /// <summary>
        /// Runs at the start of each menu build, so the layout reflects the trial and resume flags
        /// at that moment. For example, a trial with a save gives 2 and a full game without a save
        /// gives 3.
        /// </summary>
        private void checkMenuType()
        {
            if (isTrialMode)
            {
                if (hasResumeGame)
                    gamePurchaseType = 2; // Buy, New, Resume
                else
                    gamePurchaseType = 1; // Buy, New                                    
            }
            else
            {
                if (hasResumeGame)
                    gamePurchaseType = 4; // Resume, New,
                else
                    gamePurchaseType = 3; // New
            }
        }
        /// <summary>
        /// Builds a single-frame sprite (currentFrame and endFrame are both 0) that is displayed by
        /// default. The caller is left to add it to displayList and to adjust its colour or
        /// visibility.
        /// </summary>
        private DisplayData addDisplayStaticObject(string name, Vector2 p, float depth, float scale, int id, string textureName)
        {
            DisplayData tempData = new DisplayData();
            tempData.objectId = id;
            tempData.baseImageName = name;
            tempData.currentFrame = 0;
            tempData.endFrame = 0;
            tempData._textureName = textureName;
            tempData.position = p;
            tempData.depth = depth;
            tempData.scale = scale;
            tempData.isDisplayed = true;            
            return tempData;
        }

        /// <summary>
        /// Load your graphics content.
        /// </summary>
        protected override void LoadContent()
        {
            // The batch used by Draw for every sprite and string.
            spriteBatch = new SpriteBatch(GraphicsDevice);
                        
            // A 1×1 black texture, stretched to the 1280×720 destination in Draw so it works as
            // the fade overlay.
            dummyTexture = new Texture2D(GraphicsDevice, 1, 1);
            dummyTexture.SetData(new[] { Color.Black });
            dummyRectangle = new Rectangle(0, 0, 1280, 720);
        }
        /// <summary>
        /// Clears the list, then builds the sprites for phase 0 (prompt), phase 10 (erase
        /// confirmation) or phase 3 (main menu). Any other phase leaves the list empty. Each menu
        /// entry has a plain sprite and a "Selected" sprite at nearly the same spot. Exactly one of
        /// each pair is displayed, and the displayed Selected sprite marks selectPosition.
        /// </summary>
        private void addGraphics() 
        {
            displayList.Clear();
            DisplayData tData;
            if (phase == 0)
            {
                // The prompt starts fully transparent and is kept in startMenu so phase 1 can fade
                // it in.
                tData = addDisplayStaticObject("PressStart", new Vector2(523, 347), 0.801f, 1.0f, 1, "xboxUI");                
                tData.myColor = new Color(0, 0, 0, 0);
                displayList.Add(tData);
                startMenu = tData;
            }
            if (phase == 10)
            {
                // The erase-confirmation entries get no colour here, so they keep whatever colour
                // DisplayData starts with.
                tData = addDisplayStaticObject("EraseText", new Vector2(489, 344), 0.801f, 1.0f, 1, "xboxUI");                
                displayList.Add(tData);
                tData = addDisplayStaticObject("EraseTextNoButton", new Vector2(393, 469), 0.801f, 1.0f, 1, "xboxUI");
                displayList.Add(tData);
                tData = addDisplayStaticObject("EraseTextYesButton", new Vector2(768, 469), 0.801f, 1.0f, 1, "xboxUI");
                displayList.Add(tData);
            }
            else if (phase == 3) // Draw the main menu
            {
                // The type is decided before any layout is chosen. selectPosition defaults to 1,
                // but layouts 1 and 2 start on position 2.
                checkMenuType();
                selectPosition = 1;
                if (gamePurchaseType == 1)
                {
                    // Layout 1 is Purchase 1, New Game 2, Credits 3. It opens on New Game, so
                    // newGame is hidden and newGameSelect is shown.
                    selectPosition = 2;
                    purchase = addDisplayStaticObject("Purchase", new Vector2(262, 202), 0.801f, 1.0f, 1, "xboxUI");
                    purchase.myColor = new Color(0, 0, 0, 0);
                    purchase.objectId = 1;
                    displayList.Add(purchase);

                    purchaseSelect = addDisplayStaticObject("PurchaseSelected", new Vector2(259, 200), 0.801f, 1.0f, 1, "xboxUI");
                    purchaseSelect.myColor = new Color(0, 0, 0, 0);
                    purchaseSelect.objectId = 1;
                    purchaseSelect.isDisplayed = false;
                    displayList.Add(purchaseSelect);

                    newGame = addDisplayStaticObject("NewGame", new Vector2(262, 261), 0.801f, 1.0f, 1, "xboxUI");
                    newGame.myColor = new Color(0, 0, 0, 0);
                    newGame.isDisplayed = false;
                    newGame.objectId = 1;
                    displayList.Add(newGame);

                    newGameSelect = addDisplayStaticObject("NewGameSelected", new Vector2(259, 259), 0.801f, 1.0f, 1, "xboxUI");
                    newGameSelect.myColor = new Color(0, 0, 0, 0);
                    newGameSelect.objectId = 1;
                    displayList.Add(newGameSelect);

                    credits = addDisplayStaticObject("Credits", new Vector2(263, 302), 0.801f, 1.0f, 1, "xboxUI");
                    credits.myColor = new Color(0, 0, 0, 0);
                    credits.objectId = 2;
                    displayList.Add(credits);

                    creditsSelect = addDisplayStaticObject("CreditsSelected", new Vector2(259, 299), 0.801f, 1.0f, 1, "xboxUI");
                    creditsSelect.myColor = new Color(0, 0, 0, 0);
                    creditsSelect.isDisplayed = false;
                    creditsSelect.objectId = 2;
                    displayList.Add(creditsSelect);
                }
                else if (gamePurchaseType == 2)
                {
                    // Layout 2 is Purchase 1, Resume 2, New Game 3, Credits 4. It opens on Resume.
                    selectPosition = 2;
                    purchase = addDisplayStaticObject("Purchase", new Vector2(262, 192), 0.801f, 1.0f, 1, "xboxUI");
                    purchase.myColor = new Color(0, 0, 0, 0);
                    purchase.objectId = 1;
                    displayList.Add(purchase);

                    purchaseSelect = addDisplayStaticObject("PurchaseSelected", new Vector2(259, 190), 0.801f, 1.0f, 1, "xboxUI");
                    purchaseSelect.myColor = new Color(0, 0, 0, 0);
                    purchaseSelect.objectId = 1;
                    purchaseSelect.isDisplayed = false;
                    displayList.Add(purchaseSelect);

                    resume = addDisplayStaticObject("Resume", new Vector2(263, 261), 0.801f, 1.0f, 1, "xboxUI");
                    resume.myColor = new Color(0, 0, 0, 0);
                    resume.isDisplayed = false;
                    resume.objectId = 1;
                    displayList.Add(resume);

                    resumeSelect = addDisplayStaticObject("ResumeSelected", new Vector2(259, 259), 0.801f, 1.0f, 1, "xboxUI");
                    resumeSelect.myColor = new Color(0, 0, 0, 0);
                    resumeSelect.objectId = 1;
                    displayList.Add(resumeSelect);

                    // Places New Game at y = 220 + 90 = 310 and, after the offset is reassigned,
                    // Credits at 302 + 50 = 352, below Resume at 261.
                    int offset = 90;

                    newGame = addDisplayStaticObject("NewGame", new Vector2(262, (220 + offset)), 0.801f, 1.0f, 1, "xboxUI");
                    newGame.myColor = new Color(0, 0, 0, 0);
                    newGame.objectId = 2;
                    displayList.Add(newGame);

                    newGameSelect = addDisplayStaticObject("NewGameSelected", new Vector2(259, (218 + offset)), 0.801f, 1.0f, 1, "xboxUI");
                    newGameSelect.myColor = new Color(0, 0, 0, 0);
                    newGameSelect.isDisplayed = false;
                    newGameSelect.objectId = 2;
                    displayList.Add(newGameSelect);

                    offset = 50;
                    credits = addDisplayStaticObject("Credits", new Vector2(263, (302 + offset)), 0.801f, 1.0f, 1, "xboxUI");
                    credits.myColor = new Color(0, 0, 0, 0);
                    credits.objectId = 3;
                    displayList.Add(credits);

                    creditsSelect = addDisplayStaticObject("CreditsSelected", new Vector2(259, (299 + offset)), 0.801f, 1.0f, 1, "xboxUI");
                    creditsSelect.myColor = new Color(0, 0, 0, 0);
                    creditsSelect.isDisplayed = false;
                    creditsSelect.objectId = 3;
                    displayList.Add(creditsSelect);
                }
                else if (gamePurchaseType == 3)
                {
                    // Layout 3 is New Game 1, Credits 2, and it opens on New Game.
                    newGame = addDisplayStaticObject("NewGame", new Vector2(262, 261), 0.801f, 1.0f, 1, "xboxUI");
                    newGame.myColor = new Color(0, 0, 0, 0);
                    newGame.isDisplayed = false;
                    newGame.objectId = 1;
                    displayList.Add(newGame);

                    newGameSelect = addDisplayStaticObject("NewGameSelected", new Vector2(259, 259), 0.801f, 1.0f, 1, "xboxUI");
                    newGameSelect.myColor = new Color(0, 0, 0, 0);
                    newGameSelect.objectId = 1;
                    displayList.Add(newGameSelect);

                    credits = addDisplayStaticObject("Credits", new Vector2(263, 302), 0.801f, 1.0f, 1, "xboxUI");
                    credits.myColor = new Color(0, 0, 0, 0);
                    credits.objectId = 2;
                    displayList.Add(credits);

                    creditsSelect = addDisplayStaticObject("CreditsSelected", new Vector2(259, 299), 0.801f, 1.0f, 1, "xboxUI");
                    creditsSelect.myColor = new Color(0, 0, 0, 0);
                    creditsSelect.isDisplayed = false;
                    creditsSelect.objectId = 2;
                    displayList.Add(creditsSelect);
                }
                else if (gamePurchaseType == 4)
                {
                    // Layout 4 is Resume 1, New Game 2, Credits 3. It opens on Resume and uses the
                    // same lower positions as layout 2.
                    resume = addDisplayStaticObject("Resume", new Vector2(263, 261), 0.801f, 1.0f, 1, "xboxUI");
                    resume.myColor = new Color(0, 0, 0, 0);
                    resume.isDisplayed = false;
                    resume.objectId = 1;
                    displayList.Add(resume);

                    resumeSelect = addDisplayStaticObject("ResumeSelected", new Vector2(259, 259), 0.801f, 1.0f, 1, "xboxUI");
                    resumeSelect.myColor = new Color(0, 0, 0, 0);
                    resumeSelect.objectId = 1;
                    displayList.Add(resumeSelect);

                    int offset = 90;

                    newGame = addDisplayStaticObject("NewGame", new Vector2(262, (220 + offset)), 0.801f, 1.0f, 1, "xboxUI");
                    newGame.myColor = new Color(0, 0, 0, 0);
                    newGame.objectId = 2;
                    displayList.Add(newGame);

                    newGameSelect = addDisplayStaticObject("NewGameSelected", new Vector2(259, (218 + offset)), 0.801f, 1.0f, 1, "xboxUI");
                    newGameSelect.myColor = new Color(0, 0, 0, 0);
                    newGameSelect.isDisplayed = false;
                    newGameSelect.objectId = 2;
                    displayList.Add(newGameSelect);

                    offset = 50;
                    credits = addDisplayStaticObject("Credits", new Vector2(263, (302 + offset)), 0.801f, 1.0f, 1, "xboxUI");
                    credits.myColor = new Color(0, 0, 0, 0);
                    credits.objectId = 3;
                    displayList.Add(credits);

                    creditsSelect = addDisplayStaticObject("CreditsSelected", new Vector2(259, (299 + offset)), 0.801f, 1.0f, 1, "xboxUI");
                    creditsSelect.myColor = new Color(0, 0, 0, 0);
                    creditsSelect.isDisplayed = false;
                    creditsSelect.objectId = 3;
                    displayList.Add(creditsSelect);
                }   

                // These two are added in every layout. Like the entries above they start
                // transparent so phase 4 fades everything together.
                tData = addDisplayStaticObject("SupportAddress", new Vector2(470, 621), 0.801f, 1.0f, 1, "xboxUI");
                tData.myColor = new Color(0, 0, 0, 0);
                displayList.Add(tData);

                tData = addDisplayStaticObject("MainMenuSelectButton", new Vector2(922, 597), 0.801f, 1.0f, 1, "xboxUI");
                tData.myColor = new Color(0, 0, 0, 0);
                displayList.Add(tData);
                
            }// end of phase
        }
        /// <summary>
        /// Adds the same amount to all four channels. From 0 in steps of 5 the value reaches
        /// exactly 255 after 51 calls (51 × 5 = 255), and that is the value where the callers' A
        /// &lt; 255 tests stop calling it.
        /// </summary>
        private void addToColor(ref Color myColor, byte amount)
        {
            if (myColor.R + amount < myColor.R)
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
        /// Tests only the red channel. Below 20 it zeroes all four channels; otherwise it subtracts
        /// amount from each. For example, with amount 5, (25,25,25,25) becomes 20, then 15 (since
        /// 20 is not below 20), and the next call sets it to 0.
        /// </summary>
        private void subtractColor(ref Color myColor, byte amount)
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
        /// Uses newGame's current colour as the shared fade level, which works because every layout
        /// creates newGame and all entries start at the same colour. It writes the raised colour to
        /// every entry, hidden ones included, and returns true once alpha reaches 255, which takes
        /// 51 calls from zero.
        /// </summary>
        private bool fadeInAllComplete()
        {
            tempColor = newGame.myColor;
            
            addToColor(ref tempColor, 5);
            foreach (DisplayData dd in displayList)
                dd.myColor = tempColor;
            if (tempColor.A == 255)
                return true;

            return false;
        }
        /// <summary>
        /// Moves the highlight for the current layout. Layouts 1, 2 and 4 allow one step per 250 ms
        /// while a direction is held, while layout 3 jumps straight to its first or second entry
        /// with no delay. Moves stop at the ends and do not wrap around.
        /// </summary>
        private void updateSelection(GameTime gameTime)
        {
            if (gamePurchaseType == 1)
            {
                // At 60 fps a frame adds about 16.7 / 250 ≈ 0.067, so after a move resets the
                // value to 0 the next move waits roughly 15–16 frames.
                progressB = progressB + gameTime.ElapsedGameTime.TotalMilliseconds / messageTimeSpanB.TotalMilliseconds;

                // Input counts only when a direction is held and the delay has passed. A direction
                // other than N or S sets progressB back to 1, which the next frame's increment
                // lifts past the threshold again.
                if (progressB > 1f && myGamePad.anyDirection != GamePadControl.direction.NotSet)
                {
                    reDisplay = false;
                    if (myGamePad.anyDirection == GamePadControl.direction.N)
                    {
                        // At the top entry N does nothing: no sound plays and the delay is not
                        // restarted.
                        if (selectPosition != 1)
                        {
                            reDisplay = true;
                            playSimpleSFX.Add("ScrollE");
                            selectPosition -= 1;
                            progressB = 0;
                        }
                    }
                    else if (myGamePad.anyDirection == GamePadControl.direction.S)
                    {
                        if (selectPosition != 3)
                        {
                            reDisplay = true;
                            playSimpleSFX.Add("ScrollE");
                            selectPosition += 1;
                            progressB = 0;
                        }
                    }
                    else       
                        progressB = 1;

                    // Each case shows the Selected sprite for the chosen entry and the plain
                    // sprite for all the others.
                    if (reDisplay)
                    {
                        if (selectPosition == 1)
                        {
                            purchase.isDisplayed = false;
                            newGame.isDisplayed = true;
                            credits.isDisplayed = true;

                            purchaseSelect.isDisplayed = true;
                            newGameSelect.isDisplayed = false;
                            creditsSelect.isDisplayed = false;
                        }
                        else if (selectPosition == 2)
                        {
                            purchase.isDisplayed = true;
                            newGame.isDisplayed = false;
                            credits.isDisplayed = true;

                            purchaseSelect.isDisplayed = false;
                            newGameSelect.isDisplayed = true;
                            creditsSelect.isDisplayed = false;
                        }
                        else if (selectPosition == 3)
                        {
                            purchase.isDisplayed = true;
                            newGame.isDisplayed = true;
                            credits.isDisplayed = false;

                            purchaseSelect.isDisplayed = false;
                            newGameSelect.isDisplayed = false;
                            creditsSelect.isDisplayed = true;
                        }
                    }      

                }  
            }// end of if gamePurchaseType
            else if (gamePurchaseType == 2)
            {
                // The same stepping as layout 1, over four entries with Resume at position 2.
                progressB = progressB + gameTime.ElapsedGameTime.TotalMilliseconds / messageTimeSpanB.TotalMilliseconds;

                if (progressB > 1f && myGamePad.anyDirection != GamePadControl.direction.NotSet)
                {
                    reDisplay = false;
                    if (myGamePad.anyDirection == GamePadControl.direction.N)
                    {
                        if (selectPosition != 1)
                        {
                            reDisplay = true;
                            playSimpleSFX.Add("ScrollE");
                            selectPosition -= 1;
                            progressB = 0;
                        }
                    }
                    else if (myGamePad.anyDirection == GamePadControl.direction.S)
                    {
                        if (selectPosition != 4)
                        {
                            reDisplay = true;
                            playSimpleSFX.Add("ScrollE");
                            selectPosition += 1;
                            progressB = 0;
                        }
                    }
                    else
                        progressB = 1;

                    if (reDisplay)
                    {
                        if (selectPosition == 1)
                        {
                            purchase.isDisplayed = false;
                            resume.isDisplayed = true;
                            newGame.isDisplayed = true;
                            credits.isDisplayed = true;

                            purchaseSelect.isDisplayed = true;
                            resumeSelect.isDisplayed = false;
                            newGameSelect.isDisplayed = false;
                            creditsSelect.isDisplayed = false;
                        }
                        else if (selectPosition == 2)
                        {
                            purchase.isDisplayed = true;
                            resume.isDisplayed = false;
                            newGame.isDisplayed = true;
                            credits.isDisplayed = true;

                            purchaseSelect.isDisplayed = false;
                            resumeSelect.isDisplayed = true;
                            newGameSelect.isDisplayed = false;
                            creditsSelect.isDisplayed = false;
                        }
                        else if (selectPosition == 3)
                        {
                            purchase.isDisplayed = true;
                            resume.isDisplayed = true;
                            newGame.isDisplayed = false;
                            credits.isDisplayed = true;

                            purchaseSelect.isDisplayed = false;
                            resumeSelect.isDisplayed = false;
                            newGameSelect.isDisplayed = true;
                            creditsSelect.isDisplayed = false;
                        }
                        else if (selectPosition == 4)
                        {
                            purchase.isDisplayed = true;
                            resume.isDisplayed = true;
                            newGame.isDisplayed = true;
                            credits.isDisplayed = false;

                            purchaseSelect.isDisplayed = false;
                            resumeSelect.isDisplayed = false;
                            newGameSelect.isDisplayed = false;
                            creditsSelect.isDisplayed = true;
                        }
                    }

                }
            }// end of if gamePurchaseType
            else if (gamePurchaseType == 3)
            {
                    // Sets the position directly rather than stepping it. Holding a direction
                    // after reaching that entry changes nothing, so no delay is needed.
                    if (myGamePad.anyDirection == GamePadControl.direction.N)
                    {
                        if (selectPosition != 1)
                        {
                            playSimpleSFX.Add("ScrollE");
                            selectPosition = 1;

                            newGame.isDisplayed = false;
                            newGameSelect.isDisplayed = true;
                            credits.isDisplayed = true;
                            creditsSelect.isDisplayed = false;
                        }
                    }
                    else if (myGamePad.anyDirection == GamePadControl.direction.S)
                    {
                        if (selectPosition != 2)
                        {
                            playSimpleSFX.Add("ScrollE");
                            selectPosition = 2;

                            newGame.isDisplayed = true;
                            newGameSelect.isDisplayed = false;
                            credits.isDisplayed = false;
                            creditsSelect.isDisplayed = true;
                        }
                    }
            }// end of if gamePurchaseType
            else if (gamePurchaseType == 4)
            {
                // The same stepping as layout 1, with Resume in place of Purchase.
                progressB = progressB + gameTime.ElapsedGameTime.TotalMilliseconds / messageTimeSpanB.TotalMilliseconds;

                if (progressB > 1f && myGamePad.anyDirection != GamePadControl.direction.NotSet)
                {
                    reDisplay = false;
                    if (myGamePad.anyDirection == GamePadControl.direction.N)
                    {
                        if (selectPosition != 1)
                        {
                            reDisplay = true;
                            playSimpleSFX.Add("ScrollE");
                            selectPosition -= 1;
                            progressB = 0;
                        }
                    }
                    else if (myGamePad.anyDirection == GamePadControl.direction.S)
                    {
                        if (selectPosition != 3)
                        {
                            reDisplay = true;
                            playSimpleSFX.Add("ScrollE");
                            selectPosition += 1;
                            progressB = 0;
                        }
                    }
                    else
                        progressB = 1;

                    if (reDisplay)
                    {
                        if (selectPosition == 1)
                        {
                            resume.isDisplayed = false;
                            newGame.isDisplayed = true;
                            credits.isDisplayed = true;

                            resumeSelect.isDisplayed = true;
                            newGameSelect.isDisplayed = false;
                            creditsSelect.isDisplayed = false;
                        }
                        else if (selectPosition == 2)
                        {
                            resume.isDisplayed = true;
                            newGame.isDisplayed = false;
                            credits.isDisplayed = true;

                            resumeSelect.isDisplayed = false;
                            newGameSelect.isDisplayed = true;
                            creditsSelect.isDisplayed = false;
                        }
                        else if (selectPosition == 3)
                        {
                            resume.isDisplayed = true;
                            newGame.isDisplayed = true;
                            credits.isDisplayed = false;

                            resumeSelect.isDisplayed = false;
                            newGameSelect.isDisplayed = false;
                            creditsSelect.isDisplayed = true;
                        }
                    }

                }
            }// end of gamePurchaseType
            // Stops progressB from growing without limit while no direction is held. Resetting it
            // to 1 still lets the next held direction through after one more frame.
            if (progressB > 10000)
                progressB = 1f;
        }
        /// <summary>
        /// Empties the sprites and stops the Update and Draw logic. The phase is kept, so whichever
        /// start or restart method runs next picks where the machine re-enters.
        /// </summary>
        public void turnOff() 
        {
            displayList.Clear();
            isActive = false;
        }
        /// <summary>
        /// Re-enters at phase 2 with the overlay already opaque. This skips the prompt and goes
        /// straight to waiting on the profile and data flags, after which video 302 is requested.
        /// </summary>
        public void restartMenuFromPause() 
        {
            isActive = true;
            phase = 2;
            Colori = new Color(255, 255, 255, 255);
        }
        /// <summary>
        /// The same re-entry as restartMenuFromPause, but through phase 22, which requests video
        /// 304 instead.
        /// </summary>
        public void restartEndOfTrial()
        {
            isActive = true;
            phase = 22;
            Colori = new Color(255, 255, 255, 255);
        }
        /// <summary>
        /// Changes only the phase. isActive and Colori stay as they are, so phase 2 continues from
        /// the current overlay alpha, which is already 255 after phase 12.
        /// </summary>
        public void restartMenuFromPurchase()
        { 
            phase = 2;
        }
        /// <summary>
        /// Maps the chosen position to the next phase for the current layout. Credits clears the
        /// list, requests video 222 and waits in phase 20. Purchase fades out through phase 12,
        /// Resume through phase 7, and New Game through phase 6.
        /// </summary>
        private void actionTaken()
        {
            if (gamePurchaseType == 1) // Purchase, New, Credits
            {
                if (selectPosition == 3)
                {
                    displayList.Clear();
                    pendingVideoId = 222;
                    phase = 20;
                }
                else if (selectPosition == 1)// Purchase
                {
                    phase = 12;                    
                }
                else // New Game
                {
                    phase = 6;                    
                }
            }
            else if (gamePurchaseType == 2) // Purchase, Resume, New, Credits
            {
                // In layout 2, position 3 is New Game. Because a saved game exists, it first opens
                // the erase confirmation. The phase is set before addGraphics runs so that the
                // confirmation screen is what gets built.
                if (selectPosition == 3)
                {
                    displayList.Clear();
                    phase = 10;
                    addGraphics();
                }
                else if (selectPosition == 4)
                {
                    displayList.Clear();
                    pendingVideoId = 222;
                    phase = 20;
                }
                else if (selectPosition == 1)// Purchase
                {
                    phase = 12;                   
                }
                else // Resume Game
                {
                    phase = 7;                    
                }
            }
            else if (gamePurchaseType == 3) // New Game
            {
                if (selectPosition == 2)
                {
                    displayList.Clear();
                    pendingVideoId = 222;
                    phase = 20;
                }
                else 
                {
                    phase = 6;                     
                }
            }
            else if (gamePurchaseType == 4) // Resume, New Game, Credits
            {
                if (selectPosition == 3)
                {
                    displayList.Clear();
                    pendingVideoId = 222;
                    phase = 20;
                }
                else if (selectPosition == 2)
                {
                    // In layout 4, position 2 is New Game and leads to the same erase
                    // confirmation.
                    displayList.Clear();
                    phase = 10;
                    addGraphics();
                }
                else 
                {
                    phase = 7;                     
                }
            }
        }
        /// <summary>
        /// Allows the game component to update itself.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        public override void Update(GameTime gameTime)
        {
            // The whole machine runs only while active; base.Update runs either way.
            if (isActive)
            {
                if (phase == 0)
                {
                    // Runs a single time and moves on, so the prompt is built only once per start.
                    addGraphics();
                    phase = 1;
                }
                else if (phase == 1)
                {
                    // Raises the prompt alpha by 5 per frame, reaching full after 51 frames.
                    // foundProfile can end this phase before the prompt finishes fading in.
                    if (startMenu.myColor.A < 255)
                        addToColor(ref startMenu.myColor, 5);
                    if (foundProfile)
                    {
                        playSimpleSFX.Add("Arcade Beep 04");
                        phase = 2;
                    }
                }
                else if (phase == 2)
                {
                    // The flags are checked only after the overlay is fully opaque, so the screen
                    // is already covered when the list is cleared.
                    if (Colori.A < 255)
                        addToColor(ref Colori, 5);
                    else
                    {
                        // Both flags must hold. The & operator on two bools gives the same result
                        // as &&.
                        if (foundProfile & waitingForData == false)
                        {
                            pendingVideoId = 302;
                            displayList.Clear();
                            phase = 3;
                        }
                    }
                }
                else if (phase == 22) // Option Touch Video
                {
                    if (Colori.A < 255)
                        addToColor(ref Colori, 5);
                    else
                    {
                        if (foundProfile & waitingForData == false)
                        {
                            pendingVideoId = 304;
                            displayList.Clear();
                            phase = 3;
                        }
                    }
                }
                else if (phase == 3)
                {
                    // The overlay goes transparent at once, and the menu appears after progressA
                    // passes 1. At 60 fps each frame adds about 16.7 / 1000 ≈ 0.017, so that takes
                    // around 60 frames.
                    Colori = new Color(0, 0, 0, 0);
                        progressA = progressA + gameTime.ElapsedGameTime.TotalMilliseconds / messageTimeSpan.TotalMilliseconds;

                        if (progressA > 1f)
                        {
                            addGraphics();
                            phase = 4;
                        }
                }
                else if (phase == 4)
                {
                    // Stays in phase 4 until every menu sprite reaches alpha 255.
                    if (fadeInAllComplete())
                    {
                        phase = 5;                        
                    }
                }
                else if (phase == 5)
                {
                    // Selection runs before the A check, so a press acts on the position after
                    // this frame's move. actionTaken may change the phase, so later frames no
                    // longer take menu input.
                    updateSelection(gameTime);

                    if (myGamePad.padAPressed == true) // Start Game
                    {
                        playSimpleSFX.Add("Arcade Beep 02");
                        actionTaken();
                    }
                }
                else if (phase == 6) // New Game
                {
                    // Fades the overlay to black, then reports NewGame and parks in phase 99.
                    if (Colori.A < 255)
                        addToColor(ref Colori, 5);
                    else
                    {
                        menuAction = "NewGame";                        
                        phase = 99;
                    }
                }
                else if (phase == 7) // Resume Game
                {
                    if (Colori.A < 255)
                        addToColor(ref Colori, 5);
                    else
                    {
                        menuAction = "ResumeGame";
                        phase = 99;
                    }
                }
                else if (phase == 10) // Options
                {
                    // On erase confirmation, A continues to phase 6 (New Game). B goes back to
                    // phase 3, which rebuilds the menu after the progressA check.
                    if (myGamePad.padAPressed == true) // Erase Game
                    {
                        playSimpleSFX.Add("Arcade Beep 02");

                        phase = 6;
                    }
                    else if (myGamePad.padBPressed == true) // Back
                    {
                        playSimpleSFX.Add("Arcade Beep 02");
                        phase = 3;                        
                    }

                }
                else if (phase == 12) // Purchase
                {
                    if (Colori.A < 255)
                        addToColor(ref Colori, 5);
                    else
                    {
                        // Clears the sprites and reports PurchaseGame. Phase 13 does nothing until
                        // a restart method changes the phase.
                        displayList.Clear();
                        menuAction = "PurchaseGame";
                        phase = 13;
                    }
                }
                else if (phase == 13) // Purchase
                {
                }
                else if (phase == 20) // Show video
                {
                    // Moves on only after the request has been cleared and the player reports
                    // Stopped. Phase 2 then fades in from the current overlay alpha.
                    if (pendingVideoId == -1)
                    {
                        if (myVideoPlayer.State == MediaState.Stopped)
                            phase = 2;
                    }
                }
            }
            base.Update(gameTime);
        }


        /// <summary>
        /// Allows the game component to draw itself.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        public override void Draw(GameTime gameTime)
        {
            if (isActive)
            {
                // FrontToBack draws in order of rising layer depth, so larger depths end up on
                // top. Menu sprites at 0.801 are drawn first, the overlay at 0.99 covers them, and
                // text at 0.992 and 0.994 sits over the overlay.
                spriteBatch.Begin(SpriteSortMode.FrontToBack, BlendState.AlphaBlend);

                // The overlay, drawn every frame with the Colori tint.
                spriteBatch.Draw(dummyTexture, dummyRectangle, dummyRectangle, Colori, 0, Vector2.Zero, SpriteEffects.None, 0.99f);

                
                foreach (DisplayData dd in displayList)
                {
                    // Skips the hidden member of each plain/Selected pair.
                    if (dd.isDisplayed)
                    {
                        // The texture is looked up by texture name, and the source rectangle by
                        // texture name, base image name and frame.
                        spriteBatch.Draw(
                            myCoreDisplayElements.getTexture(dd.textureName),
                            dd.position,
                            myCoreDisplayElements.spriteRDM.getSpriteRectangle(dd.textureName, dd.baseImageName, dd.currentFrame),
                            dd.myColor,
                            dd.rotation,
                            dd.origin,
                            dd.scale,
                            SpriteEffects.None,
                            dd.depth);
                    }
                }

                foreach (DisplayText dt in displayText)
                {
                    // A copy of the text position, used to offset the shadow.
                    tempPosition = dt.position;
                    spriteBatch.DrawString(dt.myFont, dt.getText(), dt.position, dt.color, 0, Vector2.Zero, 1.0f, SpriteEffects.None, 0.994f);
                    tempPosition.X += 2;
                    tempPosition.Y += 2;
                    // A black shadow 2 px right and 2 px down, at a lower depth than the text so
                    // it is drawn underneath.
                    spriteBatch.DrawString(dt.myFont, dt.getText(), tempPosition, Color.Black, 0, Vector2.Zero, 1.0f, SpriteEffects.None, 0.992f);
                    tempPosition.X -= 3;
                    tempPosition.Y -= 3;

                    // An entry that has not finished drawing hides all entries after it, so texts
                    // appear one after another.
                    if (!dt.isFinishedDrawing)
                    {
                        break;
                    }
                }
                spriteBatch.End();
            }
            base.Draw(gameTime);
        }

        


    }// end of class
}// end of namespace
