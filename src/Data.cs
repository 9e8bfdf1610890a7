/*
 * Plain data holders with public fields and defaults but no logic: one pairs a texture with a
 * two-dimensional alpha flag grid and load-state flags, the other pairs a rectangle with a
 * collision kind and text or id references.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Storage;
using System.Xml.Serialization;

namespace Bureau
{
    public class TextureData
    {
        public Texture2D texture;
        /// <summary>
        /// Stays null until a caller assigns it, since nothing here allocates the grid.
        /// </summary>
        public bool[,] containsAlpha;

        public string textureName = "";

        public bool isCompressed = false;
        public bool textureLoaded = false;

        /// <summary>
        /// No code here sets these flags, so callers must keep them consistent with the array.
        /// </summary>
        public bool shouldLoadArray = false;
        public bool hasArrayBeenLoaded = false;
    }
    
    public class RectangleActionData
    {
        public Rectangle rect = new Rectangle(0, 0, 0, 0);
        public RectCollisionType collisionType = RectCollisionType.Action;

        public enum RectCollisionType
        {
            Action,
            Up,
            Left,
            Right,
            Down,
            Spin,
            Info
        }

        public string id = "";

        public int nextRefId = -1;
        public string chapterRef = "NA";
        public string SFXString = "";
        public string displayText = "";
    }
}
