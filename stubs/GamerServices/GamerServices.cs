// Stand-in for XNA 4.0's Microsoft.Xna.Framework.GamerServices: Xbox LIVE's sign-in,
// marketplace and guide, which cannot be had here. Nobody signs in, there is no guide
// overlay, the game is always in trial mode unless a test sets SimulateTrialMode, the
// marketplace always refuses, and a message box is written to standard output.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Microsoft.Xna.Framework.GamerServices
{
    public class GamerServicesComponent : GameComponent
    {
        public GamerServicesComponent(Game game)
            : base(game)
        {
        }
    }

    public enum MessageBoxIcon
    {
        None, Error, Warning, Alert
    }

    public class SignedInGamer
    {
        #region Attributes
        private PlayerIndex m_playerIndex;
        #endregion

        #region Events
        public static event EventHandler<SignedInEventArgs> SignedIn;
        public static event EventHandler<SignedOutEventArgs> SignedOut;
        #endregion

        public SignedInGamer(PlayerIndex playerIndex)
        {
            m_playerIndex = playerIndex;
        }

        public PlayerIndex PlayerIndex
        {
            get { return m_playerIndex; }
        }

        /// <summary>
        /// Raises SignedOut for the gamer on this pad, as the dashboard would.
        /// </summary>
        public static void SimulateSignOut(PlayerIndex playerIndex)
        {
            if (SignedOut != null)
            {
                SignedOut(null, new SignedOutEventArgs(new SignedInGamer(playerIndex)));
            }
        }
    }

    public class SignedInEventArgs : EventArgs
    {
        public SignedInEventArgs(SignedInGamer gamer)
        {
            Gamer = gamer;
        }

        public SignedInGamer Gamer { get; private set; }
    }

    public class SignedOutEventArgs : EventArgs
    {
        public SignedOutEventArgs(SignedInGamer gamer)
        {
            Gamer = gamer;
        }

        public SignedInGamer Gamer { get; private set; }
    }

    public static class Guide
    {
        static Guide()
        {
            SimulateTrialMode = true;
        }

        // No guide overlay is ever shown here.
        public static bool IsVisible
        {
            get { return false; }
        }

        // Unpaid unless a test's own call sets SimulateTrialMode to false.
        public static bool SimulateTrialMode { get; set; }

        public static bool IsTrialMode
        {
            get { return SimulateTrialMode; }
        }

        public static void ShowMarketplace(PlayerIndex player)
        {
            throw new InvalidOperationException("There is no marketplace: this gamer may not buy.");
        }

        public static IAsyncResult BeginShowMessageBox(PlayerIndex player, string title, string text,
            IEnumerable<string> buttons, int focusButton, MessageBoxIcon icon, AsyncCallback callback, object state)
        {
            Console.WriteLine("[Guide] " + title + ": " + text + " [" + string.Join("|", buttons) + "]");
            IAsyncResult result = Task.FromResult<int?>(focusButton);
            if (callback != null)
            {
                callback(result);
            }
            return result;
        }

        public static int? EndShowMessageBox(IAsyncResult result)
        {
            return ((Task<int?>)result).Result;
        }
    }
}
