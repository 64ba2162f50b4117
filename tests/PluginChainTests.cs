using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using Dotnet;
using Xunit;

namespace Tests
{
	// The test plays the native host: it reaches the bridge's Module1 by name, and the plug-in's
	// messages reach the window procedure it registers with the USER32 stand-in (libUSER32.so
	// beside Dotnet.dll). SlyPlugin.LoadAssembly looks for Plugins\ups.dll under the application
	// base directory, the test program's folder tests/bin, where the test project copies it.
	public class PluginChainTests
	{
		delegate IntPtr WindowProc(IntPtr window,int message,IntPtr wParam,IntPtr lParam);
		[DllImport("USER32.dll")]
		static extern void RegisterWindowProc(IntPtr window,WindowProc procedure);
		[DllImport("libc")]
		static extern IntPtr mmap(IntPtr address,UIntPtr length,int protection,int flags,int fd,IntPtr offset);

		static readonly Type Module1= typeof(TPluginManual).Assembly.GetType("Module1",true);
		static readonly List<(int message,IntPtr wParam,IntPtr lParam)> Messages= new List<(int,IntPtr,IntPtr)>();
		// What the host reads of each message while it handles it (the plug-in frees the blocks once
		// SendMessage returns): the log text; an event's type, ID and EXT mark; the count and slots of a
		// reply or of an event's extra parameters, numbers as digits.
		static readonly List<string[]> Read= new List<string[]>();
		static readonly WindowProc Window= (window,message,wParam,lParam)=> { Messages.Add((message,wParam,lParam)); Read.Add(ReadBlocks(message,wParam,lParam)); return IntPtr.Zero; };
		const uint Handle=0x10A2E;

		static PluginChainTests()=> RegisterWindowProc((IntPtr)Handle,Window);

		static object Call(string name,params object[] args)=> Module1.GetMethod(name).Invoke(null,args);

		// Text the way a 32-bit host holds it: at an address that fits the block's int slots.
		static int LowAnsi(string text)
		{
			IntPtr r= mmap(IntPtr.Zero,(UIntPtr)4096,3,0x62,-1,IntPtr.Zero);
			byte[] bytes= Encoding.Default.GetBytes(text+"\0");
			Marshal.Copy(bytes,0,r,bytes.Length);
			return (int)r;
		}

		static unsafe string Open(string plugin="ups.dll")
		{
			// Without it the backslash path to the plug-in is not found and SlyPluginU shows a
			// message box, which would wait forever under Xvfb.
			Assert.True(Environment.GetEnvironmentVariable("MONO_IOMAP")=="all","run the tests with MONO_IOMAP=all");
			Messages.Clear();
			Read.Clear();
			object info= Call("Open",(IntPtr)LowAnsi(plugin),Handle,0u,(IntPtr)LowAnsi("SlyHost"));
			return Marshal.PtrToStringAnsi((IntPtr)Pointer.Unbox(info));
		}

		static unsafe void ActionManual(uint wParam,params object[] slots)
		{
			TPluginManual block= new TPluginManual { Count= slots.Length };
			for(int i=0;i<slots.Length;i++)
			{
				block.IsData[i]= slots[i] is int ? 1 : 0;
				block.Data[i]= slots[i] is int n ? n : LowAnsi((string)slots[i]);
			}
			Call("ActionManual",(IntPtr)(&block),wParam);
		}

		static PluginManualU ManualAt(IntPtr address)=> (PluginManualU)Marshal.PtrToStructure(address,typeof(PluginManualU));

		static string[] Slots(IntPtr address)
		{
			PluginManualU pu= ManualAt(address);
			var r= new List<string>{ pu.Count.ToString() };
			for(int i=0;i<4;i++)
				r.Add(pu.IsData[i]==1 ? pu.Data[i].ToString() : Marshal.PtrToStringAnsi(pu.Data[i]));
			return r.ToArray();
		}

