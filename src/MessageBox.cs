/*
 * Wraps the Guide's asynchronous message box in a call that is meant to be polled every frame. The
 * first call opens the box and returns null. Calls made while it is open also return null, and
 * once the callback has stored a result, the next call returns it and resets.
 */
using System;
using Microsoft.Xna.Framework.GamerServices;

namespace OhNoes
{
    class MessageBox
    {
        private static int? dialogResult = null;
        public static bool Showing
        {
            get;
            set;
        }

        public static int? ShowMessageBox(string title, string text, System.Collections.Generic.IEnumerable<string> buttons, int focusButton, MessageBoxIcon icon)
        {
            // Returns null while any Guide UI is visible, so no box is opened or collected then.
            if (Guide.IsVisible) return null;
            if (dialogResult != null)
            {
                int? result = dialogResult;
                dialogResult = null;
                Showing = false;
                return result;
            }
            // Stops a second box from opening while one is still pending.
            if (Showing)
                return null;
            Showing = true;
            Guide.BeginShowMessageBox(Statics.playerOne, title, text, buttons, focusButton, icon, MessageBoxEnd, null);
            return null;
        }

        private static void MessageBoxEnd(IAsyncResult result)
        {
            dialogResult = Guide.EndShowMessageBox(result);
            // A null result from the Guide becomes -1, so the caller can tell a dismissed box
            // apart from the null that means "still waiting".
            if (dialogResult == null)
            {
                dialogResult = -1;
            }
        }	

    }
}
