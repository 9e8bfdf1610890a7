/*
 * Holds the game's saved state: a clock of day, hour and minute, a list of string flags, and
 * queues of sound, voice and music names. Flags enter through addVariables, where some command
 * strings change state instead of being stored and location flags replace one another.
 * checkVariablesForQuestionCondition tests a question's required and forbidden flags against the
 * list. The clock moves forward by addTime or jumps to morning by incrementDay, which may also add
 * a failure flag.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Bureau.Data;

namespace Bureau
{
    public class SaveData        //aka gameVariables
    {
        public bool gameInProgress = false;     //false is the trigger to enter the main menu state 

        public List<string> playSimpleSFX = new List<string>();
        public List<string> activeVariables = new List<string>();
        public List<string> playVoiceList = new List<string>();

        public string newMusic = "Bureau2_Theme";
        public string currentScene = "";
        public int currentSceneId = -1;        
        public string chapterName = "";
        public int startId = 1;      //Questions starting id.   save this
        public int currentDay = 1;      //1=monday, 2=tue, 3=wed etc
        public int hour = 8;
        public int minute = 0;
        public int time = 1;
        public int evidenceCount = 0;      

        private bool found = false;         //helper check
        public int currentError = 0;
        public string musicPlayingOnSave = "";             //On save - must restart

        //used for saving external states
        public string currentLocation = "";
        public bool pendingDataSave = false;

        //Temps
        private int hours = 0;
        private double minutes = 0;
        private string temp = "";
        private int h = 0;
        private int m = 0;
        
        //temps - end
        public void addTime(int minutes)
        {
            // Minutes carry into hours one at a time; e.g. 23:50 plus 20 gives minute 70, then
            // 24:10, then the next day at 0:10. At most one day is carried per call.
            minute += minutes;
            while (minute >= 60)
            {
                hour++;
                minute -= 60;
            }
            if (hour >= 24)
            {
                currentDay++;                    //new day has started!!!!!!!!!
                hour -= 24;
            }
        }
        public string getTimeString()
        {
            String time;
            int myHour = hour;

            // Days outside 1 to 7 print as "MysteryDay - ".
            switch (currentDay)
            {
                case 1: time = "Monday-"; break;
                case 2: time = "Tuesday-"; break;
                case 3: time = "Wednesday-"; break;
                case 4: time = "Thursday-"; break;
                case 5: time = "Friday-"; break;
                case 6: time = "Saturday-"; break;
                case 7: time = "Sunday-"; break;
                default: time = "MysteryDay - "; break;
            }
            // 12-hour format with minutes padded to two digits: hour 0 shows as 12 AM, 12 as 12
            // PM, and 13 as "1:mmPM".
            if (hour == 0)
                return time + "12:" + minute.ToString("00") + "AM";
            else
            {
                if (hour > 12)
                {
                    myHour = hour - 12;
                    return time + myHour + ":" + minute.ToString("00") + "PM";
                }
                else
                {
                    if (hour == 12)
                        return time + "12:" + minute.ToString("00") + "PM";
                    else
                        return time + hour + ":" + minute.ToString("00") + "AM";
                }
            }
        }
        public bool mustSleep()
        {
            // True from 22:00 through 07:59.
            if (hour >= 22 || hour <= 7)
                return true;

            return false;
        }
        public bool canStopWork()
        {
            // True from 18:00 onward.
            if (hour > 17)
                return true;

            return false;
        }
        public void addVariables(string v)
        {
            // Command strings come back empty and are not stored. A flag already present is not
            // added again.
            v = specialProcess(v);

            if (v != "")
            {
                found = false;
                foreach(string x in activeVariables) if(x==v) found=true;
                if(!found)
                {
                    activeVariables.Add(v);
                }
            }
        }
        public bool checkForVariable(string v)
        {
            foreach (string x in activeVariables) if (x == v) return true;
            return false;
        }
        public void clearVars()
        {
            activeVariables.Clear();
        }
        public void incrementDay()
        {
            // The day only advances from 9:00 onward; at 8:59 or earlier only the clock resets to
            // 8:00.
            if (hour > 8) currentDay++;
            hour = 8; minute = 0;
 
            //special check
            if (checkForVariable("MooreActive"))
            {
                // With MooreActive set, WilliamsFailed is added after day 2 unless
                // WilliamsFreeAComplete is set, and after day 7 in any case.
                if (currentDay > 2 && !checkForVariable("WilliamsFreeAComplete")) addVariables("WilliamsFailed");
                else if (currentDay > 7) addVariables("WilliamsFailed");
            }
        }
        private string specialProcess(string v)
        {
            if (v == "ResetGame")
            {
                return "";
            }
            else if (v == "MusicAction")
            {
                newMusic = "Bureau2_ActionLoop";
                return "";
            }
            else if (v == "StartGame")
            {
                gameInProgress = true;
                return "";
            }
            else
            {
                // The length check keeps Substring(0, 4) in range. A new LOC: flag first drops the
                // seven listed location flags, so only one of them stays active.
                if (v.Length > 6) 
                {
                    if (v.Substring(0, 4) == "LOC:")
                    {
                        removeVariable("LOC:Kendall"); removeVariable("LOC:FBI"); removeVariable("LOC:Holly");
                        removeVariable("LOC:Jail"); removeVariable("LOC:Clinic"); removeVariable("LOC:Warehouse");
                        removeVariable("LOC:Moore");
                        return v;
                    }
                }   
                return v;
            }
        }
        private Vector2 getHalfOrgin(float x, float y)
        {
            Vector2 zV = Vector2.Zero;

            // Half of each size, as a centre point for drawing.
            zV.X = x * .5f;
            zV.Y = y * .5f;

            return zV;
        }
        public void removeVariable(string v)
        {
            // The break is required: removing from the list inside foreach would make the next
            // loop step throw.
            foreach (string x in activeVariables)
                if (x == v) { activeVariables.Remove(x); break; }
           
        }
        /// <summary>
        /// Only entries with isRequired set count. With isNot false the flag must be present; with
        /// isNot true it must be absent. A question with no entries passes.
        /// </summary>
        public bool checkVariablesForQuestionCondition(QuestionData question)       //scans for pre-requisites
        {
            foreach (VariableData v in question.variableAdded)
            {
                if      (v.isRequired == true && v.isNot == false)          //need - has to be true or false
                {
                    if (!checkForVariable(v.variableName)) return false;
                }
                else if (v.isNot == true && v.isRequired == true)           //not - cannot be true or false
                {
                    if (!checkNotForVariable(v.variableName)) return false;
                }
            }
            return true;
        }
        private bool checkNotForVariable(string s)
        {
            foreach (string x in activeVariables) if (x == s) return false;
            return true;
        }
    }
}
