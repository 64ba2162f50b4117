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
		static readonly WindowProc Window= (window,message,wParam,lParam)=> { Messages.Add((message,wParam,lParam)); return IntPtr.Zero; };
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

		static unsafe string Open()
		{
			// Without it the backslash path to the plug-in is not found and SlyPluginU shows a
			// message box, which would wait forever under Xvfb.
			Assert.True(Environment.GetEnvironmentVariable("MONO_IOMAP")=="all","run the tests with MONO_IOMAP=all");
			Messages.Clear();
			object info= Call("Open",(IntPtr)LowAnsi("ups.dll"),Handle,0u,(IntPtr)LowAnsi("SlyHost"));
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
			PluginManualU reply= ManualAt(Messages[0].lParam);
			Assert.Equal(1,reply.Count);
			Assert.Equal(0,reply.IsData[0]);
			Assert.Equal("box has 7 items",Marshal.PtrToStringAnsi(reply.Data[0]));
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

		[Fact]
		public void PluginMessagesReachTheHostWindow()
		{
			Assert.True(Environment.GetEnvironmentVariable("MONO_IOMAP")=="all","run the tests with MONO_IOMAP=all");
			SlyPlugin plug= SlyPlugin.GetMainClassFromAsm(SlyPlugin.LoadAssembly("ups.dll"),"Dotnet.PluginClass",@"Plugins\ups.dll");
			plug.Open("ups.dll",Handle,0);
			Messages.Clear();
			PluginManual manual= new PluginManual();
			manual.Init();
			manual.IsData[0]= false;
			manual.Str[0]= "extra";

			plug.WriteLogMsg("log line");
			plug.SendEvent("ups","Broken",2);
			plug.SendEvent("ups","Passed",3,manual);
			plug.ReturnAction(4,1);

			Assert.Equal(new[]{ SlyPlugin.WM_SLY_LOG,SlyPlugin.WM_SLY_EVENT,SlyPlugin.WM_SLY_EVENT,SlyPlugin.WM_SLY_ACTION },Messages.ConvertAll(m=> m.message));
			Assert.Equal("log line",Marshal.PtrToStringAnsi(Messages[0].wParam));
			var plain= (PluginEventU)Marshal.PtrToStructure(Messages[1].wParam,typeof(PluginEventU));
			Assert.Equal("ups",Encoding.ASCII.GetString(plain.Type).TrimEnd('\0'));
			Assert.Equal("Broken",Encoding.ASCII.GetString(plain.ID).TrimEnd('\0'));
			Assert.Equal(new byte[4],plain.IsExt);
			Assert.Equal(new IntPtr(2),Messages[1].lParam);
			var extended= (PluginEventU)Marshal.PtrToStructure(Messages[2].wParam,typeof(PluginEventU));
			Assert.Equal("EXT\0",Encoding.ASCII.GetString(extended.IsExt));
			Assert.Equal("extra",Marshal.PtrToStringAnsi(ManualAt(extended.ExtData).Data[0]));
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
