/*
 * An Infragistics combo editor that lists the process states of one ProcStateCol, taken from an
 * associated collection selector if one is set, otherwise from DisplayProcStatesForProcStateCol.
 * The list is rebound before each drop-down and before each selection by name, so it follows the
 * collection currently chosen. A selection change recolors the editor from the chosen state,
 * raises ProcStateSelected and saves the state's name as the user default. Text typed that matches
 * no item is accepted on validation as a state with that name, colored from the known states if
 * the name is found there.
 */
using System;
using System.Drawing;
using System.Linq;
using Infragistics.Win;
using VALSALOR.PlmJobManager.JobServer;
using VALSALOR.PlmJobManager.JobServer.ProcessGroupConfig;
using VALSALOR.PlmJobManager.UIControls.ProcessState;
using VALSALOR.Tools;
using VALSALOR.PlmJobManager.JobServer.ProcessState;
using Microsoft.VisualBasic.CompilerServices;


namespace VALSALOR.PlmJobManager.UIControls.ProcessState
{
    public class ProcStateSelectComboBox : Infragistics.Win.UltraWinEditors.UltraComboEditor, IProcStateSelector
    {
        /// <summary>
        /// When set, this selector's current collection takes precedence over
        /// DisplayProcStatesForProcStateCol in LoadProcStates.
        /// </summary>
        private IProcStateColSelector _AssociatedProcStateColSelector;
        private ProcStateCol _DisplayProcStatesForProcStateCol;
        /// <summary>
        /// Filled by LoadProcStates; SelectedProcStateItemSet also searches it for names that are
        /// not in the bound list.
        /// </summary>
        private IProcStates _ProcessStates;
        private bool _IncludeQueryOnlyProcStates;
        private ProcState lastSelectedProcState;

        public ProcStateSelectComboBox()
        {
            InitializeDataItem += ProcStateSelectComboBox_InitializeDataItem;
            AutoSize = true;
            MaxDropDownItems = 30;
            DropDownListWidth = 301;
            // True by default, so query-only and inactive states are listed unless a caller turns
            // this off.
            IncludeQueryOnlyProcStates = true;
        }

        public IProcStateColSelector AssociatedProcStateColSelector
        {
            get { return _AssociatedProcStateColSelector; }
            set { _AssociatedProcStateColSelector = value; }
        }

        public ProcStateCol DisplayProcStatesForProcStateCol
        {
            get { return _DisplayProcStatesForProcStateCol; }
            set { _DisplayProcStatesForProcStateCol = value; }
        }

        private JobServer.ProcessState.IProcStates ProcessStates
        {
            get { return _ProcessStates; }
            set { _ProcessStates = value; }
        }

        public event IProcStateSelector.ProcStateSelectedEventHandler ProcStateSelected;

        public void LoadOrSaveValue(Tools.LoadOrSave_Action loadOrSave)
        {
            // Both load actions restore a stored value; any other action saves the Name of the
            // current SelectedItem. The fallback is the first listed state, or an empty ProcState
            // if nothing is bound yet.
            if (loadOrSave == Tools.LoadOrSave_Action.LoadDefault |
                loadOrSave == Tools.LoadOrSave_Action.UserDefaultLoad)
            {
                SetSelectedItem(new VALSALOR.PlmJobManager.JobServer.ProcessState.ProcState(JF_Tools_Form_mod.VarOrg_SaveRestore_Value(loadOrSave, Name, "",
                    ProcStateFirstAvailableGet().Name)));
            }
            else
                JF_Tools_Form_mod.VarOrg_SaveRestore_Value(loadOrSave, Name, SelectedItem.Name, "");
        }

        public bool IncludeQueryOnlyProcStates
        {
            get { return _IncludeQueryOnlyProcStates; }
            set { _IncludeQueryOnlyProcStates = value; }
        }

        protected override void OnBeforeDropDown(System.ComponentModel.CancelEventArgs args)
        {
            base.OnBeforeDropDown(args);
            // The list is rebound on every drop-down, so a change in the associated selector's
            // collection shows up the next time the list opens.
            LoadProcStates();
        }

        protected override void OnValidating(System.ComponentModel.CancelEventArgs e)
        {
            base.OnValidating(e);
            // SelectedIndex -1 means the text matches no list item. Empty text clears the
            // selection, and SelectedProcStateItemSet then raises the event and saves. Non-empty
            // text becomes a ProcState, and the event and save happen here.
            if (SelectedIndex == -1)
            {
                var enteredProcState = !string.IsNullOrEmpty(Text) ? new ProcState(Text) : null;
                SetSelectedItem(enteredProcState);
                if (enteredProcState != null)
                {
                    ProcStateSelected?.Invoke(this, new ProcStateSelectedEventArgs(enteredProcState));
                    LoadOrSaveValue(LoadOrSave_Action.UserDefaultSave);
                }
            }

        }

        protected override void OnSelectionChanged(EventArgs args)
        {
            base.OnSelectionChanged(args);
            // SelectedItem never returns null, so the colors can be read directly.
            var processState = SelectedItem;
            Appearance.BackColor = processState.Colors.Background;
            Appearance.ForeColor = processState.Colors.Foreground;
            ProcStateSelected?.Invoke(this, new ProcStateSelectedEventArgs(processState));
            LoadOrSaveValue(LoadOrSave_Action.UserDefaultSave);
            lastSelectedProcState=processState;
        }

        private void ProcStateSelectComboBox_InitializeDataItem(object sender, InitializeDataItemEventArgs e)
        {
            if (e.ValueListItem.ListObject != null)
            {
                // Bound items must be ProcState objects, or this cast throws.
                var processState = (ProcState) e.ValueListItem.ListObject;
                e.ValueListItem.Appearance.BackColor = processState.Colors.Background;
                e.ValueListItem.Appearance.ForeColor = processState.Colors.Foreground;
            }
        }