		static string[] ReadBlocks(int message,IntPtr wParam,IntPtr lParam)
		{
			if(message==SlyPlugin.WM_SLY_LOG)
				return new[]{ Marshal.PtrToStringAnsi(wParam) };
			if(message==SlyPlugin.WM_SLY_ACTION_EX)
				return Slots(lParam);
			if(message!=SlyPlugin.WM_SLY_EVENT)
				return null;
			var pe= (PluginEventU)Marshal.PtrToStructure(wParam,typeof(PluginEventU));
			var r= new List<string>{ Encoding.ASCII.GetString(pe.Type).TrimEnd('\0'),Encoding.ASCII.GetString(pe.ID).TrimEnd('\0'),Encoding.ASCII.GetString(pe.IsExt) };
			r.AddRange(Slots(pe.ExtData));
			return r.ToArray();
		}

		[Fact]
		public void OpenThroughTheBridgeReturnsThePluginsInfo()
		{
			Assert.Equal("string formater plugin v1.0 by Sam Porter",Open());
		}

		[Fact]
		public void FormatActionReturnsTheTextThenPostsTheAction()
		{
			Open();
			ActionManual(2,"{0} has {1} items","box",7);

			Assert.Equal(new[]{ SlyPlugin.WM_SLY_ACTION_EX,SlyPlugin.WM_SLY_ACTION },Messages.ConvertAll(m=> m.message));
			Assert.Equal(new IntPtr(2),Messages[0].wParam);
			Assert.Equal(new IntPtr(2),Messages[1].wParam);
			Assert.Equal(new[]{ "1","box has 7 items","0","0","0" },Read[0]);
		}

		[Fact]
		public void PatternWithoutValuesOnlyPostsTheAction()
		{
			Open();
			ActionManual(0,"{0} has {1} items");

			Assert.Equal(new[]{ (SlyPlugin.WM_SLY_ACTION,IntPtr.Zero,IntPtr.Zero) },Messages);
		}

		[Fact]
		public unsafe void HostCallsReachThePluginUntilItIsClosed()
		{
			Open();
			TPluginManual block= new TPluginManual();
			IntPtr preset= (IntPtr)LowAnsi("preset");
			Call("SetModule",preset);
			Call("Start");
			Call("ActionBreak",1u);
			Call("ActionPreset",preset,0u);
			Call("StartPreset",preset);
			Call("StopPreset",preset);
			Call("EventSetup",preset);
			Call("StartManual",(IntPtr)(&block));
			Call("StopManual",(IntPtr)(&block));
			Assert.Equal(0,Call("EnumActionPreset",0,preset,7));
			Assert.Equal(0,Call("EnumEventPreset",0,preset,7));
			Call("StopSly");
			Call("CloseSly");

			var closed= Assert.Throws<TargetInvocationException>(()=> Call("Start"));
			Assert.IsType<NullReferenceException>(closed.InnerException);
		}

		// A plug-in of the test's own, opened through the bridge as ups.dll is: it answers StartManual
		// and StopManual with the count it was given, and names a preset file for each index.
		[PluginClass]
		public class PresetPlugin: SlyPlugin
		{
			public override void StartManual(PluginManual Params)=> ReturnAction(Params.Count,1);
			public override void StopManual(PluginManual Params)=> ReturnAction(Params.Count,2);
			public override bool EnumActionPreset(int Index,ref string FileName,int MaxLen) { FileName= "action"+Index+".ini"; return true; }
			public override bool EnumEventPreset(int Index,ref string FileName,int MaxLen) { FileName= "event"+Index+".ini"; return true; }
		}

