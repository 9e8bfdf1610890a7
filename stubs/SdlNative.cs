// Stand-in helper: the few SDL2 calls the stand-ins make (message box for the Guide, virtual joystick for the
// game pad), in the SDL2 library that MonoGame DesktopGL already loads (libSDL2-2.0.so.0 on Linux).
using System;
using System.Runtime.InteropServices;

namespace Bureau.Stubs
{
    internal static class SdlNative
    {
        const string Lib = "libSDL2-2.0.so.0";

        public const int JoystickTypeGameController = 1;

        [StructLayout(LayoutKind.Sequential)]
        public struct MessageBoxButtonData
        {
            public uint flags;
            public int buttonid;
            public IntPtr text;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct MessageBoxData
        {
            public uint flags;
            public IntPtr window;
            public IntPtr title;
            public IntPtr message;
            public int numbuttons;
            public IntPtr buttons;
            public IntPtr colorScheme;
        }

        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)]
        public static extern int SDL_ShowMessageBox(ref MessageBoxData messageboxdata, out int buttonid);

        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)]
        public static extern int SDL_JoystickAttachVirtual(int type, int naxes, int nbuttons, int nhats);

        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr SDL_JoystickOpen(int deviceIndex);

        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)]
        public static extern int SDL_JoystickSetVirtualAxis(IntPtr joystick, int axis, short value);

        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)]
        public static extern int SDL_JoystickSetVirtualButton(IntPtr joystick, int button, byte value);
    }
}
