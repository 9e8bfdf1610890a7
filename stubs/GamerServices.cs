// Stand-in for XNA's Xbox LIVE gamer services (Microsoft.Xna.Framework.GamerServices), which MonoGame lacks:
// every connected pad has a signed-in local profile; message boxes are SDL2 message boxes; the billing answers
// "trial" and no purchase or sign-in ever completes here. Only a test's own call sets Guide.IsTrialMode to false.
using System;
using System.Collections.Generic;
using System.Threading;
using Bureau.Stubs;
using Microsoft.Xna.Framework.Input;

namespace Microsoft.Xna.Framework.GamerServices
{
    public enum MessageBoxIcon
    {
        None
    }

    public class GamerServicesComponent : GameComponent
    {
        public GamerServicesComponent(Game game)
            : base(game)
        {
            game.Components.Add(new KeyboardGamePad(game));
        }

        // Runs the callback of a closed message box on the game thread.
        public override void Update(GameTime gameTime)
        {
            StandInAsyncResult box = Guide.openBox;
            if (box != null && box.IsCompleted)
            {
                Guide.openBox = null;
                if (box.callback != null) box.callback(box);
            }
        }
    }

    public static class Guide
    {
        internal static StandInAsyncResult openBox;

        // Unpaid until a test says otherwise (the setter is internal: only the tests see it).
        public static bool IsTrialMode { get; internal set; } = true;

        // A box is visible from BeginShowMessageBox until its callback has run.
        public static bool IsVisible
        {
            get { return openBox != null; }
        }

        public static IAsyncResult BeginShowMessageBox(PlayerIndex player, string title, string text, IEnumerable<string> buttons,
            int focusButton, MessageBoxIcon icon, AsyncCallback callback, object state)
        {
            StandInAsyncResult box = new StandInAsyncResult(null, callback, state);
            List<string> names = new List<string>(buttons);
            openBox = box;
            Thread thread = new Thread(() =>
            {
                int chosen = SdlNative.ShowMessageBox(title, text, names, focusButton);
                if (chosen >= 0) box.value = chosen;
                box.Complete();
            });
            thread.IsBackground = true;
            thread.Start();
            return box;
        }

        // The chosen button's index, or null when the box was closed without one.
        public static int? EndShowMessageBox(IAsyncResult result)
        {
            result.AsyncWaitHandle.WaitOne();
            return ((StandInAsyncResult)result).value as int?;
        }

        public static void ShowSignIn(int paneCount, bool onlineOnly)
        {
        }

        public static void ShowMarketplace(PlayerIndex player)
        {
        }
    }

    public abstract class Gamer
    {
        static readonly SignedInGamerCollection signedInGamers = new SignedInGamerCollection();

        public static SignedInGamerCollection SignedInGamers
        {
            get { return signedInGamers; }
        }
    }

    public class SignedInGamerCollection
    {
        readonly SignedInGamer[] gamers = { new SignedInGamer(), new SignedInGamer(), new SignedInGamer(), new SignedInGamer() };

        // A local profile is signed in on every connected pad.
        public SignedInGamer this[PlayerIndex index]
        {
            get { return GamePad.GetState(index).IsConnected ? gamers[(int)index] : null; }
        }
    }

    public class SignedInGamer : Gamer
    {
        readonly GamerPrivileges privileges = new GamerPrivileges();

        public GamerPrivileges Privileges
        {
            get { return privileges; }
        }
    }

    public class GamerPrivileges
    {
        public bool AllowPurchaseContent
        {
            get { return true; }
        }
    }
}
