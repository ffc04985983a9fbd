using System;

namespace TelreTia.Common.AppManagement
{
    /// <summary>
    /// A terminal connected to this program through a socket.
    /// </summary>
    public class SocketClient
    {
        public void Send(string message)
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// A message received on a terminal socket, fields separated by '|'.
    /// </summary>
    public class SocketMessageEventArgs : EventArgs
    {
        public SocketMessageEventArgs(string message)
        {
            Message = message;
        }

        public string Message { get; private set; }
    }

    public delegate void SocketMessageEventHandler(object sender, SocketMessageEventArgs e);

    /// <summary>
    /// Languages of the user interface; the value is stored in the AppSetting "Language".
    /// </summary>
    public enum Language
    {
        English
    }
}
