// Stand-in helper: the few SDL2 calls the stand-ins make (message box for the Guide, virtual joystick for the
// game pad), in the SDL2 library that MonoGame DesktopGL already loads (libSDL2-2.0.so.0 on Linux).
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Bureau.Stubs
{
    internal static class SdlNative
    {
        const string Lib = "libSDL2-2.0.so.0";

        public const int JoystickTypeGameController = 1;

        [StructLayout(LayoutKind.Sequential)]
        struct MessageBoxButtonData
        {
            public uint flags;
            public int buttonid;
            public IntPtr text;
        }

        [StructLayout(LayoutKind.Sequential)]
        struct MessageBoxData
        {
            public uint flags;
            public IntPtr window;
            public IntPtr title;
            public IntPtr message;
            public int numbuttons;
            public IntPtr buttons;
            public IntPtr colorScheme;
        }

        // Shows a box (blocking this thread) and gives the index of the button picked, or -1.
        public static int ShowMessageBox(string title, string text, List<string> buttons, int focusButton)
        {
            MessageBoxButtonData[] buttonData = new MessageBoxButtonData[buttons.Count];
            for (int i = 0; i < buttons.Count; i++)
            {
                buttonData[i].flags = (uint)(i == focusButton ? 1 : 0); // Enter picks it
                buttonData[i].buttonid = i;
                buttonData[i].text = Marshal.StringToCoTaskMemUTF8(buttons[i]);
            }
            GCHandle pinned = GCHandle.Alloc(buttonData, GCHandleType.Pinned);
            MessageBoxData data = new MessageBoxData();
            data.flags = 0x80; // buttons left to right
            data.title = Marshal.StringToCoTaskMemUTF8(title);
            data.message = Marshal.StringToCoTaskMemUTF8(text);
            data.numbuttons = buttons.Count;
            data.buttons = pinned.AddrOfPinnedObject();
            int chosen;
            // A nonzero return means SDL_ShowMessageBox failed, and it is turned into -1. That is
            // the same value as a box closed without any button, so a caller gets -1 in both
            // cases.
            if (SDL_ShowMessageBox(ref data, out chosen) != 0) chosen = -1;
            pinned.Free();
            Marshal.FreeCoTaskMem(data.title);
            Marshal.FreeCoTaskMem(data.message);
            foreach (MessageBoxButtonData button in buttonData) Marshal.FreeCoTaskMem(button.text);
            return chosen;
        }

        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)]
        static extern int SDL_ShowMessageBox(ref MessageBoxData messageboxdata, out int buttonid);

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
