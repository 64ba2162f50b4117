using System;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;

namespace DotNet.Net
{
	/// <summary>
	/// A socket reached by the descriptor number that the parent process handed on. A started
	/// process does not inherit the parent's descriptor here, so Accept takes a copy of it from the
	/// parent (pidfd_open + pidfd_getfd) and accepts one connection on it.
	/// </summary>
	public class MySocket
	{
		private int fd= -1;

		public MySocket()
		{
		}

		/// <summary>
		/// Accepts one connection on the parent's listening socket whose handle is given.
		/// </summary>
		public MySocket Accept(IntPtr handle,IPEndPoint endPoint)
		{
			if(fd<0)
			{
				int pidfd= Check((int)syscall(SYS_pidfd_open,getppid(),0,0));
				fd= Check((int)syscall(SYS_pidfd_getfd,pidfd,handle.ToInt64(),0));
				close(pidfd);
			}
			MySocket r= new MySocket();
			r.fd= Check(accept(fd,IntPtr.Zero,IntPtr.Zero));
			return r;
		}

		/// <summary>
		/// Returns the bytes read, 0 when the peer closed the connection. The socket is closed then,
		/// and when the read fails.
		/// </summary>
		public int Receive(byte[] buffer,int offset,int size,SocketFlags flags)
		{
			if(offset<0 || size<0 || offset+size>buffer.Length)throw new ArgumentOutOfRangeException(nameof(size));
			GCHandle h= GCHandle.Alloc(buffer,GCHandleType.Pinned);
			try
			{
				long rd= recv(fd,h.AddrOfPinnedObject()+offset,(IntPtr)size,(int)flags).ToInt64();
				if(rd<=0)close(fd);
				return Check((int)rd);
			}
			finally
			{
				h.Free();
			}
		}

		private static int Check(int r)
		{
			if(r<0)throw new SocketException(Marshal.GetLastWin32Error());
			return r;
		}

		private const long SYS_pidfd_open= 434, SYS_pidfd_getfd= 438;

		[DllImport("libc",SetLastError=true)]
		private static extern long syscall(long number,long a,long b,long c);
		[DllImport("libc")]
		private static extern int getppid();
		[DllImport("libc",SetLastError=true)]
		private static extern int accept(int fd,IntPtr addr,IntPtr addrLen);
		[DllImport("libc",SetLastError=true)]
		private static extern IntPtr recv(int fd,IntPtr buffer,IntPtr size,int flags);
		[DllImport("libc")]
		private static extern int close(int fd);
	}
}
