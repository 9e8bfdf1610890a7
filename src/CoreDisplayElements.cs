using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;
using Bureau.Helpers;

namespace Bureau
{
    /// <summary>
    /// The fonts, sheets and sprite rectangles that Game1 loads once and shares with every screen.
    /// </summary>
    public class CoreDisplayElements
    {
        public SpriteFont myPDAFontHeader;
        public SpriteFont myPDAFontRegular;
        public SpriteFont MainFontRegular;
        public List<TextureData> myCurrentTextures = new List<TextureData>();
        public SpriteRectableDisplayManager spriteRDM;

        /// <summary>
        /// The loaded sheet with this name, or null when no sheet has it.
        /// </summary>
        public Texture2D getTexture(string textureName)
        {
            foreach (TextureData t in myCurrentTextures)
            {
                if (t.textureName == textureName)
                    return t.texture;
            }
            return null;
        }

        /// <summary>
        /// Word wrap: a line break goes in before a word that would take the line past
        /// maxWidth pixels in this font. Line breaks already in the text are kept. A word wider
        /// than maxWidth is left whole on a line of its own.
        /// </summary>
        public string parseText(string text, SpriteFont font, int maxWidth)
        {
            string result = "";
            string[] paragraphs = text.Split('\n');
            for (int p = 0; p < paragraphs.Length; p++)
            {
                if (p > 0) result += "\n";
                string line = null;
                foreach (string word in paragraphs[p].Split(' '))
                {
                    if (line == null)
                        line = word;
                    else if (font.MeasureString(line + " " + word).X > maxWidth)
                    {
                        result += line + "\n";
                        line = word;
                    }
                    else
                        line += " " + word;
                }
                result += line;
            }
            return result;
        }
    }
}
