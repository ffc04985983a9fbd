/*
 * Carries a message and the number of milliseconds to show it, for a MessageEventHandler. Both
 * values are set once in the constructor and cannot change afterwards.
 */
using System;

namespace TelreTia.Common.Editors
{
    /// <summary>
    /// A message to show for a while.
    /// </summary>
    public class MessageEventArgs : EventArgs
    {
        public MessageEventArgs(string message, int displayMiliseconds)
        {
            Message = message;
            DisplayMiliseconds = displayMiliseconds;
        }

        public string Message { get; private set; }

        public int DisplayMiliseconds { get; private set; }
    }

    public delegate void MessageEventHandler(object sender, MessageEventArgs e);
}
