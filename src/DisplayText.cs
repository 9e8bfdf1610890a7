using System.Diagnostics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Bureau
{
    /// <summary>
    /// One block of screen text, wrapped to a width in pixels. A typed-out text (addTextRaw) is
    /// revealed by clock time from the first getText call, so drawing it twice a frame (text and
    /// shadow) shows the same part both times, and a block held back behind another starts
    /// typing when it is first drawn. The story's typewriter (addTextRawForBuilder) shows one
    /// more letter on each advanceDisplayBuilderText call. An empty text counts as finished.
    /// </summary>
    public class DisplayText
    {
        public enum GroupTextType { TextBoxSpecial }

        public Vector2 position;
        public Color color = Color.White;
        public SpriteFont myFont;
        public bool isDisplayed = true;
        public int id = 0;
        public bool isFinishedDrawing = true;
        /// <summary>
        /// Number of lines of the wrapped text, 0 for an empty text.
        /// </summary>
        public int returnLines = 0;

        const double letterMilliseconds = 1000.0 / 60;
        static CoreDisplayElements textWrapper = new CoreDisplayElements();
        string text = "";
        int wrapWidth;
        bool typeOut = false;
        Stopwatch typeClock = new Stopwatch();
        int builderLetters = 0;

        public void addTextRaw(GroupTextType type, string newText, Color newColor, Vector2 newPosition, bool isTypeOut, SpriteFont font, int width)
        {
            color = newColor;
            position = newPosition;
            myFont = font;
            wrapWidth = width;
            typeOut = isTypeOut;
            typeClock.Reset();
            setText(newText);
            isFinishedDrawing = !typeOut | text.Length == 0;
        }

        /// <summary>
        /// Changes the words but not the typing clock, so a text replaced every few frames does
        /// not start typing again.
        /// </summary>
        public void updateText(string newText)
        {
            setText(newText);
        }

        public string getText()
        {
            if (!typeOut)
                return text;
            typeClock.Start();
            int letters = (int)(typeClock.Elapsed.TotalMilliseconds / letterMilliseconds);
            isFinishedDrawing = letters >= text.Length;
            if (isFinishedDrawing)
                return text;
            return text.Substring(0, letters);
        }

        public void addTextRawForBuilder(string newText, SpriteFont font, int maxWidth)
        {
            myFont = font;
            wrapWidth = maxWidth;
            setText(newText);
            builderLetters = 0;
            isFinishedDrawing = text.Length == 0;
        }

        public void advanceDisplayBuilderText()
        {
            if (builderLetters < text.Length)
                builderLetters++;
            isFinishedDrawing = builderLetters >= text.Length;
        }

        public string getDisplayBuilderText()
        {
            return text.Substring(0, builderLetters);
        }

        private void setText(string newText)
        {
            text = textWrapper.parseText(newText, myFont, wrapWidth);
            returnLines = text.Length == 0 ? 0 : text.Split('\n').Length;
        }
    }
}
