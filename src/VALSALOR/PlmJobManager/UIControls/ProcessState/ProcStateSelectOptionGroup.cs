/*
 * An option set bound to a list of process states, in which each option is colored from its state
 * and the checked option is shown in bold. SetProcStates binds the list with Name as the value and
 * DisplayText as the shown text, and InitializeDataItem colors each option as the binding creates
 * it. On every value change, checking a visual separator is undone by restoring the last checked
 * index. Otherwise bolding is refreshed and ProcStateSelected is raised with the checked state or
 * null.
 */
using System;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using VALSALOR.PlmJobManager.JobServer.ProcessState;

namespace VALSALOR.PlmJobManager.UIControls.ProcessState
{
    
    
    public class ProcStateSelectOptionGroup : UltraOptionSet
    {
        
        public delegate void ProcStateSelectedEventHandler(object sender, ProcStateSelectedEventArgs e);

        /// <summary>
        /// Starts at -1, so if a separator is the first option checked, the index restored is -1.
        /// </summary>
        private int lastCheckedItemIndex;
        

        public event ProcStateSelectedEventHandler ProcStateSelected;

        public ProcStateSelectOptionGroup()
        {
            InitializeDataItem += InitializeDataItemHandler;
            ValueChanged += ValueChangedHandler;
            lastCheckedItemIndex=-1;
        }

        public void SetProcStates(JobServer.ProcessState.IProcStates procStates)
        {
            ValueMember = "Name";
            DisplayMember = "DisplayText";
            SetDataBinding(procStates, "");
        }

        private void InitializeDataItemHandler(object sender, InitializeDataItemEventArgs e)
        {
            if (e.ValueListItem.ListObject is not null)
            {
                var processState = (ProcState) e.ValueListItem.ListObject;
                e.ValueListItem.Appearance.BackColor = processState.Colors.Background;
                e.ValueListItem.Appearance.ForeColor = processState.Colors.Foreground;
            }
        }

        public void ClearSelection()
        {
            SelectedProcState = null;
        }

        public ProcState SelectedProcState
        {
            get
            {
                ProcState returnValue;
                if (CheckedItem is not null)
                    returnValue = (ProcState) CheckedItem.ListObject;
                else
                    returnValue = null;
                return returnValue;
            }
            private set
            {
                if (value is not null)
                {
                    foreach (var item in Items)
                    {
                        // Options are matched with ListObject.Equals; if no option matches, the
                        // previous check stays as it was.
                        if (item.ListObject is not null)
                            if (item.ListObject.Equals(value))
                            {
                                CheckedItem = item;
                                break;
                            }
                    }
                }
                else
                    CheckedItem = null;
            }
        }
        
        public void ValueChangedHandler(object sender, EventArgs e)
        {
            var selectedProcState = SelectedProcState;
            if(selectedProcState is not null && selectedProcState.ProcStateKind == ProcStateKind.VisualSeparator)
            {
                // Returns before the event is raised and before lastCheckedItemIndex is updated,
                // so a separator is never reported or remembered.
                CheckedIndex = lastCheckedItemIndex;
                return;
            }
            foreach (var item in Items)
            {
                if (item == CheckedItem)
                {
                    item.Appearance.FontData.Bold = DefaultableBoolean.True;

                }
                else
                {
                    item.Appearance.FontData.Bold = DefaultableBoolean.False;
                }
            }
            // selectedProcState is null when no option is checked, for example after
            // ClearSelection.
            ProcStateSelected?.Invoke(this, new ProcStateSelectedEventArgs(selectedProcState));
            lastCheckedItemIndex = CheckedIndex;
            
        }
    }
}
