/*
 * Feeds GamePadControl hand-built GamePadState values one frame at a time, in the way the game
 * passes them in. The tests check that A, B, X, Y and Start are reported only on the frame a
 * button goes down, that anyDirection follows whatever stick or d-pad direction is held, and that
 * joyBothVector combines the two with up as positive. No harness is needed, because the pad is
 * plain data.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Bureau.Tests
{
    public class GamePadControlTests
    {
        static GamePadState State(Vector2 leftStick, params Buttons[] buttons)
        {
            // Only the left stick and the buttons are set; the right stick and both triggers stay
            // at zero.
            return new GamePadState(leftStick, Vector2.Zero, 0, 0, buttons);
        }

        // As Game1.gamePadEvents feeds it each frame.
        static void Frame(GamePadControl pad, GamePadState state)
        {
            // The state is split into the pieces getCurrentGamePad takes, with 16.7 ms as the
            // frame time.
            pad.getCurrentGamePad(state.Buttons, state.ThumbSticks, state.DPad, PlayerIndex.One, state.Triggers, 16.7);
        }

        [Theory]
        [InlineData(Buttons.A)]
        [InlineData(Buttons.B)]
        [InlineData(Buttons.X)]
        [InlineData(Buttons.Y)]
        [InlineData(Buttons.Start)]
        public void ButtonIsPressedOnlyOnTheFrameItGoesDown(Buttons button)
        {
            GamePadControl pad = new GamePadControl();
            // initiate sees the button already down, so the first frame counts it as held rather
            // than newly pressed.
            pad.initiate(State(Vector2.Zero, button));
            bool[] seen = new bool[5];
            GamePadState[] frames = { State(Vector2.Zero, button), State(Vector2.Zero), State(Vector2.Zero, button), State(Vector2.Zero, button), State(Vector2.Zero) };
            for (int i = 0; i < frames.Length; i++)
            {
                Frame(pad, frames[i]);
                switch (button)
                {
                    case Buttons.A: seen[i] = pad.padAPressed; break;
                    case Buttons.B: seen[i] = pad.padBPressed; break;
                    case Buttons.X: seen[i] = pad.padXPressed; break;
                    case Buttons.Y: seen[i] = pad.padYPressed; break;
                    default: seen[i] = pad.pressStart; break;
                }
            }
            // Held since initiate, released, pressed, still held, released.
            Assert.Equal(new[] { false, false, true, false, false }, seen);
        }

        [Fact]
        public void DirectionIsTheHeldDirectionOfStickOrDPad()
        {
            GamePadControl pad = new GamePadControl();
            pad.initiate(State(Vector2.Zero));
            // A small sideways push of 0.1 under a strong 0.9 up still reads as N.
            Frame(pad, State(new Vector2(0.1f, 0.9f)));
            Assert.Equal(GamePadControl.direction.N, pad.anyDirection);
            // Holding the stick on the next frame keeps N, so the direction is a held value and
            // not a one-frame press.
            Frame(pad, State(new Vector2(0.1f, 0.9f)));
            Assert.Equal(GamePadControl.direction.N, pad.anyDirection);
            // A stick Y of -0.7 is down, so right and down give SE.
            Frame(pad, State(new Vector2(0.7f, -0.7f)));
            Assert.Equal(GamePadControl.direction.SE, pad.anyDirection);
            // Two d-pad buttons held together combine into a diagonal.
            Frame(pad, State(Vector2.Zero, Buttons.DPadDown, Buttons.DPadLeft));
            Assert.Equal(GamePadControl.direction.SW, pad.anyDirection);
            Frame(pad, State(Vector2.Zero, Buttons.DPadLeft));
            Assert.Equal(GamePadControl.direction.W, pad.anyDirection);
            // With nothing held the direction falls back to NotSet.
            Frame(pad, State(Vector2.Zero));
            Assert.Equal(GamePadControl.direction.NotSet, pad.anyDirection);
        }

        [Fact]
        public void JoyBothVectorIsStickWithDPadAndUpIsPositive()
        {
            GamePadControl pad = new GamePadControl();
            pad.initiate(State(Vector2.Zero));
            Frame(pad, State(Vector2.Zero, Buttons.DPadUp));
            // D-pad up gives a Y of +1, the same sign as stick up.
            Assert.Equal(new Vector2(0, 1), pad.joyBothVector);
            Frame(pad, State(new Vector2(0.5f, 0.5f), Buttons.DPadRight));
            // The d-pad's full right gives X 1 in place of the stick's 0.5, while Y keeps the
            // stick's 0.5.
            Assert.Equal(new Vector2(1, 0.5f), pad.joyBothVector);
        }
    }
}
