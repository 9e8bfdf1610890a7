using System;

namespace Bureau.Helpers
{
    /// <summary>
    /// Game1 makes one and calls addData once at start; nothing reads it afterwards. The story flags
    /// themselves live in SaveData.
    /// </summary>
    public class VariableEngine
    {
        public void addData()
        {
        }
    }
}
