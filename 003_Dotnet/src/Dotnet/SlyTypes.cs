/*
 * Sequential unmanaged layouts that the ToPU methods fill, copied to unmanaged memory and handed
 * to the host by address.
 */
using System;
using System.Runtime.InteropServices;

namespace Dotnet
{
	[StructLayout(LayoutKind.Sequential)]
	public unsafe struct PluginEventU
	{
		[MarshalAs(UnmanagedType.ByValArray,SizeConst= 64)]
		public byte[] Type;
		[MarshalAs(UnmanagedType.ByValArray,SizeConst=124)]
		public byte[] ID;
		[MarshalAs(UnmanagedType.ByValArray,SizeConst= 4)]
		public byte[] IsExt;
		public IntPtr ExtData;
	};

	[StructLayout(LayoutKind.Sequential)]
	public unsafe struct PluginManualU
	{
		public int Count;
		/// <summary>
		/// 1 marks a slot whose Data holds the number itself; any other value means Data holds the
		/// address of ANSI text.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray,SizeConst= 4)]
		public int[] IsData;
		[MarshalAs(UnmanagedType.ByValArray,SizeConst= 4)]
		public IntPtr[] Data;
	}
}
