using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace Bureau
{
    /// <summary>
    /// The pad as the game reads it, filled once a frame by Game1.gamePadEvents. The A, B, X, Y
    /// and Start flags are true only on the frame the button goes down. The shoulder, the
    /// triggers and the direction are what is held now; callers do their own repeat timing.
    /// </summary>
    public class GamePadControl
    {
        public enum direction { NotSet, N, NE, E, SE, S, SW, W, NW }

        public bool padAPressed = false;
        public bool padBPressed = false;
        public bool padXPressed = false;
        public bool padYPressed = false;
        public bool pressStart = false;
        public bool shoulderPadLeft = false;
        public float leftTrigger = 0;
        public float rightTrigger = 0;
        /// <summary>
        /// Left stick with the D-pad added, each axis kept within -1..1. Y is positive up.
        /// </summary>
        public Vector2 joyBothVector = Vector2.Zero;
        public direction anyDirection = direction.NotSet;

        /// <summary>
        /// Game1 calls SetVibration with these only when vibrate changes.
        /// </summary>
        public bool vibrate = false;
        public float vibrateA = 0;
        public float vibrateB = 0;
        public PlayerIndex myPlayer = PlayerIndex.One;

        GamePadButtons lastButtons;

        /// <summary>
        /// Takes the buttons already down as the starting state, so a button held at start is
        /// not a press.
        /// </summary>
        public void initiate(GamePadState state)
        {
            lastButtons = state.Buttons;
        }

        public void getCurrentGamePad(GamePadButtons buttons, GamePadThumbSticks thumbSticks, GamePadDPad dPad, PlayerIndex player, GamePadTriggers triggers, double elapsedTime)
        {
            myPlayer = player;
            padAPressed = buttons.A == ButtonState.Pressed & lastButtons.A == ButtonState.Released;
            padBPressed = buttons.B == ButtonState.Pressed & lastButtons.B == ButtonState.Released;
            padXPressed = buttons.X == ButtonState.Pressed & lastButtons.X == ButtonState.Released;
            padYPressed = buttons.Y == ButtonState.Pressed & lastButtons.Y == ButtonState.Released;
            pressStart = buttons.Start == ButtonState.Pressed & lastButtons.Start == ButtonState.Released;
            lastButtons = buttons;
            shoulderPadLeft = buttons.LeftShoulder == ButtonState.Pressed;
            leftTrigger = triggers.Left;
            rightTrigger = triggers.Right;

            Vector2 dPadVector = Vector2.Zero;
            if (dPad.Up == ButtonState.Pressed) dPadVector.Y += 1;
            if (dPad.Down == ButtonState.Pressed) dPadVector.Y -= 1;
            if (dPad.Right == ButtonState.Pressed) dPadVector.X += 1;
            if (dPad.Left == ButtonState.Pressed) dPadVector.X -= 1;
            joyBothVector = Vector2.Clamp(thumbSticks.Left + dPadVector, -Vector2.One, Vector2.One);

            // An axis counts once it is past half way, so a stick pushed a little off straight
            // up still reads N.
            bool up = joyBothVector.Y > 0.5f;
            bool down = joyBothVector.Y < -0.5f;
            bool right = joyBothVector.X > 0.5f;
            bool left = joyBothVector.X < -0.5f;
            if (up & right) anyDirection = direction.NE;
            else if (up & left) anyDirection = direction.NW;
            else if (down & right) anyDirection = direction.SE;
            else if (down & left) anyDirection = direction.SW;
            else if (up) anyDirection = direction.N;
            else if (down) anyDirection = direction.S;
            else if (right) anyDirection = direction.E;
            else if (left) anyDirection = direction.W;
            else anyDirection = direction.NotSet;
        }

        public void turnOnVibrate()
        {
            vibrate = true;
            vibrateA = 0.5f;
            vibrateB = 0.5f;
        }

        public void turnOffVibrate()
        {
            vibrate = false;
            vibrateA = 0;
            vibrateB = 0;
        }
    }
}
