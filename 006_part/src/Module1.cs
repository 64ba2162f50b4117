/*
 * Exposes static entry points for a native host and forwards each one to the matching method of
 * Dotnet.SlyPluginU. Every method except SetModule also passes the full file path of this
 * assembly's first module, so the managed side can tell which bridge module made the call. That
 * path is looked up again on each call, and nothing is cached here. String arguments arrive as
 * byte pointers and are handed on as raw pointers, except in Open, which builds a managed string.
 * The three manual calls first copy the native TPluginManual block into a managed PluginManualU,
 * and the two enumeration calls turn the managed bool result into 1 or 0.
 */
using System;
using System.Reflection;
using System.Security;
using System.Runtime.CompilerServices;
using Dotnet;

/// <summary>
/// Holds no fields, so nothing this class does depends on which entry point was called before.
/// </summary>
internal class Module1
{
    /// <summary>
    /// These three methods have no managed body and are marked as implemented in unmanaged code;
    /// SuppressUnmanagedCodeSecurity skips the code-access security stack walk on each call.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static unsafe extern sbyte* _strdup(sbyte* source);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static unsafe extern uint GetModuleFileNameA(HINSTANCE__* module, sbyte* fileName, uint size);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static unsafe extern int b(void* first, uint value, void* second);

    /// <summary>
    /// The host's first call: opens the plug-in named by EventType for this bridge module and
    /// returns the plug-in's info text as an ANSI string.
    /// </summary>
    public static unsafe sbyte* Open(sbyte* EventType, uint Handle, uint WinMonInfo, sbyte* slyModule)
    {
        // new string(sbyte*) reads bytes up to the first zero byte, while slyModule is passed
        // through as a pointer and the result is cast to sbyte* for the host.
        return (sbyte*)Dotnet.SlyPluginU.Open(new string(EventType), Handle, WinMonInfo, System.Reflection.Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName, (char*)slyModule);
    }

    public static unsafe void SetModule(sbyte* moduleName)
    {
        // This is the only forward that does not append the module path.
        Dotnet.SlyPluginU.SetModule((char*)moduleName);
    }

    public static unsafe void ActionManual(TPluginManual* Params, uint WParam)
    {
        // All four IsData slots are copied whatever Count holds; for example, Count = 2 still
        // copies IsData[0] through IsData[3]. Params must point to a readable TPluginManual.
        var manual = new PluginManualU
        {
            Count = Params->Count,
            IsData = new int[] { Params->IsData[0], Params->IsData[1], Params->IsData[2], Params->IsData[3] }
        };
        // Each 32-bit Data value is widened into an IntPtr, so 4096 becomes an IntPtr holding
        // 4096, and in a 64-bit process a negative value is sign-extended.
        manual.Data = new IntPtr[]
        {
            new IntPtr(Params->Data[0]), new IntPtr(Params->Data[1]), new IntPtr(Params->Data[2]), new IntPtr(Params->Data[3])
        };
        Dotnet.SlyPluginU.ActionManual(manual, WParam, System.Reflection.Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName);
    }

    public static void Setup()
    {
        // FullyQualifiedName gives the full file path of the first module of the assembly that
        // contains this class.
        Dotnet.SlyPluginU.Setup(System.Reflection.Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName);
    }

    public static void Start()
    {
        Dotnet.SlyPluginU.Start(System.Reflection.Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName);
    }

    public static void StopSly()
    {
       Dotnet.SlyPluginU.Stop(System.Reflection.Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName);
    }

    public static void CloseSly()
    {
        Dotnet.SlyPluginU.Close(System.Reflection.Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName);
    }

    public static void ActionBreak(uint WParam)
    {
        Dotnet.SlyPluginU.ActionBreak(WParam, System.Reflection.Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName);
    }

    public static unsafe void ActionSetup(sbyte* FileName)
    {
        Dotnet.SlyPluginU.ActionSetup((char*)FileName, System.Reflection.Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName);
    }

    public static unsafe void ActionPreset(sbyte* FileName, uint WParam)
    {
        Dotnet.SlyPluginU.ActionPreset((char*)FileName, WParam, System.Reflection.Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName);
    }
    public static unsafe void StartPreset(sbyte* FileName)
    {
        Dotnet.SlyPluginU.StartPreset((char*)FileName, System.Reflection.Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName);
    }
    public static unsafe void StopPreset(sbyte* FileName)
    {
        Dotnet.SlyPluginU.StopPreset((char*)FileName, System.Reflection.Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName);
    }

    public static unsafe void EventSetup(sbyte* FileName)
    {
        Dotnet.SlyPluginU.EventSetup((char*)FileName, System.Reflection.Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName);
    }
    public static unsafe void StartManual(TPluginManual* Params)
    {
        // This is the same copy as in ActionManual; only the target call differs, and it takes no
        // WParam.
        var manual = new PluginManualU
        {
            Count = Params->Count,
            IsData = new int[] { Params->IsData[0], Params->IsData[1], Params->IsData[2], Params->IsData[3] }
        };
        manual.Data = new IntPtr[]
        {
            new IntPtr(Params->Data[0]), new IntPtr(Params->Data[1]), new IntPtr(Params->Data[2]), new IntPtr(Params->Data[3])
        };
        Dotnet.SlyPluginU.StartManual(manual, System.Reflection.Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName);
    }

    public static unsafe void StopManual(TPluginManual* Params)
    {
        // This is the same copy as in ActionManual and StartManual, forwarded to StopManual.
        var manual = new PluginManualU
        {
            Count = Params->Count,
            IsData = new int[] { Params->IsData[0], Params->IsData[1], Params->IsData[2], Params->IsData[3] }
        };
        manual.Data = new IntPtr[]
        {
            new IntPtr(Params->Data[0]), new IntPtr(Params->Data[1]), new IntPtr(Params->Data[2]), new IntPtr(Params->Data[3])
        };
        Dotnet.SlyPluginU.StopManual(manual, System.Reflection.Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName);
    }

    public static unsafe int EnumActionPreset(int Index, sbyte* FileName, int MaxLen)
    {
        bool found = Dotnet.SlyPluginU.EnumActionPreset(Index, (char*)FileName, MaxLen, System.Reflection.Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName);
        // The managed bool becomes a plain int, so the native caller receives 1 for true and 0 for
        // false.
        return found ? 1 : 0;
    }
    public static unsafe int EnumEventPreset(int Index, sbyte* FileName, int MaxLen)
    {
        bool found = Dotnet.SlyPluginU.EnumEventPreset(Index, (char*)FileName, MaxLen, System.Reflection.Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName);
        return found ? 1 : 0;
    }
}