		[Fact]
		public unsafe void PluginNamesPresetsInTheHostsBufferAndTakesManualStartAndStop()
		{
			// Plugins\..\Tests.dll: this assembly, beside the Plugins folder.
			Open(@"..\Tests.dll");
			IntPtr buffer= (IntPtr)LowAnsi("");
			Assert.Equal(1,Call("EnumActionPreset",3,buffer,8));
			Assert.Equal("action3",Marshal.PtrToStringAnsi(buffer));
			Assert.Equal(1,Call("EnumEventPreset",2,buffer,64));
			Assert.Equal("event2.ini",Marshal.PtrToStringAnsi(buffer));

			TPluginManual block= new TPluginManual { Count= 2 };
			Call("StartManual",(IntPtr)(&block));
			block.Count= 3;
			Call("StopManual",(IntPtr)(&block));
			Assert.Equal(new[]{ (SlyPlugin.WM_SLY_ACTION,new IntPtr(1),new IntPtr(2)),(SlyPlugin.WM_SLY_ACTION,new IntPtr(2),new IntPtr(3)) },Messages);
		}

		[Fact]
		public void PluginMessagesReachTheHostWindow()
		{
			Assert.True(Environment.GetEnvironmentVariable("MONO_IOMAP")=="all","run the tests with MONO_IOMAP=all");
			SlyPlugin plug= SlyPlugin.GetMainClassFromAsm(SlyPlugin.LoadAssembly("ups.dll"),"Dotnet.PluginClass",@"Plugins\ups.dll");
			plug.Open("ups.dll",Handle,0);
			Messages.Clear();
			Read.Clear();
			PluginManual manual= new PluginManual();
			manual.Init();
			manual.IsData[0]= false;
			manual.Str[0]= "extra";

			plug.WriteLogMsg("log line");
			plug.SendEvent("ups","Broken",2);
			plug.SendEvent("ups","Passed",3,manual);
			plug.ReturnAction(4,1);

			Assert.Equal(new[]{ SlyPlugin.WM_SLY_LOG,SlyPlugin.WM_SLY_EVENT,SlyPlugin.WM_SLY_EVENT,SlyPlugin.WM_SLY_ACTION },Messages.ConvertAll(m=> m.message));
			Assert.Equal(new[]{ "log line" },Read[0]);
			Assert.Equal(new[]{ "ups","Broken","\0\0\0\0","0","0","0","0","0" },Read[1]);
			Assert.Equal(new IntPtr(2),Messages[1].lParam);
			Assert.Equal(new[]{ "ups","Passed","EXT\0","0","extra","0","0","0" },Read[2]);
			Assert.Equal((new IntPtr(1),new IntPtr(4)),(Messages[3].wParam,Messages[3].lParam));
		}

		[Fact]
		public void SlotsConvertBetweenPluginAndHostLayouts()
		{
			PluginManual manual= new PluginManual();
			manual.Init();
			manual.Count= 2;
			manual.IsData[0]= false;
			manual.Str[0]= "text";
			manual.Data[1]= -5;
			manual.IsData[3]= false;
			manual.Str[3]= "last";

			PluginManualU pu= manual.ToPU();
			Assert.Equal(new[]{ 0,1,1,0 },pu.IsData);
			Assert.Equal(new IntPtr(-5),pu.Data[1]);
			Assert.Equal("last",Marshal.PtrToStringAnsi(pu.Data[3]));

			// Anything but 1 marks text.
			pu.IsData[3]= 2;
			PluginManual back= SlyPluginU.ToPM(pu);
			Assert.Equal(2,back.Count);
			Assert.Equal(new[]{ false,true,true,false },back.IsData);
			Assert.Equal("text",back.Str[0]);
			Assert.Equal(-5,back.Data[1]);
			Assert.Equal("last",back.Str[3]);
		}

		[Fact]
		public void EventTextIsPaddedAndCutToTheHostsFields()
		{
			PluginEvent pe= new PluginEvent { Type= "Сбой", ID= new string('x',200), IsExt= "EXT" };
			pe.ExtData.Init();

			PluginEventU peu= pe.ToPU();
			byte[] type= new byte[64];
			new byte[]{ 0xD1,0xE1,0xEE,0xE9 }.CopyTo(type,0);
			Assert.Equal(type,peu.Type);
			Assert.Equal(new string('x',123)+"\0",Encoding.ASCII.GetString(peu.ID));
			Assert.Equal("EXT\0",Encoding.ASCII.GetString(peu.IsExt));
		}
	}
}
