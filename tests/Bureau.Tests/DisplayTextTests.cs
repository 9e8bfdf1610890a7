/*
 * Checks DisplayText with the game's real fonts, taken from the harness. addTextRaw must wrap the
 * text to a pixel width and either show it whole at once or reveal it by the clock when typed. The
 * builder text must match CoreDisplayElements.parseText's wrapping and grow by one letter for each
 * advance call.
 */
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Xunit;

namespace Bureau.Tests
{
    public class DisplayTextTests : IClassFixture<GameHarness>
    {
        readonly SpriteFont regularFont;
        readonly SpriteFont mainFont;

        public DisplayTextTests(GameHarness harness)
        {
            // Both fonts are the game's own loaded fields, read by name, so measured widths match
            // what the game draws.
            regularFont = harness.Get<SpriteFont>("myPDAFontRegular");
            mainFont = harness.Get<SpriteFont>("MainFontRegular");
        }

        [Fact]
        public void TextIsWrappedAtTheWidthAndShownWholeAtOnce()
        {
            string raw = "You can do some research on current events in teaching.  With the right details, Holly might open up to me and tell us where she was that night.\n\nIt will take 2-hours to research this item.";
            DisplayText dt = new DisplayText();
            // The false argument asks for no typing effect, and 700 is the pixel width that every
            // line is later measured against.
            dt.addTextRaw(DisplayText.GroupTextType.TextBoxSpecial, raw, Color.White, new Vector2(250, 400), false, regularFont, 700);

            Assert.True(dt.isFinishedDrawing);
            string shown = dt.getText();
            // Turning newlines into spaces on both sides shows that wrapping only changed spaces
            // into line breaks and kept the existing ones, adding or dropping no other character.
            Assert.Equal(raw.Replace('\n', ' '), shown.Replace('\n', ' '));
            Assert.Contains("\n\n", shown);
            string[] lines = shown.Split('\n');
            Assert.True(lines.Length >= 5);
            for (int i = 0; i < lines.Length; i++)
            {
                // The message argument prints the offending line if it is wider than 700 pixels.
                Assert.True(regularFont.MeasureString(lines[i]).X <= 700, lines[i]);
                // A line ends early only at a break that was in the text.
                if (lines[i] != "" && i + 1 < lines.Length && lines[i + 1] != "")
                    Assert.True(regularFont.MeasureString(lines[i] + " " + lines[i + 1].Split(' ')[0]).X > 700, lines[i]);
            }
        }

        [Fact]
        public void TypedTextIsRevealedByTimeNotByCalls()
        {
            string raw = "Submitting...4471-22 to the central office";
            DisplayText dt = new DisplayText();
            // The true argument turns on typing, so the text starts out unfinished.
            dt.addTextRaw(DisplayText.GroupTextType.TextBoxSpecial, raw, Color.White, new Vector2(515, 170), true, regularFont, 700);
            Assert.False(dt.isFinishedDrawing);

            string shown = "";
            // A hundred calls in quick succession must not reveal the whole text, which shows that
            // calling getText does not advance the reveal.
            for (int i = 0; i < 100; i++)
                shown = dt.getText();
            Assert.True(shown.Length < raw.Length);
            Assert.StartsWith(shown, raw);
            Assert.False(dt.isFinishedDrawing);

            // The text is 42 letters, so this waits 42 * 1000 / 60 = 700 ms plus a 300 ms margin,
            // enough for a reveal of 60 letters a second.
            Thread.Sleep(raw.Length * 1000 / 60 + 300);
            Assert.Equal(raw, dt.getText());
            Assert.True(dt.isFinishedDrawing);

            // A text replaced later does not start typing again.
            dt.updateText("Complete");
            Assert.Equal("Complete", dt.getText());
        }

        [Fact]
        public void BuilderTextTypesOneLetterPerAdvance()
        {
            string raw = "The phone rings twice before a tired voice answers. It is the night clerk at the motel, and he does not sound happy to hear from the Bureau again so soon.";
            DisplayText dt = new DisplayText();
            dt.addTextRawForBuilder(raw, mainFont, 800);
            // parseText wraps the same text at the same 800 pixels and serves as the expected
            // result.
            string wrapped = new CoreDisplayElements().parseText(raw, mainFont, 800);
            Assert.True(dt.returnLines > 1);
            Assert.Equal(wrapped.Split('\n').Length, dt.returnLines);
            // Nothing is shown until the first advance.
            Assert.Equal("", dt.getDisplayBuilderText());

            for (int i = 0; i < 5; i++)
                dt.advanceDisplayBuilderText();
            // Five advances show exactly the first five characters of the wrapped text, newlines
            // counted as characters.
            Assert.Equal(wrapped.Substring(0, 5), dt.getDisplayBuilderText());
            Assert.False(dt.isFinishedDrawing);

            // Starting at 5, this brings the total number of advances to the wrapped length, so
            // the last call shows the final character.
            for (int i = 5; i < wrapped.Length; i++)
                dt.advanceDisplayBuilderText();
            Assert.Equal(wrapped, dt.getDisplayBuilderText());
            Assert.True(dt.isFinishedDrawing);

            // Empty text is finished at once and has no lines.
            dt.addTextRawForBuilder("", mainFont, 800);
            Assert.True(dt.isFinishedDrawing);
            Assert.Equal(0, dt.returnLines);
        }
    }
}
