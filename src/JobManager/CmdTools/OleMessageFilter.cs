using VALSALOR.Tools;
using System;
using JobManagerResultSections;

using VALSALOR.PlmJobManager.JobServer;

using Microsoft.VisualBasic;
using System.Runtime.InteropServices;
using System.Threading;
using JobManager.CmdTools.Controller;

namespace JobManager.CmdTools
{
    /// <summary>
    /// COM message filter for the STA thread that drives Solid Edge; it retries calls the server
    /// rejects while it is busy.
    /// </summary>
    public class OleMessageFilter: IOleMessageFilter
    {

        // Class containing the IOleMessageFilter
        // thread error-handling functions.

        // Start the filter.
        public static void Register()
        {
            IOleMessageFilter newFilter = new OleMessageFilter();
            IOleMessageFilter oldFilter = null;
            // Zero is ApartmentState.STA; CoRegisterMessageFilter works only in a single-threaded
            // apartment.
            if (Thread.CurrentThread.GetApartmentState() == 0)
            {
                OleMessageFilter.CoRegisterMessageFilter(newFilter, ref oldFilter);
            }
            else
            {
                //The current thread must be set to single thread apartment (STA) mode before OLE calls can be made.
                JobManager.CmdTools.Controller.Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, "Unable to register message filter because the current thread apartment state is not STA.");
                throw new COMException("Unable to register message filter because the current thread apartment state is not STA.");
            }
        }

        // Done with the filter, close it.
        public static void Revoke()
        {
            IOleMessageFilter oldFilter = null;
            // Passing null removes the filter that Register installed on this thread.
            OleMessageFilter.CoRegisterMessageFilter(null, ref oldFilter);
        }

        // IOleMessageFilter functions.
        // Handle incoming thread requests.
        int IOleMessageFilter.HandleInComingCall(int dwCallType,
        System.IntPtr hTaskCaller, int dwTickCount, System.IntPtr
        lpInterfaceInfo)
        {
            //Return the flag SERVERCALL_ISHANDLED.
            return 0;
        }
        // Thread call was rejected, so try again.
        int IOleMessageFilter.RetryRejectedCall(System.IntPtr
        hTaskCallee, int dwTickCount, int dwRejectType)
        {
            // Only SERVERCALL_RETRYLATER is retried, after 99 ms; -1 cancels any other rejected
            // call.
            if (dwRejectType == 2)
            // flag = SERVERCALL_RETRYLATER.
            {
                // Retry the thread call immediately if return >=0 &
                // <100.
                return 99;
            }
            // Too busy; cancel call.
            return -1;
        }

        int IOleMessageFilter.MessagePending(System.IntPtr
        hTaskCallee, int dwTickCount, int dwPendingType)
        {
            //Return the flag PENDINGMSG_WAITDEFPROCESS.
            return 2;
        }

        [DllImport("Ole32.dll")]
        private static extern int
        CoRegisterMessageFilter(IOleMessageFilter newFilter, ref
        IOleMessageFilter oldFilter);
    }
}
