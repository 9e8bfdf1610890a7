/*
 * Registers one frame table under two sheet names and checks that getSpriteRectangle returns the
 * rectangle kept for a given sheet, sprite name and frame number.
 */
using System.Collections.Generic;
using Bureau.Helpers;
using Microsoft.Xna.Framework;
using Xunit;

namespace Bureau.Tests
{
    public class SpriteRectableDisplayManagerTests
    {
        [Fact]
        public void FrameOfASpriteGivesItsRectangle()
        {
            // The shape Game1.addNewSpriteSplitter makes of "Disk_00000", "Disk_00001" and "Bg".
            Dictionary<string, Dictionary<int, Rectangle>> table = new Dictionary<string, Dictionary<int, Rectangle>>();
            table.Add("Disk", new Dictionary<int, Rectangle> { { 0, new Rectangle(0, 0, 64, 64) }, { 1, new Rectangle(64, 0, 64, 64) } });
            table.Add("Bg", new Dictionary<int, Rectangle> { { 0, new Rectangle(0, 64, 1280, 720) } });
            SpriteRectableDisplayManager spriteRDM = new SpriteRectableDisplayManager();
            spriteRDM.addSpriteData("sheetA", table);
            spriteRDM.addSpriteData("sheetB", table);

            // Frame 1 of Disk is the second 64-pixel cell, which starts at X 64.
            Assert.Equal(new Rectangle(64, 0, 64, 64), spriteRDM.getSpriteRectangle("sheetA", "Disk", 1));
            Assert.Equal(new Rectangle(0, 0, 64, 64), spriteRDM.getSpriteRectangle("sheetB", "Disk", 0));
            Assert.Equal(new Rectangle(0, 64, 1280, 720), spriteRDM.getSpriteRectangle("sheetA", "Bg", 0));
        }
    }
}
