/*
 * Repeatedly connects over TCP to port 8888 on the local machine, sends the UTF-8 bytes of
 * "hallo", logs the send time and closes the socket.
 */
using System;
using System.Text;
using System.Net.Sockets;
using System.Threading;

namespace MySocket.Demo.Client
{
    class Program
    {
        static void Main(string[] args)
        {
            while (true)
            {
                try
                {
                    using var server = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                    server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress,true);
                    server.Connect("127.0.0.1", 8888);
                    server.Send(Encoding.UTF8.GetBytes("hallo"));
                    Console.WriteLine("{0} 发送：hallo", DateTime.Now.ToString("HH:mm:ss fff"));
                    server.Close();
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.Message);
                    // Only failures pause here; after a successful send the loop reconnects at
                    // once, and a refused connection is retried every two seconds.
                    Thread.Sleep(2000);
                }
            }
        }
    }
}
