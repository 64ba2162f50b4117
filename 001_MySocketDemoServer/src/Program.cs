using System;
using DotNet.Net;

namespace MySocket.Demo.Server
{
	class Program
	{
		static void Main(string[] args)
		{
			IntPtr pCliNum= new IntPtr(Convert.ToInt32(args[0]));
			string tag= args[1];
			Console.WriteLine(tag+"-Server启动");
			DotNet.Net.MySocket svrs= new DotNet.Net.MySocket();
			while(true)
			{
				try
				{
					DotNet.Net.MySocket tmp= svrs.Accept(pCliNum,new System.Net.IPEndPoint(System.Net.IPAddress.Any,8888));
					System.Threading.Thread trun;
					trun= new System.Threading.Thread(MainThread);
					// Background threads do not keep the process alive once Main exits.
					trun.IsBackground= true;
					// MainThread unpacks this array by position: socket first, tag second.
					trun.Start(new object[]{tmp,tag});
				}
				catch(Exception ex)
				{
					Console.WriteLine(ex.Message);
					// Waiting two seconds after a failed accept keeps the loop from spinning while
					// the error persists.
					System.Threading.Thread.Sleep(2000);
				}
			}
			
		}
		
		static void MainThread(object sender)
		{
			DotNet.Net.MySocket tmp= ((object[])sender)[0] as DotNet.Net.MySocket;
			string tag= ((object[])sender)[1] as string;
			byte[] rdTmp= new byte[8192];
			// One decoder for the whole connection keeps a character whose bytes arrive in two reads.
			System.Text.Decoder dec= System.Text.Encoding.UTF8.GetDecoder();
			char[] chTmp= new char[rdTmp.Length];
			string str= "";
			while(true)
			{
				try
				{
					int rd= tmp.Receive(rdTmp,0,rdTmp.Length,System.Net.Sockets.SocketFlags.None);
					// A zero-byte read means the client closed the connection, so collection ends
					// here.
					if(rd==0)break;
					str+= new string(chTmp,0,dec.GetChars(rdTmp,0,rd,chTmp,0));
				}
				catch(System.Net.Sockets.SocketException)
				{
					// A socket error also ends collection, and whatever text arrived before it is
					// still printed.
					break;
				}
			}
			//接收完毕
			Console.WriteLine("{0} {1}-Server 收到：{2}",DateTime.Now.ToString("HH:mm:ss fff"),tag,str);
		}
	}
}
