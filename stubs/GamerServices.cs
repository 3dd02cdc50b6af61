// Stand-in for the Xbox 360 gamer services of XNA 3.1 (Microsoft.Xna.Framework.GamerServices): sign-in,
// the Guide's message boxes, text entry and storage selector, and the marketplace. These machines have none
// of them. Message boxes and text entry are printed on standard output and answered by one line on standard
// input, read on another thread (end of input = cancelled). Every callback runs from
// GamerServicesComponent.Update on the game's thread, after IsVisible has gone false. The game always runs
// as the unpaid trial; no profile is signed in to Live or may purchase, and the marketplace does nothing.
using System;
using System.Collections.Generic;
using System.Threading;
using Microsoft.Xna.Framework.Storage;

namespace Microsoft.Xna.Framework.GamerServices
{
    public enum MessageBoxIcon
    {
        Alert,
        Error
    }

    /// <summary>
    /// Runs the Guide's finished callbacks on the game's thread.
    /// </summary>
    public class GamerServicesComponent : GameComponent
    {
        public GamerServicesComponent(Game game)
            : base(game)
        {
        }

        public override void Update(GameTime gameTime)
        {
            Guide.RunCallbacks();
            base.Update(gameTime);
        }
    }

    public class GamerPrivileges
    {
        public bool AllowPurchaseContent = false;
    }

    public class SignedOutEventArgs : EventArgs
    {
        public SignedInGamer Gamer;
    }

    public class Gamer
    {
        public string Gamertag;

        public static readonly SignedInGamerCollection SignedInGamers = new SignedInGamerCollection();
    }

    public class SignedInGamer : Gamer
    {
        public PlayerIndex PlayerIndex;
        public GamerPrivileges Privileges = new GamerPrivileges();
        public bool IsSignedInToLive = false;

        public static event EventHandler<SignedOutEventArgs> SignedOut;
    }

    public class SignedInGamerCollection : List<SignedInGamer>
    {
        public SignedInGamer this[PlayerIndex index]
        {
            get { return Find(g => g.PlayerIndex == index); }
        }
    }

    public static class Guide
    {
        /// <summary>
        /// The unpaid trial. Only a test's own call (the tests see internals) makes it the full game.
        /// </summary>
        internal static bool isTrialMode = true;
        private static volatile bool isVisible = false;
        private static readonly Queue<GuideResult> finished = new Queue<GuideResult>();

        public static bool IsTrialMode { get { return isTrialMode; } }
        public static bool IsVisible { get { return isVisible; } }

        private class GuideResult : IAsyncResult
        {
            public AsyncCallback callback;
            public object value;
            public object AsyncState { get; set; }
            public bool IsCompleted { get; set; }
            public bool CompletedSynchronously { get { return false; } }
            public WaitHandle AsyncWaitHandle { get { return null; } }
        }

        internal static void RunCallbacks()
        {
            while (true)
            {
                GuideResult result;
                lock (finished)
                {
                    if (finished.Count == 0)
                        return;
                    result = finished.Dequeue();
                }
                result.callback(result);
            }
        }

        private static void Finish(GuideResult result, object value)
        {
            result.value = value;
            result.IsCompleted = true;
            if (result.callback != null)
            {
                lock (finished)
                    finished.Enqueue(result);
            }
        }

        /// <summary>
        /// Prints the question and answers it with a line of standard input on another thread.
        /// </summary>
        private static IAsyncResult Ask(string question, Func<string, object> answer, AsyncCallback callback, object state)
        {
            GuideResult result = new GuideResult { callback = callback, AsyncState = state };
            isVisible = true;
            Console.WriteLine(question);
            Thread reader = new Thread(() =>
            {
                object value = answer(Console.In.ReadLine());
                isVisible = false;
                Finish(result, value);
            });
            reader.IsBackground = true;
            reader.Start();
            return result;
        }

        public static IAsyncResult BeginShowMessageBox(string title, string text, IEnumerable<string> buttons, int focusButton,
            MessageBoxIcon icon, AsyncCallback callback, object state)
        {
            return BeginShowMessageBox(PlayerIndex.One, title, text, buttons, focusButton, icon, callback, state);
        }

        public static IAsyncResult BeginShowMessageBox(PlayerIndex player, string title, string text, IEnumerable<string> buttons,
            int focusButton, MessageBoxIcon icon, AsyncCallback callback, object state)
        {
            string question = "[" + icon + "] " + title + "\n" + text;
            int count = 0;
            foreach (string button in buttons)
                question += "\n  " + count++ + ": " + button;
            question += "\nButton number (empty = " + focusButton + "):";
            return Ask(question, line =>
            {
                int button;
                if (line == null)
                    return null;
                if (line.Trim() == "")
                    return (int?)focusButton;
                if (int.TryParse(line.Trim(), out button) && button >= 0 && button < count)
                    return (int?)button;
                return null;
            }, callback, state);
        }

        public static int? EndShowMessageBox(IAsyncResult result)
        {
            return (int?)((GuideResult)result).value;
        }

        public static IAsyncResult BeginShowKeyboardInput(PlayerIndex player, string title, string description, string defaultText,
            AsyncCallback callback, object state)
        {
            return Ask(title + "\n" + description + "\nText:", line => line, callback, state);
        }

        public static string EndShowKeyboardInput(IAsyncResult result)
        {
            return (string)((GuideResult)result).value;
        }

        /// <summary>
        /// Picks the machine's one storage device without asking: the result is complete at once,
        /// the callback runs at the next update.
        /// </summary>
        public static IAsyncResult BeginShowStorageDeviceSelector(AsyncCallback callback, object state)
        {
            GuideResult result = new GuideResult { callback = callback, AsyncState = state };
            Finish(result, new StorageDevice(null));
            return result;
        }

        public static IAsyncResult BeginShowStorageDeviceSelector(PlayerIndex player, AsyncCallback callback, object state)
        {
            GuideResult result = new GuideResult { callback = callback, AsyncState = state };
            Finish(result, new StorageDevice(player));
            return result;
        }

        public static StorageDevice EndShowStorageDeviceSelector(IAsyncResult result)
        {
            return (StorageDevice)((GuideResult)result).value;
        }

        /// <summary>
        /// Signs a local profile into each connected pad that has none.
        /// </summary>
        public static void ShowSignIn(int paneCount, bool onlineOnly)
        {
            for (PlayerIndex index = PlayerIndex.One; index <= PlayerIndex.Four; index++)
            {
                if (Corrupted.GamePad.GetState(index).IsConnected && Gamer.SignedInGamers[index] == null)
                    Gamer.SignedInGamers.Add(new SignedInGamer { PlayerIndex = index, Gamertag = "Player" + ((int)index + 1) });
            }
        }

        public static void ShowMarketplace(PlayerIndex player)
        {
        }
    }
}