        private void LoadProcStates()
        {
            ProcStateCol procStateCol;
            if (AssociatedProcStateColSelector is not null)
                procStateCol = AssociatedProcStateColSelector.SelectedProcStateCol;
            else
                procStateCol = DisplayProcStatesForProcStateCol;
            // With no collection available, the previous binding is left as it was.
            if (procStateCol != null)
            {
                ProcessGroup processGroup =
                    GlobalInststances.MyAppl_ProcessGroupSettings.ProcessGroup_FindByProcStateCol(procStateCol);
                // If no process group matches, or the group has no states, the list falls back to
                // IncludingCommon of a new, empty ProcStates.
                if (processGroup is not null && processGroup.ProcStates is not null)
                    ProcessStates = processGroup.ProcStates.IncludingCommon;
                else
                    ProcessStates = new ProcStates().IncludingCommon;
                // The filter removes states that are query-only or inactive. For example, an
                // active QueryOnly state and an inactive ordinary state are both dropped.
                if (IncludeQueryOnlyProcStates == false)
                    ProcessStates = new ProcStates(ProcessStates.Where(x_p => x_p.ProcStateKind != ProcStateKind.QueryOnly && x_p.Active));

                // Name is the value used to match states by name in SelectedProcStateItemSet;
                // DisplayText is what the list shows.
                ValueMember = "Name";
                DisplayMember = "DisplayText";
                SetDataBinding(ProcessStates, "");
            }
        }

        private ProcState ProcStateFirstAvailableGet()
        {
            ProcState returnValue = default;
            if (Items.Count > 0)
                returnValue = (ProcState) Items[0].ListObject;
            else
                returnValue = new ProcState();
            return returnValue;
        }

        private ProcState SelectedProcStateItemGet()
        {
            ProcState returnValue = default;

            // The result is never null: no Value gives an empty ProcState, a selected item gives
            // its ListObject, and typed text without a matching item gives a new ProcState built
            // from that text.
            if (Value is not null)
            {
                if (base.SelectedItem is not null)
                {
                    var defaultProcState = new ProcState();
                    returnValue = JF_Tools.CTypeTryDefault(base.SelectedItem.ListObject, ref defaultProcState);
                }
                else
                    returnValue = new ProcState(Text);
            }
            else
                returnValue = new ProcState();

            return returnValue;
        }

        /// <summary>
        /// Hides the base SelectedItem with a ProcState-typed one; the code reaches the base list
        /// item through base.SelectedItem.
        /// </summary>
        public ProcState SelectedItem => SelectedProcStateItemGet();

        public void SetSelectedItem(ProcState processState)
        {
            SelectedProcStateItemSet(processState);
        }

        private void SelectedProcStateItemSet(JobServer.ProcessState.ProcState procStateToSelect)
        {
            // Clearing resets the colors to white and black, raises ProcStateSelected with an
            // empty ProcState and saves, so listeners always receive a non-null state.
            if (procStateToSelect == null)
            {
                Value = null;
                Text = string.Empty;
                Appearance.BackColor = Color.White;
                Appearance.ForeColor = Color.Black;
                var processState = new ProcState();
                ProcStateSelected?.Invoke(this, new ProcStateSelectedEventArgs(processState));
                LoadOrSaveValue(LoadOrSave_Action.UserDefaultSave);
                
                lastSelectedProcState=processState;
            }
            else
            {
                // Rebinding first makes Items match the current collection before names are
                // compared.
                LoadProcStates();
                foreach (var item in Items)
                {
                    var defaultProcState = new ProcState();
                    var returnValue = JF_Tools.CTypeTryDefault(item.ListObject, ref defaultProcState);

                    // A case-sensitive comparison of Name; the first match is selected, and the
                    // return skips the fallback for unlisted names.
                    if (Operators.CompareString(returnValue.Name, procStateToSelect.Name, false) == 0)
                    {
                        base.SelectedItem = item;
                        Appearance.BackColor = returnValue.BackgroundColor;
                        Appearance.ForeColor = returnValue.ForegroundColor;
                        return;
                    }
                }

                // item is not in list, hence a new user value for procstate is entered, however we check if the proc state is known at all
                // Es ist keine ProcessGroup zugeordnet, oder einem nichthandhabbaren Status wurde ein z.B. predefinierter User-Status zugewiesen und am Server registriert
                JobServer.ProcessState.ProcState tmpProcState = null;
                // A name missing from the list takes its colors from ProcessStates when found
                // there, otherwise from a new ProcState with just that name, and is shown only as
                // Text. No event is raised in this branch.
                if (ProcessStates == null || !ProcessStates.TryGet(procStateToSelect.Name, ref tmpProcState))
                    tmpProcState = new ProcState(procStateToSelect.Name);
                Text = tmpProcState.Name;
                Appearance.BackColor = tmpProcState.BackgroundColor;
                Appearance.ForeColor = tmpProcState.ForegroundColor;
                lastSelectedProcState=tmpProcState;
            }
        }
    }
    
    /// <summary>
    /// Carries the selected state to ProcStateSelected handlers. The combo box always passes a
    /// non-null state, while the option group passes null when no option is checked.
    /// </summary>
    public class ProcStateSelectedEventArgs : EventArgs
    {
        public readonly JobServer.ProcessState.ProcState ProcState;
        public ProcStateSelectedEventArgs(JobServer.ProcessState.ProcState procState)
        {
            ProcState = procState;
        }
    }
}
