/*
 * Opens one TCP listener on port 8888 and starts five server processes from the application
 * folder, handing each the listener's handle and an index 0–4 as arguments.
 */
using System.Net;
using System.Net.Sockets;
using System;
using System.Diagnostics;

namespace MySocket.Demo.Host
{
    class Program
    {

        private static Socket _serverSocket;

        static void Main(string[] args)
        {
            _serverSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream,ProtocolType.Tcp);
            _serverSocket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            _serverSocket.Bind(new IPEndPoint(IPAddress.Any, 8888));
            _serverSocket.Listen(1000);
            for (var i = 0; i < 5; i++)
            {
                var fileName = AppDomain.CurrentDomain.SetupInformation.ApplicationBase + "MySocket.Demo.Server.exe";
                var workDirectory = AppDomain.CurrentDomain.SetupInformation.ApplicationBase;
                // The child receives two space-separated arguments: the socket handle as a number,
                // then the loop index.
                ProcessStartInfo startInfo = new ProcessStartInfo(fileName, _serverSocket.Handle + " " + i.ToString())
                {
                    UseShellExecute = false,
                    WorkingDirectory = workDirectory
                };
                Process.Start(startInfo);
            }
            // Blocks until a key press, so the host and the listening socket it owns stay alive.
            Console.ReadKey(true);
        }
    }
}
