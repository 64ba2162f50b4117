/*
 * Imports user32 SendMessage, which waits for the window to handle a message, and PostMessage,
 * which only queues it.
 */
using System;
using System.Runtime.InteropServices;
namespace Dotnet
{
	public class Native
	{
		[DllImport("USER32.dll")]
		public static extern IntPtr SendMessage(IntPtr hWnd,int msg,IntPtr wp,IntPtr lp);

		[DllImport("USER32.dll")]
		public static extern bool PostMessage(IntPtr hWnd,int msg,IntPtr wp,IntPtr lp);
	}
}
