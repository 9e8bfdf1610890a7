using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace Bureau.Tests
{
    /// <summary>
    /// A real Game1 in a window (run the tests under Xvfb, with ALSOFT_DRIVERS=null where there is no sound card), stepped frame by frame through the platform's own
    /// loop step, with keys typed into SDL's event queue as a player types them on the keyboard pad.
    /// </summary>
    public sealed class GameHarness : IDisposable
    {
        public readonly Game1 Game;
        public readonly string SaveDir;
        readonly object platform;
        readonly MethodInfo platformStep;

        public GameHarness()
        {
            SaveDir = Path.Combine(Path.GetTempPath(), "bureau-test-" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("BUREAU_SAVE_DIR", SaveDir);
            Game = new Game1();
            platform = typeof(Game).GetField("Platform", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Game);
            platformStep = platform.GetType().GetMethod("SdlRunLoop", BindingFlags.NonPublic | BindingFlags.Instance);
            Game.RunOneFrame();
        }

        /// <summary>Runs the given number of frames (events, Update, Draw), each about 1/60 s.</summary>
        public void Step(int frames = 1)
        {
            for (int i = 0; i < frames; i++)
            {
                platformStep.Invoke(platform, null);
                Game.Tick();
            }
        }

        /// <summary>Steps until the condition holds; fails after the given number of frames.</summary>
        public void StepUntil(Func<bool> condition, int maxFrames = 1200)
        {
            for (int i = 0; i < maxFrames; i++)
            {
                if (condition())
                    return;
                Step();
            }
            throw new TimeoutException("condition not reached in " + maxFrames + " frames");
        }

        /// <summary>Presses a key for a few frames, then lets it go for a few frames.</summary>
        public void Press(Keys key, int holdFrames = 3)
        {
            Key(key, true);
            Step(holdFrames);
            Key(key, false);
            Step(3);
        }

        public void Key(Keys key, bool down)
        {
            int scancode, sym;
            switch (key)
            {
                case Keys.Enter: scancode = 40; sym = 13; break;
                case Keys.Escape: scancode = 41; sym = 27; break;
                case Keys.Back: scancode = 42; sym = 8; break;
                case Keys.Space: scancode = 44; sym = 32; break;
                case Keys.Right: scancode = 79; sym = 79 | (1 << 30); break;
                case Keys.Left: scancode = 80; sym = 80 | (1 << 30); break;
                case Keys.Down: scancode = 81; sym = 81 | (1 << 30); break;
                case Keys.Up: scancode = 82; sym = 82 | (1 << 30); break;
                default:
                    if (key < Keys.A || key > Keys.Z)
                        throw new ArgumentException("no key map for " + key);
                    scancode = 4 + (key - Keys.A); sym = 'a' + (key - Keys.A); break;
            }
            byte[] ev = new byte[56];
            BitConverter.GetBytes(down ? 0x300 : 0x301).CopyTo(ev, 0);
            ev[12] = (byte)(down ? 1 : 0);
            BitConverter.GetBytes(scancode).CopyTo(ev, 16);
            BitConverter.GetBytes(sym).CopyTo(ev, 20);
            if (SDL_PushEvent(ev) < 0)
                throw new InvalidOperationException("SDL_PushEvent failed");
        }

        [DllImport("libSDL2-2.0.so.0", CallingConvention = CallingConvention.Cdecl)]
        static extern int SDL_PushEvent(byte[] ev);

        /// <summary>A private field of Game1 (or of another object), as the game holds it.</summary>
        public T Get<T>(string field, object owner = null)
        {
            owner = owner ?? Game;
            return (T)Find(owner.GetType(), field).GetValue(owner);
        }

        public void Set(string field, object value, object owner = null)
        {
            owner = owner ?? Game;
            Find(owner.GetType(), field).SetValue(owner, value);
        }

        static FieldInfo Find(Type type, string field)
        {
            for (Type t = type; t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(field, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
                if (f != null)
                    return f;
            }
            throw new MissingFieldException(type.Name, field);
        }

        public void Dispose()
        {
            Game.Dispose();
            // Disposing a game shuts MonoGame's audio down for the process; let the next game start it again.
            typeof(Microsoft.Xna.Framework.Audio.SoundEffect).GetField("_systemState", BindingFlags.NonPublic | BindingFlags.Static)
                .SetValue(null, 0);
            try { Directory.Delete(SaveDir, true); } catch (IOException) { }
        }
    }
}
