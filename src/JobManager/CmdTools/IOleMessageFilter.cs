/*
 * Managed view of a native COM interface bound by the Guid attribute. InterfaceIsIUnknown makes
 * the vtable follow IUnknown directly, so method order must match the native layout. PreserveSig
 * returns each int unchanged instead of converting failures to exceptions.
 */
namespace JobManager.CmdTools
{
    using System;
    using System.Runtime.InteropServices;


    [ComImport]
    [Guid("00000016-0000-0000-C000-000000000046")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IOleMessageFilter
    {
        [PreserveSig]
        int HandleInComingCall(int dwCallType, IntPtr hTaskCaller, int dwTickCount, IntPtr lpInterfaceInfo);

        [PreserveSig]
        int RetryRejectedCall(IntPtr hTaskCallee, int dwTickCount, int dwRejectType);

        [PreserveSig]
        int MessagePending(IntPtr hTaskCallee, int dwTickCount, int dwPendingType);
    }
}
