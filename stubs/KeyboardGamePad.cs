// Stand-in for the Xbox 360 game pad: an SDL2 virtual game controller, which MonoGame's own GamePad reads as a
// connected pad (pad One when no real pad is plugged in), set every frame from the keyboard of the game window.
// Keys: arrows = left stick, Enter = A, Escape = B, X = X, Y = Y, Space = Start, Backspace = Back,
// Q / E = left / right shoulder, Z / C = left / right trigger.
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace Bureau.Stubs
{
    internal class KeyboardGamePad : GameComponent
    {
        IntPtr joystick;

        // Attached while the Game's SDL is up; MonoGame opens it as a game controller on the device-added event.
        public KeyboardGamePad(Game game)
            : base(game)
        {
            int deviceIndex = SdlNative.SDL_JoystickAttachVirtual(SdlNative.JoystickTypeGameController, 6, 15, 0);
            joystick = SdlNative.SDL_JoystickOpen(deviceIndex);
            Update(null); // the triggers rest at the axis minimum from the start
        }

        public override void Update(GameTime gameTime)
        {
            KeyboardState keys = Keyboard.GetState();
            // SDL game controller button numbers: A, B, X, Y, Back, Guide, Start, sticks, then the shoulders.
            Button(0, keys.IsKeyDown(Keys.Enter));
            Button(1, keys.IsKeyDown(Keys.Escape));
            Button(2, keys.IsKeyDown(Keys.X));
            Button(3, keys.IsKeyDown(Keys.Y));
            Button(4, keys.IsKeyDown(Keys.Back));
            Button(6, keys.IsKeyDown(Keys.Space));
            Button(9, keys.IsKeyDown(Keys.Q));
            Button(10, keys.IsKeyDown(Keys.E));
            // SDL's stick Y points down (MonoGame turns it over); a trigger rests at the axis minimum.
            Axis(0, keys.IsKeyDown(Keys.Left), keys.IsKeyDown(Keys.Right));
            Axis(1, keys.IsKeyDown(Keys.Up), keys.IsKeyDown(Keys.Down));
            Axis(4, true, keys.IsKeyDown(Keys.Z));
            Axis(5, true, keys.IsKeyDown(Keys.C));
        }

        void Button(int button, bool down)
        {
            SdlNative.SDL_JoystickSetVirtualButton(joystick, button, (byte)(down ? 1 : 0));
        }

        void Axis(int axis, bool low, bool high)
        {
            SdlNative.SDL_JoystickSetVirtualAxis(joystick, axis, high ? short.MaxValue : low ? short.MinValue : (short)0);
        }
    }
}
