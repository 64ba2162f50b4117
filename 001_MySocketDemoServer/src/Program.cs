/*
 * Accepts connections on a handle given as the first argument, with the second argument as a
 * label, and serves each client on its own background thread. Each thread collects everything the
 * client sends as UTF-8 text and prints it once the connection ends.
 */
using System;
using DotNet.Net;

namespace MySocket.Demo.Server
{
	class Program
	{
		static void Main(string[] args)
		{
			// The handle arrives as a decimal number; a missing or non-numeric argument throws
			// before the accept loop starts.
			IntPtr listenHandle= new IntPtr(Convert.ToInt32(args[0]));
			string tag= args[1];
			Console.WriteLine(tag+"-Server启动");
			DotNet.Net.MySocket listener= new DotNet.Net.MySocket();
			while(true)
			{
				try
				{
					DotNet.Net.MySocket client= listener.Accept(listenHandle,new System.Net.IPEndPoint(System.Net.IPAddress.Any,8888));
					System.Threading.Thread thread= new System.Threading.Thread(ConnectionThread);
					thread.IsBackground= true;
					// ConnectionThread unpacks this array by position: socket first, tag second.
					thread.Start(new object[]{client,tag});
				}
				catch(Exception ex)
				{
					Console.WriteLine(ex.Message);
					// The two-second pause keeps a repeatedly failing Accept from spinning and
					// flooding the console.
					System.Threading.Thread.Sleep(2000);
				}
			}
			
		}
		
		static void ConnectionThread(object state)
		{
			DotNet.Net.MySocket client= ((object[])state)[0] as DotNet.Net.MySocket;
			string tag= ((object[])state)[1] as string;
			byte[] buffer= new byte[8192];
			// One decoder for the whole connection keeps a character whose bytes arrive in two reads.
			System.Text.Decoder decoder= System.Text.Encoding.UTF8.GetDecoder();
			char[] chars= new char[buffer.Length];
			string text= "";
			while(true)
			{
				try
				{
					int read= client.Receive(buffer,0,buffer.Length,System.Net.Sockets.SocketFlags.None);
					// Zero bytes means the peer closed its side; only then, or after a socket
					// error, is the collected text printed.
					if(read==0)break;
					text+= new string(chars,0,decoder.GetChars(buffer,0,read,chars,0));
				}
				catch(System.Net.Sockets.SocketException)
				{
					break;
				}
			}
			//接收完毕
			Console.WriteLine("{0} {1}-Server 收到：{2}",DateTime.Now.ToString("HH:mm:ss fff"),tag,text);
		}
	}
}
