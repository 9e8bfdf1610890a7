/*
 * Runs a full-screen travel sequence: a map screen where a gamepad-driven cursor picks a
 * destination, then an animated drive that advances the in-game clock. doMap1 or doMap2 builds the
 * sprite list, the text list and the clickable regions, and sets isActive. Update then moves
 * through three states chosen by locationSelected and isDriving: browsing the map, fading to black
 * after a pick, and cross-fading three drive images until a final fade clears isActive. Draw puts
 * a black overlay over everything with Colori as its tint, so every fade is done by changing that
 * one color. Sounds are requested by appending names to playSimpleSFX, and the destination and
 * elapsed time are written into saveData.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Storage;

namespace Bureau
{
    /// <summary>
    /// Update and Draw do nothing while isActive is false, so the component stays registered but
    /// idle until a doMap call turns it on.
    /// </summary>
    public class DrivingGameComponent : DrawableGameComponent
    {
        SpriteBatch spriteBatch;
        GraphicsDevice device;
        Texture2D dummyTexture;
        Rectangle dummyRectangle;
        /// <summary>
        /// Tint of the full-screen black overlay drawn in Draw, so its alpha sets how dark the
        /// screen is. Starting opaque means the first map fades in from black at 3 per frame.
        /// </summary>
        Color Colori = new Color(255, 255, 255, 255);
        /// <summary>
        /// Names of sound effects this component wants played. They are only appended here, a beep
        /// on selection and the engine sound when a drive starts, and nothing in this class removes
        /// them.
        /// </summary>
        public List<string> playSimpleSFX = new List<string>();


        public List<string> playVoiceList = new List<string>();

        public SaveData saveData = new SaveData();


        public GamePadControl myGamePad = new GamePadControl();

        public CoreDisplayElements myCoreDisplayElements = new CoreDisplayElements();

        /// <summary>
        /// Sprites drawn each frame. Every doMap and doADrive call clears and rebuilds this list,
        /// so fields such as cursor and clock are recreated along with it.
        /// </summary>
        List<DisplayData> displayList = new List<DisplayData>();
        List<DisplayText> displayText = new List<DisplayText>();

        DisplayData driveA;
        DisplayData driveB;
        DisplayData driveC;
        DisplayData clock;
        DisplayData cursor;

        public bool isActive = false;

        /// <summary>
        /// Which drive image is currently fading out: 1 for DriveA, 2 for DriveB, 3 for DriveC.
        /// </summary>
        public int drivePhase = 1;
        /// <summary>
        /// Completed DriveA-B-C cycles. Below 2 the overlay fades out, on 3 to 5 the clock
        /// advances, and above 6 the closing fade to black runs.
        /// </summary>
        public int driveCounter = 0;
        /// <summary>
        /// Minutes added to the clock at each advance; doADrive sets it to a third of the trip
        /// length.
        /// </summary>
        int driveIncrement = 10;

        public string nextChapter = "";
        public int nextChapterId = 1;

        bool isDriving = false;
        public string currentLocation;

        /// <summary>
        /// Clickable destination region: a rectangle given by two corners, whether it can be
        /// picked, the text shown while driving there, and a trip length fixed when the map is
        /// built.
        /// </summary>
        public class mapData
        {
            public Vector2 upperLeft;
            public Vector2 downRight;
            public bool isAvailable = false;
            public string gotoText = "";
            public int minutes = 0;
            public string baseName = "";
            public string locationVariable = "";
            public mapData() { }
        }
        /// <summary>
        /// Searched in insertion order by checkMapLocation, so where rectangles overlap the earlier
        /// entry wins.
        /// </summary>
        List<mapData> mapList = new List<mapData>();

        Random myRandom = new Random();

        /// <summary>
        /// Next(range) yields 0 to range-1, so this returns 1 to range inclusive; getRandom(20) +
        /// 20 gives 21 to 40.
        /// </summary>
        int getRandom(int range)
        {
            return myRandom.Next(range) + 1;
        }

        void addMapData(string baseName, bool isAvailable, Vector2 upLeft, Vector2 downRight, string driveText, int minutes)
        {
            mapData newMapData = new mapData();
            newMapData.isAvailable = isAvailable;
            newMapData.upperLeft = upLeft;
            newMapData.downRight = downRight;
            newMapData.gotoText = driveText;
            
            // -1 asks for a random time based on the currentLocation field, so that field must
            // already hold the starting point when this runs.
            if (minutes == -1)
                newMapData.minutes = calculatedTravelTime(baseName);
            else
                newMapData.minutes = minutes;
            
            
            newMapData.baseName = baseName;
            newMapData.locationVariable = baseName;
            mapList.Add(newMapData);
        }

        /// <summary>
        /// Picks a random trip length from the destination and the current location. From Kendall
        /// to Holly it is getRandom(20) + 20, 21 to 40 minutes, and Holly and Moore are farthest
        /// apart at 51 to 80 in either direction. Destinations not named here, such as FBI, Jail,
        /// Clinic and Warehouse, take 16 to 30 minutes.
        /// </summary>
        int calculatedTravelTime(string baseName)
        {
            if (baseName == "Holly")
            {
                if (currentLocation == "Kendall")
                    return getRandom(20) + 20;
                else if (currentLocation == "Moore")
                    return getRandom(30) + 50;
                
                // Any other starting point, Holly itself included, gives 31 to 60 minutes.
                return getRandom(30) + 30;
            }
            else if (baseName == "Kendall")
            {
                if (currentLocation == "Holly")
                    return getRandom(20) + 20;
                else if (currentLocation == "Moore")
                    return getRandom(20) + 30;
                // Fallback gives 21 to 40, the same as the trip from Holly.
                return getRandom(20) + 20;
            }
            else if (baseName == "Moore")
            {
                if (currentLocation == "Holly")
                    return getRandom(30) + 50;
                else if (currentLocation == "Kendall")
                    return getRandom(20) + 30;
                // Fallback gives 21 to 40 minutes.
                return getRandom(20) + 20;
            }
            return getRandom(15) + 15;
        }
        

        /// <summary>
        /// Cursor pixels per frame at full stick deflection; a half tilt moves 3 pixels.
        /// </summary>
        int cursorSpeed = 6;
        /// <summary>
        /// When true, pushing the stick down moves the cursor up.
        /// </summary>
        bool inverseY = false;

        /// <summary>
        /// Set when the player confirms a destination. Together with isDriving it chooses the state
        /// Update runs.
        /// </summary>
        bool locationSelected = false;

        /// <summary>
        /// Screen point of each location's marker on the second map, used for the player icon and
        /// the pulsing circles. Names not listed fall back to the screen center (640, 360).
        /// </summary>
        Vector2 getMap2Vector(string name)
        {
            switch (name)
            {
                case "Kendall":
                    return new Vector2(364, 108);
                case "FBI":
                    return new Vector2(534, 300);
                case "Holly":
                    return new Vector2(239, 175);
                case "Jail":
                    return new Vector2(575, 353);
                case "Clinic":
                    return new Vector2(405, 386);
                case "Warehouse":
                    return new Vector2(611, 498);
                case "Moore":
                    return new Vector2(433, 594);
            }
            return new Vector2(640, 360);
        }

        

        DisplayText timeText = new DisplayText();


        public DrivingGameComponent(Game game) : base(game)
        {

        }

        public override void Initialize()
        {

            base.Initialize();
        }

        /// <summary>
        /// Reused by Draw to hold the offset position of each string's drop shadow.
        /// </summary>
        Vector2 tempPosition = Vector2.Zero;

        /// <summary>
        /// Moves the cursor by the combined stick vector and keeps it within the screen. Each axis
        /// is limited only on frames where that axis is pushed past the 0.1 dead zone.
        /// </summary>
        private void cursorMove(GamePadControl gamePad)
        {
            // B writes the cursor position to the console.
            if (gamePad.padBPressed)
            {
                Console.WriteLine("x,y= " + cursor.position.X + "," + cursor.position.Y);
            }
            // Dead zone of 0.1. Speed is cursorSpeed pixels per frame scaled by deflection, so full tilt
            // moves 6 pixels.
            if (gamePad.joyBothVector.X < -.1f)
            {
                cursor.position.X -= cursorSpeed * Math.Abs(gamePad.joyBothVector.X);
                // Past the left edge the cursor jumps to x = 5 rather than stopping at -4.
                if (cursor.position.X < -4)
                    cursor.position.X = 5;
            }
            else if (gamePad.joyBothVector.X > .1f)
            {
                cursor.position.X += cursorSpeed * Math.Abs(gamePad.joyBothVector.X);
                // Right limit is 1280 - 59 = 1221.
                if (cursor.position.X > 1280 - 59)
                    cursor.position.X = 1280 - 59;
            }

            // XNA reports stick-down as negative Y while screen Y grows downward, so the
            // non-inverted case adds to Y here.
            if (gamePad.joyBothVector.Y < -.1f)
            {
                if (inverseY)
                    cursor.position.Y -= cursorSpeed * Math.Abs(gamePad.joyBothVector.Y);
                else
                    cursor.position.Y += cursorSpeed * Math.Abs(gamePad.joyBothVector.Y);

                // Vertical range is -30 to 663 (720 - 57).
                if (cursor.position.Y > 720 - 57)
                    cursor.position.Y = 720 - 57;
                else if (cursor.position.Y < -30)
                    cursor.position.Y = -30;
            }
            else if (gamePad.joyBothVector.Y > .1f)
            {
                if (inverseY)
                    cursor.position.Y += cursorSpeed * Math.Abs(gamePad.joyBothVector.Y);
                else
                    cursor.position.Y -= cursorSpeed * Math.Abs(gamePad.joyBothVector.Y);

                if (cursor.position.Y > 720 - 57)
                    cursor.position.Y = 720 - 57;
                else if (cursor.position.Y < -30)
                    cursor.position.Y = -30;
            }
        }

        /// <summary>
        /// Builds a single-frame sprite that is visible at once. Callers must still add it to
        /// displayList themselves, and id is only stored as objectId.
        /// </summary>
        DisplayData addDisplayStaticObject(string name, Vector2 p, float depth, float scale, int id, string textureName)
        {
            DisplayData newDisplayData = new DisplayData();

            newDisplayData.objectId = id;
            newDisplayData.baseImageName = name;
            newDisplayData.currentFrame = 0;
            newDisplayData.endFrame = 0;
            newDisplayData._textureName = textureName;
            newDisplayData.position = p;
            newDisplayData.depth = depth;
            newDisplayData.scale = scale;
            newDisplayData.isDisplayed = true;
            return newDisplayData;
        }

        /// <summary>
        /// Darkens all four channels by the same amount, so alpha stays equal to R when they start
        /// equal. Once R is below 20 the color snaps to fully transparent instead. From 255 in
        /// steps of 3, 79 steps reach 18 and the 80th call zeroes it.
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

        mapData currentMapData;

        /// <summary>
        /// Returns true for the first available region whose rectangle strictly contains the
        /// position, and records it in currentMapData for Update to act on. Points on an edge do
        /// not count, and unavailable regions are skipped even under the cursor.
        /// </summary>
        bool checkMapLocation(Vector2 position)
        {
            foreach (mapData d in mapList)
            {
                if (d.isAvailable)
                {
                    if (d.upperLeft.X < position.X & d.downRight.X > position.X &
                        d.upperLeft.Y < position.Y & d.downRight.Y > position.Y)
                    {
                        currentMapData = d;
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Brightens all channels toward opaque white and leaves an already opaque color alone.
        /// When R is within amount of the top it snaps to 255. With amount 10 from 0 the steps run
        /// 10, 20 ... 240, then 255; with amount 3 they reach 243, then 255.
        /// </summary>
        void addToColor(ref Color myColor, byte amount)
        {
            if (myColor.A == 255)
                return;
            else if (myColor.R > 244 - amount)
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
        /// Adds the marker for one location. The player's current location gets the player icon,
        /// nudged 2 pixels and centered on its 16,16 origin. Any other location named in active
        /// gets a pulsing circle and a location dot, and a location that is neither gets nothing.
        /// The currentLocation parameter hides the field of the same name.
        /// </summary>
        public void addMapAvailableUI(string name, List<string> active, string currentLocation)
        {
            DisplayData newData;
            if (name == currentLocation)
            {
                newData = addDisplayStaticObject("Player", getMap2Vector(name), 0.652f, 0.8f, 1, "drivingXbox");
                newData.position.X += 2;
                newData.position.Y += 2;
                newData.origin = new Vector2(16, 16);
                displayList.Add(newData);
            }
            else
            {
                foreach (string s in active)
                {
                    if (s == name)
                    {
                        newData = addDisplayStaticObject("MapSelectCircle", getMap2Vector(name), 0.6521f, 1f, 1, "drivingXbox");
                        newData.origin = new Vector2(17, 17);
                        displayList.Add(newData);
                        newData = addDisplayStaticObject("Location", getMap2Vector(name), 0.652f, 1f, 1, "drivingXbox");
                        newData.origin = new Vector2(15, 15);
                        displayList.Add(newData);
                        break;
                    }
                }
            }
        }


        /// <summary>
        /// Sets up the first map with one selectable destination, Warehouse, at a fixed 15 minutes,
        /// so this map never reads currentLocation. Clearing all three lists first discards any
        /// earlier map or drive.
        /// </summary>
        public void doMap1()
        {
            displayList.Clear();
            displayText.Clear();
            mapList.Clear();
            isActive = true;
            DisplayData newData = addDisplayStaticObject("Map1", new Vector2(0, 0), 0.65f, 1f, 1, "drivingXbox");
            displayList.Add(newData);
            // The 17,17 origin centers the circle on (669, 542), which lies inside the Warehouse
            // region added below.
            newData = addDisplayStaticObject("MapSelectCircle", new Vector2(-17 + 686, -18 + 560), 0.651f, 1f, 1, "drivingXbox");
            newData.origin = new Vector2(17, 17);
            displayList.Add(newData);

            // Cursor starts at (640, 300); Update moves it and switches its image between
            // MapArrowOff and MapArrowOn.
            cursor = addDisplayStaticObject("MapArrowOff", new Vector2(640, 300), 0.66f, 1f, 1, "drivingXbox");
            displayList.Add(cursor);

            addMapData("Warehouse", true, new Vector2(686 - 38, 560 - 35), new Vector2(686 - 38 + 365, 560 - 35 + 33), "Driving to Moore's warehouse...", 15);

            clock = addDisplayStaticObject("MapClockIcon", new Vector2(1000, 60), 0.9f, 1f, 1, "drivingXbox");
            displayList.Add(clock);
            timeText = new DisplayText();
            // Shows the current save time. Update refreshes timeText only during a drive.
            timeText.addTextRaw(DisplayText.GroupTextType.TextBoxSpecial, saveData.getTimeString(), Color.White, new Vector2(1035, 60), false, myCoreDisplayElements.myPDAFontRegular,700);
            displayText.Add(timeText);

            // Clearing both flags puts Update in the browsing state.
            locationSelected = false;
            isDriving = false;
        }

        /// <summary>
        /// Linear, case-sensitive search; an empty list gives false.
        /// </summary>
        public bool isActiveInList(string name, List<string> active)
        {
            foreach (string s in active)
            {
                if (s == name)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Builds the second map from story flags in saveData. Holly, Jail, Moore and Clinic appear
        /// only when their flags are set, while FBI, Kendall and Warehouse always appear. Holly,
        /// Jail, Moore and Clinic can be picked only if named in active; Kendall and FBI can always
        /// be picked, and Warehouse can be picked until all three MWInvest flags are set.
        /// </summary>
        public void doMap2(List<string> active, string _currentLocation)
        {
            displayList.Clear();
            displayText.Clear();
            mapList.Clear();

            // After hour 18 the caller's own active list is overwritten with just Kendall and FBI,
            // so the caller sees the change too, and a notice is shown.
            if (saveData.hour > 18)
            {
                active.Clear();
                active.Add("Kendall");
                active.Add("FBI");
                DisplayText myText = new DisplayText();
                myText.addTextRaw(DisplayText.GroupTextType.TextBoxSpecial, "It's too late to interview suspects.", Color.White, new Vector2(800, 85), false, myCoreDisplayElements.myPDAFontRegular, 700);
                displayText.Add(myText);
            }
            // Must be stored before the addMapData calls below, which pass -1 and so read it
            // through calculatedTravelTime.
            currentLocation = _currentLocation;
            isActive = true;
            DisplayData newData = addDisplayStaticObject("Map2", new Vector2(0, 0), 0.65f, 1f, 1, "drivingXbox");
            displayList.Add(newData);


            newData = addDisplayStaticObject("MapFBI", new Vector2(521, 285), 0.651f, 1f, 1, "drivingXbox");
            displayList.Add(newData);
            addMapAvailableUI("FBI", active, currentLocation);


            if (saveData.checkForVariable("HollyActive"))
            {
                newData = addDisplayStaticObject("MapHolly", new Vector2(228, 164), 0.651f, 1f, 1, "drivingXbox");
                displayList.Add(newData);
                addMapAvailableUI("Holly", active, currentLocation);
                // The region's top-left corner is the same point as the MapHolly sprite, and it
                // spans 192 by 64 pixels.
                addMapData("Holly", isActiveInList("Holly", active), new Vector2(228, 164), new Vector2(228 + 192, 164 + 64), "Traveling to Holly's House in Muir Beach...", -1);
            }

            if (saveData.checkForVariable("MooreActive"))
            {
                newData = addDisplayStaticObject("MapJail", new Vector2(564, 340), 0.651f, 1f, 1, "drivingXbox");
                displayList.Add(newData);
                addMapAvailableUI("Jail", active, currentLocation);
                newData = addDisplayStaticObject("MapMoore", new Vector2(422, 580), 0.651f, 1f, 1, "drivingXbox");
                displayList.Add(newData);
                addMapAvailableUI("Moore", active, currentLocation);

                addMapData("Jail", isActiveInList("Jail", active), new Vector2(564, 340), new Vector2(564 + 278, 340 + 38), "Traveling to City Jail to see Williams...", -1);
                addMapData("Moore", isActiveInList("Moore", active), new Vector2(422, 580), new Vector2(422 + 280, 580 + 38), "Traveling to Moore's apartment in Daly City...", -1);
            }

            newData = addDisplayStaticObject("MapKendall", new Vector2(352, 94), 0.651f, 1f, 1, "drivingXbox");
            displayList.Add(newData);

            addMapAvailableUI("Kendall", active, currentLocation);

            newData = addDisplayStaticObject("MapWarehouse", new Vector2(600, 483), 0.651f, 1f, 1, "drivingXbox");
            displayList.Add(newData);

            addMapAvailableUI("Warehouse", active, currentLocation);

            if (saveData.checkForVariable("HAClinicActive"))
            {
                newData = addDisplayStaticObject("MapClinic", new Vector2(247, 374), 0.651f, 1f, 1, "drivingXbox");
                displayList.Add(newData);
                addMapAvailableUI("Clinic", active, currentLocation);
                addMapData("Clinic", isActiveInList("Clinic", active), new Vector2(247, 374), new Vector2(247 + 280, 374 + 62), "Traveling to clinic to check out Williams' story...", -1);
            }

            // Added after the location sprites. Its depth of 0.66 is above their 0.65 to 0.6521,
            // so it draws on top whatever the list order.
            cursor = addDisplayStaticObject("MapArrowOff", new Vector2(640, 300), 0.66f, 1f, 1, "drivingXbox");
            displayList.Add(cursor);
            // Non-short-circuit & evaluates all three checks; the Warehouse region is disabled
            // only when every flag is present.
            if (saveData.checkForVariable("MWInvest1") &
                saveData.checkForVariable("MWInvest2") &
                saveData.checkForVariable("MWInvest3"))
                addMapData("Warehouse", false, new Vector2(600, 483), new Vector2(600 + 298, 483 + 32), "Traveling to Moore's warehouse...", -1);
            else
                addMapData("Warehouse", true, new Vector2(600, 483), new Vector2(600 + 298, 483 + 32), "Traveling to Moore's warehouse...", -1);
            
            addMapData("Kendall", true, new Vector2(352, 94), new Vector2(352 + 236, 94 + 30), "Traveling to Marin (Home)...", -1);
            addMapData("FBI", true, new Vector2(521, 285), new Vector2(521 + 160, 285 + 32), "Traveling to FBI's San Francisco office...", -1);

            clock = addDisplayStaticObject("MapClockIcon", new Vector2(1000, 60), 0.9f, 1f, 1, "drivingXbox");
            displayList.Add(clock);
            timeText = new DisplayText();
            timeText.addTextRaw(DisplayText.GroupTextType.TextBoxSpecial, saveData.getTimeString(), Color.White, new Vector2(1035, 60), false, myCoreDisplayElements.myPDAFontRegular,700);
            displayText.Add(timeText);

            locationSelected = false;
            isDriving = false;
        }

        /// <summary>
        /// Replaces the map with the driving animation and puts Update in its driving state. The
        /// trip is billed in three chunks of totalMinutes / 3 using integer division, so 40 minutes
        /// advances the clock by 13 three times, 39 in all. All three images sit at (0, 0) and are
        /// stacked by depth, with DriveA on top at 0.65.
        /// </summary>
        public void doADrive(string driveText, int totalMinutes)
        {
            displayList.Clear();
            displayText.Clear();
            driveIncrement = totalMinutes / 3;
            driveCounter = 0;
            drivePhase = 1;
            isActive = true;
            driveA = addDisplayStaticObject("DriveA", new Vector2(0, 0), 0.65f, 1f, 1, "drivingXbox");
            driveB = addDisplayStaticObject("DriveB", new Vector2(0, 0), 0.63f, 1f, 1, "drivingXbox");
            driveC = addDisplayStaticObject("DriveC", new Vector2(0, 0), 0.62f, 1f, 1, "drivingXbox");
            clock = addDisplayStaticObject("MapClockIcon", new Vector2(1000, 60), 0.9f, 1f, 1, "drivingXbox");

            displayList.Add(clock);
            displayList.Add(driveA);
            displayList.Add(driveB);
            displayList.Add(driveC);
            DisplayText d = new DisplayText();
            // Added before timeText, so Draw's early stop at an unfinished text keeps the clock
            // text hidden until this line has finished drawing.
            d.addTextRaw(DisplayText.GroupTextType.TextBoxSpecial, driveText, Color.White, new Vector2(300, 600), true, myCoreDisplayElements.myPDAFontRegular,700);
            displayText.Add(d);
            timeText = new DisplayText();
            timeText.addTextRaw(DisplayText.GroupTextType.TextBoxSpecial, saveData.getTimeString(), Color.White, new Vector2(1035, 60), false, myCoreDisplayElements.myPDAFontRegular,700);
            displayText.Add(timeText);

            playSimpleSFX.Add("carInsideDrive");
            isDriving = true;
        }

        protected override void LoadContent()
        {
            spriteBatch = new SpriteBatch(GraphicsDevice);

            // A 1x1 black texture stretched over the 1280x720 screen serves as the fade overlay,
            // and its tint Colori supplies the alpha.
            dummyTexture = new Texture2D(GraphicsDevice, 1, 1);
            dummyTexture.SetData(new Color[] { Color.Black });
            dummyRectangle = new Rectangle(0, 0, 1280, 720);

        }

        /// <summary>
        /// Runs only while isActive. A destination picked but not yet driving fades to black and
        /// then starts the drive. With neither flag set, the player browses the map. Once isDriving
        /// is set, the drive animation runs.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            if (isActive)
            {
                if (locationSelected & !isDriving)
                {
                    // Fades to black by 10 per frame. Once the overlay is fully opaque the drive
                    // starts on the next frame, so the scene swaps while the screen is black.
                    if (Colori.A != 255)
                        addToColor(ref Colori, 10);
                    else
                    {
                        doADrive(currentMapData.gotoText, currentMapData.minutes);
                    }
                }
                else if (!isDriving & !locationSelected)
                {
                    // Fades the overlay out so the map shows through.
                    if (Colori.A != 0)
                        subtractColor(ref Colori, 3);
                    cursorMove(myGamePad);

                    // The hit test runs every frame, so currentMapData always refers to the region
                    // last under the cursor.
                    if (checkMapLocation(cursor.position))
                    {

                        cursor.baseImageName = "MapArrowOn";
                        if (myGamePad.padAPressed)
                        {
                            // Picking the place the player is already at does nothing, so no drive
                            // starts.
                            if (saveData.currentLocation != currentMapData.locationVariable)
                            {
                                playSimpleSFX.Add("Arcade Beep 04");
                                locationSelected = true;
                                // The location is written before the drive plays, so saveData
                                // already holds the destination during the fade and the drive.
                                saveData.currentLocation = currentMapData.locationVariable;
                                currentLocation = currentMapData.locationVariable;
                            }


                        }
                    }
                    else
                        cursor.baseImageName = "MapArrowOff";

                    // Pulse for destination circles. After each reset to opaque white, 79 steps of
                    // 3 bring alpha to 18 and the 80th zeroes it. Each pulse therefore lasts 80
                    // frames, with scale growing 0.055 per frame to 5.4 before it snaps back to 1.
                    foreach (DisplayData d in displayList)
                    {
                        if (d.baseImageName == "MapSelectCircle")
                        {

                            d.scale += .055f;
                            subtractColor(ref d.myColor, 3);
                            if (d.myColor.A == 0)
                            {
                                d.myColor = new Color(255, 255, 255, 255);
                                d.scale = 1f;
                            }
                        }
                    }
                }
                else // is Driving
                {
                    // The overlay clears during the first two cycles and darkens again after the
                    // sixth. When it reaches opaque, isActive is cleared and the component stops.
                    if (Colori.A != 0 & driveCounter < 2)
                        subtractColor(ref Colori, 3);
                    else if (Colori.A < 250 & driveCounter > 6)
                    {
                        addToColor(ref Colori, 3);
                        if (Colori.A > 250)
                            isActive = false;
                    }

                    // Each phase fades the top image by 15 per frame, uncovering the one below at
                    // 0.64. From opaque, 16 steps take alpha from 255 to 15. The depths then
                    // rotate so the uncovered image is on top and the next one, made opaque, lies
                    // beneath it. The spent image drops to 0.6 and becomes fully transparent.
                    if (drivePhase == 1)
                    {
                        if (driveA.myColor.A > 20)
                        {
                            subtractColor(ref driveA.myColor, 15);
                            if (driveA.myColor.A < 20)
                            {
                                driveB.depth = .65f;
                                driveC.depth = .64f;
                                driveA.depth = .6f;
                                driveA.myColor = new Color(0, 0, 0, 0);
                                driveB.myColor = new Color(255, 255, 255, 255);
                                driveC.myColor = new Color(255, 255, 255, 255);
                                drivePhase = 2;
                            }
                        }
                    }
                    else if (drivePhase == 2)
                    {
                        if (driveB.myColor.A > 20)
                        {
                            subtractColor(ref driveB.myColor, 15);
                            if (driveB.myColor.A < 20)
                            {
                                driveC.depth = .65f;
                                driveA.depth = .64f;
                                driveB.depth = .6f;
                                driveB.myColor = new Color(0, 0, 0, 0);
                                driveC.myColor = new Color(255, 255, 255, 255);
                                driveA.myColor = new Color(255, 255, 255, 255);
                                drivePhase = 3;
                            }
                        }
                    }
                    else if (drivePhase == 3)
                    {
                        if (driveC.myColor.A > 20)
                        {
                            subtractColor(ref driveC.myColor, 15);
                            if (driveC.myColor.A < 20)
                            {
                                driveA.depth = .65f;
                                driveB.depth = .64f;
                                driveC.depth = .6f;
                                driveC.myColor = new Color(0, 0, 0, 0);
                                // DriveA was made opaque again at the end of phase 2, so only
                                // DriveB needs resetting here.
                                driveB.myColor = new Color(255, 255, 255, 255);
                                drivePhase = 1;
                                // This counts one complete DriveA-B-C cycle.
                                driveCounter++;
                                // The clock advances on cycles 3, 4 and 5, three increments in
                                // total to match doADrive's split into thirds.
                                if (driveCounter > 2 & driveCounter < 6)
                                {
                                    saveData.addTime(driveIncrement);
                                    timeText.updateText(saveData.getTimeString());
                                }
                            }
                        }
                    }
                }
            }
            
            
            base.Update(gameTime);
        }



        /// <summary>
        /// Sorts FrontToBack, so a larger depth draws later and lands on top. The black overlay at
        /// 0.99 covers everything, text at 0.902 to 0.904 sits above the clock icon at 0.9, and map
        /// and drive sprites fill 0.6 to 0.66.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            if (isActive)
            {
                spriteBatch.Begin(SpriteSortMode.FrontToBack, BlendState.AlphaBlend);
                spriteBatch.Draw(dummyTexture, dummyRectangle, dummyRectangle, Colori, 0, Vector2.Zero, SpriteEffects.None, .99f);
                foreach (DisplayData d in displayList)
                {
                    if (d.isDisplayed)
                    {

                        // The source rectangle is looked up by texture name, baseImageName and
                        // frame, so changing baseImageName, as Update does for the cursor, swaps
                        // the image shown.
                        spriteBatch.Draw(myCoreDisplayElements.getTexture(d.textureName),
                            d.position, myCoreDisplayElements.spriteRDM.getSpriteRectangle(d.textureName, d.baseImageName, d.currentFrame)
                            , d.myColor, d.rotation, d.origin, d.scale, SpriteEffects.None, d.depth);
                    }
                }




                foreach (DisplayText dt in displayText)
                {
                    tempPosition = dt.position;
                    // Each string draws in its own color at 0.904, then again in black 2 pixels
                    // down and right at 0.902, giving a drop shadow beneath it.
                    spriteBatch.DrawString(dt.myFont, dt.getText(), dt.position, dt.color, 0, Vector2.Zero, 1, SpriteEffects.None, .904f);
                    tempPosition.X += 2;
                    tempPosition.Y += 2;
                    spriteBatch.DrawString(dt.myFont, dt.getText(), tempPosition, Color.Black, 0, Vector2.Zero, 1, SpriteEffects.None, .902f);
                    tempPosition.X -= 3;
                    tempPosition.Y -= 3;
                    // Texts draw in list order and an unfinished one stops the loop, so later
                    // entries stay hidden until it completes.
                    if (!dt.isFinishedDrawing)
                        break;
                }


                spriteBatch.End();

            }
            base.Draw(gameTime);
        }
    }
}
