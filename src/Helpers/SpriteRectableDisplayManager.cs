using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace Bureau.Helpers
{
    /// <summary>
    /// Source rectangles of every sheet, as Game1.addNewSpriteSplitter groups them: sprite base
    /// name, then frame number (0 for a sprite without a number).
    /// </summary>
    public class SpriteRectableDisplayManager
    {
        Dictionary<string, Dictionary<string, Dictionary<int, Rectangle>>> spriteData = new Dictionary<string, Dictionary<string, Dictionary<int, Rectangle>>>();

        public void addSpriteData(string textureName, Dictionary<string, Dictionary<int, Rectangle>> sprites)
        {
            spriteData.Add(textureName, sprites);
        }

        /// <summary>
        /// Returns a copy, so a caller may change it without touching the table.
        /// </summary>
        public Rectangle getSpriteRectangle(string textureName, string baseImageName, int frame)
        {
            return spriteData[textureName][baseImageName][frame];
        }
    }
}
