using System;
using System.Net.Sockets;
using System.Text;

namespace TelreTia.Common.AppManagement
{
    /// <summary>
    /// A terminal that this program reaches through a socket, at "host:port".
    /// </summary>
    public class SocketClient
    {
        public SocketClient(string address)
        {
            Address = address;
        }

        public string Address { get; private set; }

        /// <summary>
        /// Sends the message (fields separated by '|', ended by ManagerLibrary.EOF) to the terminal.
        /// </summary>
        public void Send(string message)
        {
            int colon = Address.LastIndexOf(':');
            using (TcpClient client = new TcpClient(Address.Substring(0, colon), Convert.ToInt32(Address.Substring(colon + 1))))
            {
                byte[] bytes = Encoding.UTF8.GetBytes(message);
                client.GetStream().Write(bytes, 0, bytes.Length);
            }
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
