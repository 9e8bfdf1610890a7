using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Bureau.Helpers
{
    /// <summary>
    /// The save header (saveHeader.sav): the options and the list of used save slots. Game1
    /// serialises it; this class does no file work itself.
    /// </summary>
    public class SaveDataMaster
    {
        /// <summary>
        /// The slot Game1 writes next; -1 means there is nothing to write.
        /// </summary>
        public int lastSavedId = -1;
        public bool vibrationOn = true;
        public bool fastTextSkip = false;
        public bool skipAnimation = false;
        public List<saveDataShell> saveList = new List<saveDataShell>();

        public class saveDataShell
        {
            public int id;
            /// <summary>
            /// UTC; shown with ToLocalTime.
            /// </summary>
            public DateTime saveDateTime;
        }

        /// <summary>
        /// Records a save in the slot: the slot becomes lastSavedId, and its entry in saveList is
        /// added or given the current time.
        /// </summary>
        public void saveData(int slot)
        {
            lastSavedId = slot;
            foreach (saveDataShell myShell in saveList)
            {
                if (myShell.id == slot)
                {
                    myShell.saveDateTime = DateTime.UtcNow;
                    return;
                }
            }
            saveDataShell newShell = new saveDataShell();
            newShell.id = slot;
            newShell.saveDateTime = DateTime.UtcNow;
            saveList.Add(newShell);
        }
    }
}
