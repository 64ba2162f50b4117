// Stand-in for the native host program of the plug-in bridge (bin/part.dll). It does the host's
// part and no more: it opens the plug-in through the bridge, hands it a parameter block laid out
// as the host's 32-bit TPluginManual (built from the command line), prints every message that
// reaches its window through the USER32 stand-in (stubs/USER32), then makes the host's other
// bridge calls and closes the plug-in. Like a native host reaching exports, it finds the bridge's
// calls by name. Start: MONO_IOMAP=all mono bin/SlyHost.exe "{0} has {1} items" box 7
using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;

namespace SlyHost
{
	static class Program
	{
		const int WM_SLY_ACTION_EX=0x406;
		const uint Handle=0x10A2E;
		delegate IntPtr WindowProc(IntPtr window,int message,IntPtr wParam,IntPtr lParam);

		[DllImport("USER32.dll")]
		static extern void RegisterWindowProc(IntPtr window,WindowProc procedure);
		[DllImport("libc")]
		static extern IntPtr mmap(IntPtr address,UIntPtr length,int protection,int flags,int fd,IntPtr offset);

		// Kept in a field for as long as USER32 holds the procedure.
		static readonly WindowProc window=Receive;
		static Type bridge;

		static IntPtr Receive(IntPtr window,int message,IntPtr wParam,IntPtr lParam)
		{
			Console.WriteLine($"message 0x{message:x} wParam {wParam}");
			if(message==WM_SLY_ACTION_EX)
			{
				// PluginManualU: an int count, four ints IsData, then four pointer-sized values.
				int count=Marshal.ReadInt32(lParam);
				int data=(20+IntPtr.Size-1)/IntPtr.Size*IntPtr.Size;
				for(int i=0;i<count && i<4;i++)
				{
					IntPtr value=Marshal.ReadIntPtr(lParam,data+i*IntPtr.Size);
					if(Marshal.ReadInt32(lParam,4+i*4)==1)
						Console.WriteLine($"  slot {i} number {value}");
					else
						Console.WriteLine($"  slot {i} text {Marshal.PtrToStringAnsi(value)}");
				}
			}
			return IntPtr.Zero;
		}

		// The host's memory: a 32-bit host keeps everything below 4 GiB, so its addresses fit the
		// block's 32-bit ints. PROT_READ|PROT_WRITE, MAP_PRIVATE|MAP_ANONYMOUS|MAP_32BIT (the low
		// 2 GiB); the pages come zeroed.
		static IntPtr Allocate(int size)
		{
			IntPtr r=mmap(IntPtr.Zero,(UIntPtr)size,3,0x62,-1,IntPtr.Zero);
			if(r==new IntPtr(-1))
				throw new OutOfMemoryException("no memory below 4 GiB");
			return r;
		}

		static IntPtr Ansi(string text)
		{
			byte[] bytes=System.Text.Encoding.Default.GetBytes(text);
			IntPtr r=Allocate(bytes.Length+1);
			Marshal.Copy(bytes,0,r,bytes.Length);
			return r;
		}

		// Reflection takes an IntPtr for a pointer parameter.
		static object Call(string name,params object[] args)
		{
			return bridge.GetMethod(name).Invoke(null,args);
		}

		static unsafe int Main(string[] args)
		{
			if(args.Length<1 || args.Length>4)
			{
				Console.Error.WriteLine("usage: SlyHost.exe pattern [value ...]   (up to three values, text or numbers)");
				return 1;
			}
			RegisterWindowProc((IntPtr)Handle,window);
			bridge=Assembly.LoadFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory,"part.dll")).GetType("Module1",true);

			object info=Call("Open",Ansi("ups.dll"),Handle,0u,Ansi("SlyHost"));
			Console.WriteLine(Marshal.PtrToStringAnsi((IntPtr)Pointer.Unbox(info)));
			Call("SetModule",Ansi("SlyHost"));

			// TPluginManual: int Count, int IsData[4], int Data[4]; a text slot holds its address.
			IntPtr manual=Allocate(36);
			Marshal.WriteInt32(manual,0,args.Length);
			for(int i=0;i<args.Length;i++)
			{
				bool isData=int.TryParse(args[i],out int number);
				Marshal.WriteInt32(manual,4+i*4,isData ? 1 : 0);
				Marshal.WriteInt32(manual,20+i*4,isData ? number : (int)Ansi(args[i]));
			}
			Call("ActionManual",manual,0u);

			IntPtr preset=Ansi("preset"),buffer=Allocate(260);
			Call("Setup");
			Call("Start");
			Call("ActionBreak",0u);
			Call("ActionSetup",preset);
			Call("ActionPreset",preset,0u);
			Call("StartPreset",preset);
			Call("StopPreset",preset);
			Call("EventSetup",preset);
			Call("StartManual",manual);
			Call("StopManual",manual);
			Console.WriteLine($"EnumActionPreset 0: {Call("EnumActionPreset",0,buffer,260)}");
			Console.WriteLine($"EnumEventPreset 0: {Call("EnumEventPreset",0,buffer,260)}");
			Call("StopSly");
			Call("CloseSly");
			Console.WriteLine("closed");
			return 0;
		}
	}
}
