using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Xunit;

namespace Tests
{
	public class MySocketTests
	{
		static string Bin(string file)=> Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory,"..","..","bin",file));

		// Starts MySocket.Demo.Server.exe as the host does: the listening socket's handle and a tag.
		static Process StartServer(string handle,string tag)
		{
			var p= Process.Start(new ProcessStartInfo("mono",$"\"{Bin("MySocket.Demo.Server.exe")}\" {handle} {tag}")
			{ UseShellExecute= false, RedirectStandardOutput= true, StandardOutputEncoding= Encoding.UTF8 });
			Assert.Equal(tag+"-Server启动",p.StandardOutput.ReadLine());
			return p;
		}

		[Fact]
		public void ServerPrintsTextReceivedOnTheHostsSocket()
		{
			using var listener= new Socket(AddressFamily.InterNetwork,SocketType.Stream,ProtocolType.Tcp);
			listener.Bind(new IPEndPoint(IPAddress.Loopback,0));
			listener.Listen(10);
			var server= StartServer(listener.Handle.ToString(),"3");
			try
			{
				using(var client= new Socket(AddressFamily.InterNetwork,SocketType.Stream,ProtocolType.Tcp))
				{
					client.Connect(listener.LocalEndPoint);
					// The second read starts inside the three bytes of 好.
					byte[] text= Encoding.UTF8.GetBytes("hallo好");
					client.Send(text,0,6,SocketFlags.None);
					System.Threading.Thread.Sleep(300);
					client.Send(text,6,2,SocketFlags.None);
				}
				Assert.Matches(@"^\d\d:\d\d:\d\d \d{3} 3-Server 收到：hallo好$",server.StandardOutput.ReadLine());
			}
			finally { server.Kill(); }
		}

		[Fact]
		public void ServerReportsAFailedAcceptAndKeepsTrying()
		{
			// A handle that names no socket in the parent: each accept fails and the loop prints the error.
			var server= StartServer("987","0");
			try
			{
				Assert.False(string.IsNullOrEmpty(server.StandardOutput.ReadLine()));
				Assert.False(server.HasExited);
			}
			finally { server.Kill(); }
		}
	}
}
