/*
 * Defines two disposable selector contracts, one for a process state column and one for a single
 * process state. Each loads or saves its value through a LoadOrSave_Action, exposes the current
 * selection and declares a selection event with its own nested handler delegate.
 */
using System;
using VALSALOR.Tools;
using VALSALOR.PlmJobManager.JobServer.ProcessState;

namespace VALSALOR.PlmJobManager.UIControls.ProcessState
{
    public interface IProcStateColSelector : IDisposable
    {
        void LoadOrSaveValue(LoadOrSave_Action loadOrSave);

        ProcStateCol SelectedProcStateCol { get; set; }

        event ProcStateColSelectedEventHandler ProcStateColSelected;


        public delegate void ProcStateColSelectedEventHandler(object sender, ProcStateColSelectedEventArgs e);
    }


    public interface IProcStateSelector : IDisposable
    {
        void LoadOrSaveValue(LoadOrSave_Action loadOrSave);

        bool IncludeQueryOnlyProcStates { get; set; }

        /// <summary>
        /// This property is read-only, so a caller changes the selection through SetSelectedItem,
        /// unlike the settable SelectedProcStateCol.
        /// </summary>
        ProcState SelectedItem { get; }

        void SetSelectedItem(ProcState processState);

        event ProcStateSelectedEventHandler ProcStateSelected;


        public delegate void ProcStateSelectedEventHandler(object sender, ProcStateSelectedEventArgs e);
    }
}
