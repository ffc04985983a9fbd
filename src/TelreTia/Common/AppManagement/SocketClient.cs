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
}
