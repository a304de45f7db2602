/*
 * Carries the process-state column chosen in a selector to ProcStateColSelected handlers.
 */
using System;
using VALSALOR.PlmJobManager.JobServer.ProcessState;

namespace VALSALOR.PlmJobManager.UIControls.ProcessState
{
    public class ProcStateColSelectedEventArgs : EventArgs
    {
        public readonly ProcStateCol ProcStateCol;

        public ProcStateColSelectedEventArgs(ProcStateCol procStateCol)
        {
            ProcStateCol = procStateCol;
        }
    }
}
